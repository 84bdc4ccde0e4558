using System;
using System.IO;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: the score's round trip and the speed it sets, and the aspect ratio that
// picks the background and the UI scale.
public class RuleTests
{
	public RuleTests()
	{
		Console.SetOut(new StringWriter());
		Program.start();
	}

	[Fact]
	public void Score_round_trips_and_sets_the_speed_step_below_and_from_300()
	{
		Program.command("click InstructionOn");
		Program.command("wait 15");
		Program.command("click Play");
		Program.command("wait 52");
		Player_Script player = Player_Script.instance;
		player.addScore(8);
		Assert.Equal(8, player.getScore());
		Assert.Equal("8", player.currentScoreLabel.text);
		player.addScore(291);
		player.increaseSpeed();
		Assert.Equal(0.64f, player.speedCount.y, 4);
		player.addScore(1);
		Assert.Equal(300, player.getScore());
		player.increaseSpeed();
		Assert.Equal(1.04f, player.speedCount.y, 4);
	}

	[Theory]
	[InlineData(1280, 720, 1)]
	[InlineData(600, 1024, 2)]
	[InlineData(800, 1200, 0)]
	public void Aspect_ratio_index_is_the_nearest_entry_in_either_orientation(int width, int height, int index)
	{
		Screen.width = width;
		Screen.height = height;
		try { Assert.Equal(index, Utility.CalculateAspectRatioIndex()); }
		finally { Screen.width = 720; Screen.height = 1280; }
	}

	[Fact]
	public void On_the_design_aspect_the_background_is_picked_and_the_ui_keeps_its_scale()
	{
		Screen.width = 768;
		Screen.height = 1024;
		try
		{
			Program.start();
			Transform background = GameObject.Find("Background1").transform;
			Assert.Equal("background4", background.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(0.71f, background.localScale.y);
			Assert.Equal(1f, GameObject.Find("MainMenuPanel").transform.localScale.y);
		}
		finally { Screen.width = 720; Screen.height = 1280; }
	}
}

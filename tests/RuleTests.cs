/*
 * Sets Screen size directly to check the aspect-ratio index and the scene scaling it drives. Each
 * test restores 720x1280 in finally, so later tests keep the screen they expect.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The aspect ratio that picks the background and the UI scale, a rule that the menu job rests on.
public class RuleTests
{
	public RuleTests()
	{
		Console.SetOut(new StringWriter());
		Program.start();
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
			// start runs again after the size change so the scene is built for 768x1024:
			// background4, y scale 0.71 and a panel scale of 1.
			Program.start();
			Transform background = GameObject.Find("Background1").transform;
			Assert.Equal("background4", background.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(0.71f, background.localScale.y);
			Assert.Equal(1f, GameObject.Find("MainMenuPanel").transform.localScale.y);
		}
		finally { Screen.width = 720; Screen.height = 1280; }
	}
}

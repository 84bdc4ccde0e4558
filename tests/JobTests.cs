/*
 * Drives the game end to end by sending text commands to Program.command, then checks the printed
 * output and the live scene objects. The constructor sends Console output into a StringWriter and
 * restarts the program, so each test sees only its own log. state() clears that log before it asks
 * for a state line, so Contains checks match only the latest snapshot. The helpers play, steer and
 * crash take a run from the menu into GameScene, past hurdles and into game over. Each test then
 * asserts one behaviour on top of them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played through the example's scenes and commands. The stand-in's state
// is static, so each test starts from a fresh scene 0 with PlayerPrefs cleared.
public class JobTests
{
	/// <summary>
	/// Collects everything the program prints. run returns the whole accumulated text, not just the
	/// output of the commands it was given.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Redirected before start, so anything printed during start-up is captured as well.
		Console.SetOut(output);
		Program.start();
	}

	string run(params string[] commands)
	{
		foreach (string command in commands) Program.command(command);
		// Returns the full log since the last clear, so a match may come from output that was
		// printed before these commands.
		return output.ToString();
	}

	string state()
	{
		// Clearing first leaves only the new state line, so Contains checks can't match an older
		// snapshot.
		output.GetStringBuilder().Clear();
		return run("state");
	}

	static Vector3 at(string name) { return GameObject.Find(name).transform.position; }

	void play(bool tutorial)
	{
		// Clicking InstructionOn turns the tutorial setting to 0, as Job03 shows. Without it the
		// run opens at tutorial step 0 with no hurdles.
		if (!tutorial) run("click InstructionOn", "wait 15");
		// The scene loads about a second after the click: Job05 still sees MainMenu after 40 waits
		// and GameScene after 50, so 52 leaves some margin.
		run("click Play", "wait 52");
		Assert.Contains("scene GameScene", state());
	}

	// Holds the touch buttons for the pose that passes the next hurdle, a frame at a time.
	void steer(Func<bool> until)
	{
		// Stops as soon as the condition holds, or after 3000 one-step moves, so a stuck run fails
		// the final assert instead of looping for ever.
		for (int i = 0; i < 3000 && !until(); i++)
		{
			float y = GameObject.FindWithTag("Left_Object").transform.position.y;
			// Picks the lowest hurdle that is not more than one unit below the left piece, which
			// is the next hurdle still to pass.
			Hurdle_Script next = UnityEngine.Object.FindObjectsOfType<Hurdle_Script>().Where(h => h.transform.position.y > y - 1).OrderBy(h => h.transform.position.y).FirstOrDefault();
			float x = next == null ? 0 : next.transform.position.x;
			// A hurdle right of x = 0.5 is dodged by shifting both pieces left, and one left of
			// -0.5 by shifting them right. A centred or missing hurdle spreads the pieces apart.
			// For example, x = 1.2 sends "touch left 1".
			run(x > 0.5f ? "touch left 1" : x < -0.5f ? "touch right 1" : "touch both 1");
		}
		Assert.True(until());
	}

	void crash()
	{
		// Waits up to 500 single steps for GameOverPanel to appear, then 60 more before the caller
		// reads the state.
		for (int i = 0; i < 500 && !GameObject.Find("GameOverPanel"); i++) run("wait 1");
		run("wait 60");
	}

	void assertPieces(float left, float right)
	{
		// Compares the world x of the left- and right-tagged pieces, allowing 0.2 either way.
		Assert.Equal(left, GameObject.FindWithTag("Left_Object").transform.position.x, 0.2f);
		Assert.Equal(right, GameObject.FindWithTag("Right_Object").transform.position.x, 0.2f);
	}

	[Fact]
	public void Score_round_trips_and_sets_the_speed_step_below_and_from_300()
	{
		play(false);
		Player_Script player = Player_Script.instance;
		// The score reads back as the number and also as the label text.
		player.addScore(8);
		Assert.Equal(8, player.getScore());
		Assert.Equal("8", player.currentScoreLabel.text);
		// 8 + 291 = 299, one short of 300, so increaseSpeed uses the lower step and sets
		// speedCount.y to 0.64.
		player.addScore(291);
		player.increaseSpeed();
		Assert.Equal(0.64f, player.speedCount.y, 4);
		// One more point makes exactly 300, and from there increaseSpeed gives 1.04.
		player.addScore(1);
		Assert.Equal(300, player.getScore());
		player.increaseSpeed();
		Assert.Equal(1.04f, player.speedCount.y, 4);
	}

	[Fact]
	public void Job01_menu_on_launch_shows_settings_and_best_and_plays_the_demo()
	{
		// The settings are written before scene 0 reloads, so the menu reads best 7 and sound off
		// when it loads.
		PlayerPrefs.SetInt("HighScore", 7);
		PlayerPrefs.SetInt("isSoundOn", 0);
		Engine.Load(0);
		string s = run("wait 1", "state");
		Assert.Contains("Play Games sign-in: signed in as", s);
		Assert.Contains("panels MainMenuPanel | labels BestLabel=7 | music off", s);
		Assert.True(GameObject.FindWithTag("SoundOff") && !GameObject.FindWithTag("SoundOn") && GameObject.FindWithTag("InstructionOn"));
		Assert.Equal("background1", GameObject.Find("Background1").GetComponent<SpriteRenderer>().sprite.name);
		// On the 720x1280 screen that RuleTests restores, the menu panel's y scale shrinks by
		// 0.16875. At 768x1024 it stays 1.
		Assert.Equal(1 - 0.16875f, GameObject.Find("MainMenuPanel").transform.localScale.y, 4);

		// Measures the demo player's climb over two 10-step windows, one early and one 400 steps
		// later. The later climb must be at least 0.4 larger, which shows the demo speeds up.
		run("wait 60");
		float y = at("MenuPlayer").y;
		run("wait 10");
		float early = at("MenuPlayer").y - y;
		run("wait 400");
		y = at("MenuPlayer").y;
		run("wait 10");
		Assert.True(at("MenuPlayer").y - y > early + 0.4f);
		Hurdle_Script[] hurdles = UnityEngine.Object.FindObjectsOfType<Hurdle_Script>();
		Assert.Equal(5, hurdles.Length);
		// All 5 pooled hurdles sit above HurdleResetter, so none has been left behind below it.
		Assert.All(hurdles, h => Assert.True(h.transform.position.y > at("HurdleResetter").y));
	}

	[Fact]
	public void Job02_sound_switch_flips_the_setting_sprites_and_music()
	{
		// Sound starts on, with the menu music playing.
		Assert.Contains("music menu", state());
		run("click SoundOn", "wait 15");
		// Turning sound off stops the music and stores isSoundOn 0 in PlayerPrefs.
		Assert.Contains("music off | HighScore 0 | isSoundOn 0", state());
		Assert.True(GameObject.FindWithTag("SoundOff") && !GameObject.FindWithTag("SoundOn"));
		run("click SoundOff", "wait 15");
		Assert.Contains("music menu | HighScore 0 | isSoundOn 1", state());
		Assert.True(GameObject.FindWithTag("SoundOn") && !GameObject.FindWithTag("SoundOff"));
	}

	[Fact]
	public void Job03_tutorial_switch_flips_the_setting_and_sprites()
	{
		run("click InstructionOn", "wait 15");
		// EndsWith relies on isInstructionOn being the last field of the state line.
		Assert.EndsWith("isInstructionOn 0\n", state());
		Assert.True(GameObject.FindWithTag("InstructionOff") && !GameObject.FindWithTag("InstructionOn"));
		run("click InstructionOff", "wait 15");
		Assert.EndsWith("isInstructionOn 1\n", state());
		Assert.True(GameObject.FindWithTag("InstructionOn") && !GameObject.FindWithTag("InstructionOff"));
	}

	[Fact]
	public void Job04_how_to_play_panel_pauses_the_demo_until_hidden()
	{
		run("wait 60", "click Instruction");
		Assert.Contains("panels MainMenuPanel InstructionPanel", state());
		// GameObject.Find returns only active objects, and the demo player is hidden while the
		// panel is open, so it is reached through UIManagerScript.player.
		Assert.Null(GameObject.Find("MenuPlayer"));
		GameObject demo = GameObject.Find("UIManager").GetComponent<UIManagerScript>().player;
		float y = demo.transform.position.y;
		run("wait 30");
		// Exact equality: the paused demo must not move at all.
		Assert.Equal(y, demo.transform.position.y);

		run("click HideInstruction", "wait 60");
		Assert.Contains("panels MainMenuPanel |", state());
		// Once the panel is hidden, the demo resumes and climbs more than one unit in 60 steps.
		Assert.True(demo.transform.position.y > y + 1);
	}

	[Fact]
	public void Job05_play_loads_GameScene_a_second_after_the_click_sound()
	{
		// After 40 steps the click sound has played but the scene is still MainMenu. Ten more
		// steps pass the one-second delay.
		Assert.Contains("AudioSource.PlayOneShot(click)", run("click Play", "wait 40"));
		Assert.Contains("scene MainMenu", state());
		run("wait 10");
		Assert.Contains("scene GameScene", state());
	}

	[Fact]
	public void Job06_touch_buttons_shift_and_spread_the_pieces_and_walls()
	{
		play(false);
		// Holding left for 15 steps puts the pieces at -3.5 and -1.5, pushes the left border past
		// -5 and shows the blue wall particle.
		run("touch left 15");
		assertPieces(-3.5f, -1.5f);
		Assert.True(at("LeftBorder1").x < -5 && GameObject.Find("WallParticle_Blue"));
		run("touch right 15");
		assertPieces(1.5f, 3.5f);
		Assert.True(at("RightBorder1").x > 5 && GameObject.Find("WallParticle_Pink") && !GameObject.Find("WallParticle_Blue"));
		Assert.True(GameObject.Find("Player").GetComponent<AudioSource>().isPlaying);
		run("touch both 15");
		assertPieces(-3.5f, 3.5f);
		// With nothing held, the pieces return to -1.5 and 1.5, and the wall particles and the
		// player's audio stop.
		run("wait 15");
		assertPieces(-1.5f, 1.5f);
		Assert.False(GameObject.Find("WallParticle_Blue") || GameObject.Find("WallParticle_Pink"));
		Assert.False(GameObject.Find("Player").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Job06_keys_a_d_w_shift_and_spread_the_pieces_while_no_finger_is_down()
	{
		play(false);
		// The keys a, d and w act like the left, right and both buttons and reach the same
		// positions.
		run("key a 15");
		assertPieces(-3.5f, -1.5f);
		run("key d 15");
		assertPieces(1.5f, 3.5f);
		run("key w 15");
		assertPieces(-3.5f, 3.5f);
		run("wait 15");
		assertPieces(-1.5f, 1.5f);
	}

	[Fact]
	public void Job07_tutorial_steps_advance_with_the_poses_then_StartGameI_starts_the_run()
	{
		// play(true) leaves the tutorial on, so the run opens at step 0 with no hurdles spawned.
		play(true);
		Assert.Contains("tutorial step 0", state());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Hurdle_Script>());
		run("touch left 15");
		Assert.Contains("tutorial step 1", state());
		run("touch right 15");
		Assert.Contains("tutorial step 2", state());
		run("touch both 15");
		Assert.Contains("tutorial step 3", state());
		// Step 3 moves on to 4 by itself after one step, and the touch buttons are then gone.
		run("wait 1");
		Assert.Contains("tutorial step 4", state());
		Assert.Null(GameObject.Find("LeftButton"));

		// StartGameI ends the tutorial, stores the setting as 0, spawns 5 hurdles and brings the
		// buttons back.
		run("click StartGameI");
		string s = state();
		Assert.DoesNotContain("tutorial step", s);
		Assert.Contains("labels ScoreLabel=0 |", s);
		Assert.EndsWith("isInstructionOn 0\n", s);
		Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<Hurdle_Script>().Length);
		Assert.True(GameObject.Find("LeftButton") && GameObject.Find("RightButton"));
	}

	[Fact]
	public void Job08_each_hurdle_passed_scores_and_hurdles_return_to_the_pool()
	{
		play(false);
		steer(() => Player_Script.instance.getScore() == 4);
		Assert.Contains("labels ScoreLabel=4 |", state());
		// The camera follows about 7 units above the left piece, within 0.5.
		Assert.Equal(at("Main Camera").y, GameObject.FindWithTag("Left_Object").transform.position.y + 7, 0.5f);
		Hurdle_Script[] hurdles = UnityEngine.Object.FindObjectsOfType<Hurdle_Script>();
		Assert.Equal(5, hurdles.Length);
		Assert.All(hurdles, h => Assert.True(h.transform.position.y > at("HurdleResetter").y));
	}

	[Fact]
	public void Job09_the_speed_line_shows_the_banner_speeds_up_and_closes_the_hurdles_in()
	{
		play(false);
		steer(() => GameObject.Find("SpeedUpText"));
		Assert.Equal(0.64f, Player_Script.instance.speedCount.y, 4);
		float[] ys = UnityEngine.Object.FindObjectsOfType<Hurdle_Script>().Select(h => h.transform.position.y).OrderBy(y => y).ToArray();
		// The gap between the two topmost hurdles must be one of these two spacings, to within
		// 0.01.
		float gap = ys[4] - ys[3];
		Assert.True(Math.Abs(gap - 9.97f) < 0.01f || Math.Abs(gap - 12.97f) < 0.01f);
		// Steering on until the banner is gone also shows that the run survives the speed change.
		steer(() => !GameObject.Find("SpeedUpText"));
	}

	[Fact]
	public void Job10_a_crash_shakes_bursts_and_ends_the_run_on_the_game_over_panel()
	{
		// Count is set before the run, so the later check proves that game over puts it back to 0.
		Player_Script.Count = 4;
		play(false);
		// With no input the run crashes by itself. The loop waits up to 500 steps for isGameOver.
		for (int i = 0; i < 500 && !Player_Script.instance.isGameOver; i++) run("wait 1");
		// A nonzero camera x just after the crash is the shake. x is back at 0 by the time the
		// panel shows.
		Assert.NotEqual(0f, at("Main Camera").x);
		Assert.True(GameObject.Find("Particle_Blue") || GameObject.Find("Particle_Pink"));
		Assert.Contains("AudioSource.PlayOneShot(crash)", output.ToString());

		Assert.Contains(".showAds()", run("wait 70"));
		Assert.Contains("panels GameOverPanel | labels ScoreLabel=0 BestLabel=0", state());
		Assert.Equal(0, Player_Script.Count);
		Assert.Equal(0f, at("Main Camera").x);
		run("wait 80");
		// About 150 steps after the crash, a high-score burst clone of either colour exists.
		Assert.True(GameObject.Find("HighScoreParticle_Blue(Clone)") || GameObject.Find("HighScoreParticle_Pink(Clone)"));

		// A replay in place stops the bursts and drops their objects.
		UIManagerScript.instance.resetGameForReplay();
		run("wait 80");
		Assert.False(GameObject.Find("HighScoreParticle_Blue(Clone)") || GameObject.Find("HighScoreParticle_Pink(Clone)"));
		Assert.False(Player_Script.instance.isGameOver);
	}

	[Fact]
	public void Job11_replay_restarts_the_run_keeping_the_best_and_main_menu_goes_back()
	{
		play(false);
		// One point and then a crash make both the score and the best 1.
		steer(() => Player_Script.instance.getScore() == 1);
		crash();
		Assert.Contains("labels ScoreLabel=1 BestLabel=1", state());
		Player_Script first = Player_Script.instance;

		// Replay reloads GameScene with a new Player_Script instance and no panels or labels
		// showing.
		run("click Replay", "wait 52");
		Assert.Contains("scene GameScene | panels | labels |", state());
		Assert.NotSame(first, Player_Script.instance);
		crash();
		// A score of 0 keeps the best at 1, and without a new best no burst appears even 100 steps
		// later.
		Assert.Contains("labels ScoreLabel=0 BestLabel=1", state());
		run("wait 100");
		Assert.False(GameObject.Find("HighScoreParticle_Blue(Clone)") || GameObject.Find("HighScoreParticle_Pink(Clone)"));

		run("click MainMenu", "wait 52");
		Assert.Contains("scene MainMenu | panels MainMenuPanel | labels BestLabel=1", state());
	}

	[Fact]
	public void Job12_the_leaderboard_shows_the_score_reported_at_game_over()
	{
		play(false);
		steer(() => Player_Script.instance.getScore() == 2);
		crash();
		// The leaderboard shows the 2 that was reported when the run ended.
		Assert.Contains("Play Games leaderboard YOUR_LEADERBOARD_ID: best score 2", run("click Leaderboard", "wait 15"));
	}

	[Fact]
	public void Job13_share_opens_the_dialog_with_the_score_in_GameScene_only()
	{
		// From the menu the share URL has no score text. After a run it includes the score.
		string menu = run("click FacebookShare", "wait 15");
		Assert.Contains("Application.OpenURL http://www.facebook.com/dialog/feed?", menu);
		Assert.DoesNotContain("scored", menu);
		play(false);
		crash();
		Assert.Contains("I just scored 0 in", run("click FacebookShare", "wait 15"));
	}

	[Fact]
	public void Job14_rate_calls_the_activity_with_the_package_name()
	{
		// The regex checks only that a com. package name is passed to rateUs.
		Assert.Matches(@"AndroidJavaClass com\.\S+\.MainActivity\.rateUs\(com\.\S+\)", run("click RateUs", "wait 15"));
	}

	[Fact]
	public void Job15_back_key_in_each_place()
	{
		// Escape in the tutorial goes back to the menu, and in a run it ends the game. On the
		// game-over panel it goes to the menu, over the instructions it hides them, and on the
		// bare menu it quits.
		play(true);
		run("escape");
		Assert.Contains("scene MainMenu", state());

		play(false);
		run("wait 10", "escape");
		Assert.True(Player_Script.instance.isGameOver);
		run("wait 15");
		Assert.Contains("panels GameOverPanel", state());
		run("escape");
		Assert.Contains("scene MainMenu", state());

		run("click Instruction");
		run("escape");
		Assert.Contains("panels MainMenuPanel |", state());
		Assert.Contains("Application.Quit", run("escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Job16_a_button_shrinks_while_pressed_and_comes_back_when_the_pointer_leaves_or_releases()
	{
		GameObject button = GameObject.FindWithTag("Leaderboard");
		float width = button.transform.localScale.x;
		// The press is made by putting the mouse over the button and holding mouseButtonDown for
		// exactly one Engine.Step.
		Input.mousePosition = Camera.main.WorldToScreenPoint(button.transform.position);
		Input.mouseButtonDown = true;
		Engine.Step();
		Input.mouseButtonDown = false;
		// A press shrinks the x scale by 0.05.
		Assert.Equal(width - 0.05f, button.transform.localScale.x, 4);
		// Moving the pointer far off screen without a release restores the size and does not fire
		// the action.
		Input.mousePosition = new Vector3(-10000, -10000, 0);
		run("wait 20");
		Assert.Equal(width, button.transform.localScale.x);
		Assert.DoesNotContain("LeaderBoard", output.ToString());

		// A full click fires the action and also leaves the scale restored.
		Assert.Contains("LeaderBoard func", run("click Leaderboard", "wait 15"));
		Assert.Equal(width, button.transform.localScale.x);
	}
}

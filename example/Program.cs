// The start: does the host's part that Unity's scenes and the phone do. It builds the menu (scene 0) and
// GameScene (scene 1) in code, with the inspector values that the scripts read and blank placeholder sprites
// and clips, then plays them from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	const string usage = "commands: wait N | click TAG | touch left|right|both N | key a|d|w N | escape | state";
	static AudioClip click;

	static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			string[] size = args[0].Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) command(line);
	}

	// A fresh run: no stored prefs, the same random seed, scene 0 loaded and its first frame played.
	public static void start()
	{
		if (Engine.sceneNames.Count == 0)
		{
			Engine.Register("MainMenu", buildMenu);
			Engine.Register("GameScene", buildGame);
		}
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 1;
		Social.Active = null;
		Engine.quit = false;
		Input.mousePosition = new Vector3(-10000, -10000, 0);
		Engine.Load(0);
		frames(1, i => { });
	}

	public static void command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int n = 0;
		string verb = words.Length == 0 ? "" : words[0];
		bool counted = words.Length == 3 && int.TryParse(words[2], out n);
		if (verb == "wait" && words.Length == 2 && int.TryParse(words[1], out n)) frames(n, i => { });
		else if (verb == "click" && words.Length == 2) clickButton(words[1]);
		else if (verb == "touch" && counted && (words[1] == "left" || words[1] == "right" || words[1] == "both")) frames(n, i => touch(words[1], i));
		else if (verb == "key" && counted && "adw".Contains(words[1]) && words[1].Length == 1) frames(n, i => Input.keys.Add(words[1]));
		else if (verb == "escape") frames(1, i => Input.keysDown.Add(KeyCode.Escape));
		else if (verb == "state") Console.WriteLine(state());
		else Console.WriteLine(usage);
	}

	static void frames(int n, Action<int> input)
	{
		for (int i = 0; i < n && !Engine.quit; i++)
		{
			Input.touches.Clear();
			Input.keys.Clear();
			Input.keysDown.Clear();
			Input.mouseButtonDown = Input.mouseButtonUp = false;
			input(i);
			Engine.Step();
		}
	}

	// The touch buttons lie in the lower quarter of the screen, left and right.
	static void touch(string side, int frame)
	{
		TouchPhase phase = frame == 0 ? TouchPhase.Began : TouchPhase.Stationary;
		if (side != "right") Input.touches.Add(new Touch { position = new Vector2(Screen.width / 4f, Screen.height / 8f), phase = phase });
		if (side != "left") Input.touches.Add(new Touch { position = new Vector2(Screen.width * 3 / 4f, Screen.height / 8f), phase = phase });
	}

	// The mouse goes over the button, then presses and releases it there, a frame each.
	static void clickButton(string tag)
	{
		GameObject button = GameObject.FindWithTag(tag);
		if (!button || !button.GetComponent<BoxCollider>())
		{
			Console.WriteLine("no active button tagged " + tag);
			return;
		}
		Input.mousePosition = Camera.main.WorldToScreenPoint(button.transform.position);
		frames(1, i => { });
		frames(1, i => Input.mouseButtonDown = true);
		frames(1, i => Input.mouseButtonUp = true);
	}

	static string state()
	{
		StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + " | panels");
		foreach (string panel in new[] { "MainMenuPanel", "InstructionPanel", "GameOverPanel" })
			if (GameObject.Find(panel)) s.Append(" " + panel);
		s.Append(" | labels");
		foreach (tk2dTextMesh label in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>()) s.Append(" " + label.gameObject.name + "=" + label.text);
		foreach (string tag in new[] { "Left_Object", "Right_Object" })
		{
			GameObject piece = GameObject.FindWithTag(tag);
			if (piece) s.Append(string.Format(CultureInfo.InvariantCulture, " | {0} ({1:0.00}, {2:0.00})", tag, piece.transform.position.x, piece.transform.position.y));
		}
		for (int i = 0; i < 5; i++)
			if (GameObject.Find("Instruction" + i)) s.Append(" | tutorial step " + i);
		AudioSource music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
		s.Append(" | music " + (music.isPlaying ? music.clip.name : "off"));
		foreach (string pref in new[] { "HighScore", "isSoundOn", "isInstructionOn" })
			s.Append(" | " + pref + " " + PlayerPrefs.GetInt(pref, pref == "HighScore" ? 0 : 1));
		return s.ToString();
	}

	static void buildMenu()
	{
		sound();
		GameObject player = make("MenuPlayer", null, 0, 0);
		MainMenuPlayerScript demo = player.AddComponent<MainMenuPlayerScript>();
		demo.wallparticle_blue = inactive(make("WallParticle_Blue", player.transform, -1, 0));
		demo.wallParticle_pink = inactive(make("WallParticle_Pink", player.transform, 1, 0));
		Transform cam = camera(player.transform, 3);
		GameObject hurdles = make("MenuHurdles", null, 0, 0);
		hurdles.AddComponent<MainMenuHurdleManagerScript>().hurdlesPrefabsRef = hurdlePrefabs();
		UIManagerScript ui = uiManager(player, hurdles);
		GameObject menu = panel("MainMenuPanel", cam, 10);
		button("Play", menu.transform, 0, 3);
		button("Instruction", menu.transform, 0, 1);
		button("Leaderboard", menu.transform, -2.5f, -1);
		button("FacebookShare", menu.transform, 0, -1);
		button("RateUs", menu.transform, 2.5f, -1);
		ui.mainMenuPanel = menu;
		ui.soundOnSprite = button("SoundOn", menu.transform, -2, -3);
		ui.soundOffSprite = inactive(button("SoundOff", menu.transform, -2, -3));
		ui.instructionOnSprite = button("InstructionOn", menu.transform, 2, -3);
		ui.instructionOnAnimator = ui.instructionOnSprite.AddComponent<Animator>();
		ui.instructionOffSprite = inactive(button("InstructionOff", menu.transform, 2, -3));
		ui.instructionOffAnimator = ui.instructionOffSprite.AddComponent<Animator>();
		ui.highScoreLabel = label("BestLabel", menu.transform, 5, 0);
		ui.instructionPanel = inactive(panel("InstructionPanel", null, 0));
		button("HideInstruction", ui.instructionPanel.transform, 0, -5);
	}

	static void buildGame()
	{
		sound();
		GameObject player = make("Player", null, 0, 0);
		Player_Script p = player.AddComponent<Player_Script>();
		p.wallCollisionSound = player.AddComponent<AudioSource>();
		GameObject left = piece("LeftObject", "Left_Object", player.transform, -1.5f);
		GameObject right = piece("RightObject", "Right_Object", player.transform, 1.5f);
		p.particle_blue = inactive(make("Particle_Blue", left.transform, 0, 0));
		p.particle_pink = inactive(make("Particle_Pink", right.transform, 0, 0));
		p.wallParticle_blue = inactive(make("WallParticle_Blue", left.transform, -0.5f, 0));
		p.wallParticle_pink = inactive(make("WallParticle_Pink", right.transform, 0.5f, 0));
		p.playerFollowingParticle_blue = follower("FollowingParticle_Blue", left);
		p.playerFollowingParticle_pink = follower("FollowingParticle_Pink", right);
		// Lanes at x -3.5, -1.5, 1.5 and 3.5: the scripts compare x truncated to whole units.
		p.leftObject_OriginalPosition = new Vector3(-1.5f, 0, 0);
		p.rightObject_OriginalPosition = new Vector3(1.5f, 0, 0);
		p.leftObjectXtremeLeft = p.leftObjectLeftPosition = new Vector3(-3.5f, 0, 0);
		p.rightObjectXtremeRight = p.RightObjectRightPosition = new Vector3(3.5f, 0, 0);
		p.rightObjectXtremeLeft = new Vector3(-1.5f, 0, 0);
		p.leftObjectXtremeRight = new Vector3(1.5f, 0, 0);
		p.leftBorderOriginalPosition = new Vector3(-4.5f, 0, 0);
		p.rightBorderOriginalPosition = new Vector3(4.5f, 0, 0);
		GameObject walls = make("Walls", null, 0, 0);
		walls.AddComponent<CameraAttachedObjectScript>();
		p.leftBorder1 = make("LeftBorder1", walls.transform, -4.5f, -4);
		p.leftBorder2 = make("LeftBorder2", walls.transform, -4.5f, 4);
		p.rightBorder1 = make("RightBorder1", walls.transform, 4.5f, -4);
		p.rightBorder2 = make("RightBorder2", walls.transform, 4.5f, 4);

		Transform cam = camera(null, 0);
		cam.gameObject.AddComponent<CameraShaker>();
		cam.gameObject.AddComponent<CameraFollow_Script>().targetObject = left.transform;
		TouchManager_Script touches = cam.gameObject.AddComponent<TouchManager_Script>();
		touches.leftObject = left;
		touches.rightObject = right;
		touches.leftButton = p.leftButtonControl = touchButton("LeftButton", cam, -2.5f);
		touches.rightButton = p.rightButtonControl = touchButton("RightButton", cam, 2.5f);
		touches.instructionObjects = new GameObject[5];
		for (int i = 0; i < 5; i++) touches.instructionObjects[i] = inactive(make("Instruction" + i, cam, 0, 4, 10));
		button("StartGameI", touches.instructionObjects[4].transform, 0, -2);
		p.currentScoreLabel = label("ScoreLabel", cam, 6.5f, 10);
		p.currentScoreLabel.gameObject.AddComponent<Animator>();

		GameObject hurdles = make("Hurdles", null, 0, 0);
		HurdleManager_Script manager = hurdles.AddComponent<HurdleManager_Script>();
		manager.hurdlesPrefabsRef = hurdlePrefabs();
		manager.speedIncreasingLineRef = inactive(make("SpeedLine", hurdles.transform, 0, 0, 0, "SpeedLine"));
		box(manager.speedIncreasingLineRef, 9, 0.2f, true);
		manager.speedIncreasingLineRef.AddComponent<SpeedLine_Script>().speedupText = inactive(make("SpeedUpText", cam, 0, 3, 10));

		UIManagerScript ui = uiManager(player, hurdles);
		ui.currentScoreLabel = p.currentScoreLabel;
		ui.highScoreLabel = label("BestLabel", cam, 5, 10);
		ui.gameOverPanel = inactive(panel("GameOverPanel", null, 0));
		foreach (string tag in new[] { "MainMenu", "Replay" }) button(tag, ui.gameOverPanel.transform, 0, tag == "Replay" ? 0 : 2);
		button("Leaderboard", ui.gameOverPanel.transform, -2.5f, -2);
		button("FacebookShare", ui.gameOverPanel.transform, 0, -2);
		button("RateUs", ui.gameOverPanel.transform, 2.5f, -2);
		ui.mainMenuPanel = inactive(panel("MainMenuPanel", null, 0));
		ui.instructionPanel = inactive(panel("InstructionPanel", null, 0));
	}

	static void sound()
	{
		make("Utility", null, 0, 0).AddComponent<Utility>();
		GameObject go = make("SoundManager", null, 0, 0);
		go.AddComponent<AudioSource>();
		SoundManager sounds = go.AddComponent<SoundManager>();
		sounds.menuMusic = new AudioClip("menu");
		sounds.gamePlayMusic = new AudioClip("game");
		sounds.hurdleCollisionMusic = new AudioClip("crash");
		sounds.wallCollisionMusic = new AudioClip("wall");
		click = new AudioClip("click");
	}

	// The main camera, a trigger a little below its view that sends hurdles back to the pool, and three
	// background tiles that follow it.
	static Transform camera(Transform parent, float y)
	{
		GameObject cam = make("Main Camera", parent, 0, y, -10, "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = 8;
		box(make("HurdleResetter", cam.transform, 0, -10, 10, "Hurdle_Resetter"), 20, 1, true);
		Sprite[] backgrounds = new Sprite[5];
		for (int i = 0; i < 5; i++) backgrounds[i] = new Sprite("background" + i, 9, 16);
		for (int i = 0; i < 3; i++)
		{
			GameObject tile = make("Background" + i, null, 0, cam.transform.position.y + 16 * (i - 1), 20);
			tile.AddComponent<SpriteRenderer>().sprite = backgrounds[1];
			tile.AddComponent<LoadBackground>().backgrounds = backgrounds;
			ObjectResetter_Script resetter = tile.AddComponent<ObjectResetter_Script>();
			resetter.focusedCamera = cam.transform;
			resetter.numOfObjects = 3;
		}
		return cam.transform;
	}

	static UIManagerScript uiManager(GameObject player, GameObject hurdles)
	{
		UIManagerScript ui = make("UIManager", null, 0, 0).AddComponent<UIManagerScript>();
		ui.player = player;
		ui.hurdleManager = hurdles;
		ui.transectionObject = inactive(make("Transition", null, 0, 0));
		ui.particle_BluePrefeb = inactive(make("HighScoreParticle_Blue", null, 0, 0));
		ui.particle_PinkPrefeb = inactive(make("HighScoreParticle_Pink", null, 0, 0));
		return ui;
	}

	// Each hurdle is one block at its own x, with a point trigger across the way just past it: the left
	// pose passes the one at 1.5, the right pose the one at -1.5, the spread pose all three.
	static List<GameObject> hurdlePrefabs()
	{
		return new List<GameObject> { hurdle("HurdleAtRight", "Untagged", 1.5f, 1.2f), hurdle("HurdleAtLeft", "Untagged", -1.5f, 1.2f), hurdle("HurdleInMiddle", "Hurdle", 0, 4) };
	}

	static GameObject hurdle(string name, string tag, float x, float width)
	{
		GameObject h = inactive(make(name, null, x, 0, 0, tag));
		h.AddComponent<Hurdle_Script>();
		box(h, width, 1, false);
		GameObject point = make("PointObject", h.transform, -x, 1);
		point.AddComponent<PointObject_Script>();
		box(point, 9, 0.2f, true);
		return h;
	}

	static GameObject piece(string name, string tag, Transform parent, float x)
	{
		GameObject go = make(name, parent, x, -7, 0, tag);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, 1, 1);
		box(go, 1, 1, false);
		return go;
	}

	static GameObject follower(string name, GameObject target)
	{
		GameObject go = make(name, null, target.transform.position.x, target.transform.position.y, 2);
		go.AddComponent<ParticleObjectScript>().targetObject = target.transform;
		return go;
	}

	static GameObject touchButton(string tag, Transform cam, float x)
	{
		GameObject go = make(tag, cam, x, -6, 10, tag);
		go.AddComponent<BoxCollider>().size = new Vector3(4, 3, 1);
		return go;
	}

	static GameObject button(string tag, Transform parent, float x, float y)
	{
		GameObject go = make(tag, parent, x, y, 0, tag);
		go.AddComponent<AudioSource>();
		go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		go.AddComponent<ButtonScript>().OnbuttonPress = click;
		return go;
	}

	static tk2dTextMesh label(string name, Transform parent, float y, float z)
	{
		return make(name, parent, 0, y, z).AddComponent<tk2dTextMesh>();
	}

	static GameObject panel(string name, Transform parent, float z)
	{
		GameObject go = make(name, parent, 0, 0, z);
		go.AddComponent<ObjectTransformation>();
		return go;
	}

	static void box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static GameObject make(string name, Transform parent, float x, float y, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}
}

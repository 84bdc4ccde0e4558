/*
 * Runs the menus and panels of both scenes. Scene 0 opens on the main menu, and scene 1 starts the
 * game music and hides the score labels. The shared currentPanel field tracks which panel counts
 * as visible, and the show and hide helpers act on it. The sound and instruction settings are
 * stored in PlayerPrefs keys that default to 1 (on). At game over, the panel is moved to the
 * camera and the score labels are filled one second later; a score equal to the stored high score
 * starts a particle burst that repeats until the game is replayed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class UIManagerScript : MonoBehaviour
{

	/// <summary>
	/// Set in Start, so it refers to the most recently started instance; other scripts reach this
	/// object through it.
	/// </summary>
	public static UIManagerScript instance;
	public GameObject mainMenuPanel, gameOverPanel,instructionPanel;
	public GameObject soundOnSprite,soundOffSprite;
	public GameObject instructionOnSprite,instructionOffSprite;
	public Animator instructionOnAnimator,instructionOffAnimator;
	public GameObject particle_BluePrefeb,particle_PinkPrefeb;
	/// <summary>
	/// Created by generateParticleOnHighScore and destroyed by resetGameForReplay.
	/// </summary>
	GameObject pinkParticleObject,blueParticleObject;

	public GameObject player;
	public GameObject hurdleManager;
	public GameObject transectionObject;
	public tk2dTextMesh highScoreLabel,currentScoreLabel;
	/// <summary>
	/// Null until a panel is first shown; hideCurrentPanel checks for this before use.
	/// </summary>
	GameObject currentPanel;
	Vector3 newPosition;
	/// <summary>
	/// Reused by every coroutine pass; only x and y change, and z stays at 1.
	/// </summary>
	Vector3 particlePosition = Vector3.zero;
	void Start ()
	{
		// Parenting the transition object to the camera makes it follow the camera.
		GameObject instantiatedGameObject = (GameObject)GameObject.Instantiate (transectionObject);
		instantiatedGameObject.transform.parent = Camera.main.transform;

		instance = this;
		// Scene index 0 is the menu and 1 is gameplay; any other index does neither.
		if (Application.loadedLevel == 0) {
			showMainMenuPanel ();
		} else if (Application.loadedLevel == 1) {
			SoundManager.instance.playGameMusic ();
			initializeLabelGamePlay ();
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log ("escape pressed");
			// While the tutorial of scene 1 is on, Escape reloads scene 0. The later branches apply
			// otherwise.
			if (Application.loadedLevel == 1 && PlayerPrefs.GetInt ("isInstructionOn", 1) == 1) {
				Application.LoadLevel (0);
			} else if (instructionPanel.activeSelf) {
				hideInstructionPanel ();
			} else if (gameOverPanel != null && gameOverPanel.activeSelf) {
				Application.LoadLevel (0);
			} else if (mainMenuPanel.activeSelf) {
				Debug.Log ("quit");
				Application.Quit ();
			} else {
				// No panel is active here, so play is in progress and Escape ends the run.
				Player_Script.instance.deactivatePlayers ();
				Player_Script.instance.setGameOver (true);
			}
		}
	}

	public void showMainMenuPanel ()
	{
		if (currentPanel) {
			hideCurrentPanel ();
		}

		// Re-enables both animators, because toggleInstruction switches one of them off.
		instructionOnAnimator.enabled = true;
		instructionOffAnimator.enabled = true;

		currentPanel = mainMenuPanel;
		showCurrentPanel ();
		if (PlayerPrefs.GetInt ("isSoundOn", 1) == 1) {
			soundOnSprite.SetActive (true);
			soundOffSprite.SetActive (false);
			SoundManager.instance.toggleSound (true);
		} else {
			soundOnSprite.SetActive (false);
			soundOffSprite.SetActive (true);
			SoundManager.instance.toggleSound (false);
		}

		if (PlayerPrefs.GetInt ("isInstructionOn", 1) == 1) {
			instructionOnSprite.SetActive (true);
			instructionOffSprite.SetActive (false);
		} else {
			instructionOnSprite.SetActive (false);
			instructionOffSprite.SetActive (true);
		}

		initializeLabelMainMenu ();
	}

	public void showGameOverPanel ()
	{
		SoundManager.instance.playMainMenuMusic ();
		hideCurrentPanel ();
		currentPanel = gameOverPanel;
		// Invoke looks the method up by name, so renaming initializeLabelGameOver silently stops
		// the labels from appearing.
		Invoke ("initializeLabelGameOver", 1f);
		Vector3 pos = Camera.main.transform.position;
		// Keeps the panel's own depth while taking the camera's x and y, so the panel appears
		// wherever the camera has scrolled.
		pos.z = gameOverPanel.transform.position.z;
		gameOverPanel.transform.position = pos;
		showCurrentPanel ();
	}

	void hideCurrentPanel ()
	{
		if (currentPanel) {
			currentPanel.SetActive (false);
		}
	}

	void showCurrentPanel ()
	{
		// Assumes currentPanel is already set and throws otherwise.
		currentPanel.SetActive (true);
	}

	public void resetGameForReplay ()
	{
		// Stopping by string works only because generateParticleRandomly is always started by
		// string.
		StopCoroutine ("generateParticleRandomly");
		Destroy (pinkParticleObject);
		Destroy (blueParticleObject);
		SoundManager.instance.playGameMusic ();
		initializeLabelGamePlay ();
		mainMenuPanel.SetActive (false);
		gameOverPanel.SetActive (false);
		Player_Script.instance.initializeObject ();
		hurdleManager.GetComponent<HurdleManager_Script> ().reInitializeHurdles ();
	}

	void initializeLabelMainMenu ()
	{
		highScoreLabel.gameObject.SetActive (true);
		highScoreLabel.text = PlayerPrefs.GetInt ("HighScore", 0).ToString ();
	}

	public void initializeLabelGamePlay ()
	{
		currentScoreLabel.gameObject.SetActive (false);
		highScoreLabel.gameObject.SetActive (false);
	}

	void initializeLabelGameOver ()
	{
		// The high score is read again here, after the delay, so the shown value includes any
		// update made at game over.
		highScoreLabel.text = string.Empty + PlayerPrefs.GetInt ("HighScore", 0).ToString ();
		highScoreLabel.gameObject.SetActive (true);

		currentScoreLabel.text = string.Empty + Player_Script.instance.getScore ();
		currentScoreLabel.gameObject.SetActive (true);

		// Equality also triggers on a tie: a stored high score of 12 and a run score of 12 start
		// the particles.
		if (PlayerPrefs.GetInt ("HighScore", 0) == Player_Script.instance.getScore ()) {
			generateParticleOnHighScore ();
		}
	}

	public void showInstructionPanel ()
	{
		GameObject instantiatedGameObject = (GameObject)GameObject.Instantiate (transectionObject);
		newPosition = transectionObject.transform.position;
		newPosition.y = Camera.main.transform.position.y;
		instantiatedGameObject.transform.position = newPosition;
		// The camera is normally a child of the player. It is moved up to the player's parent
		// first, because deactivating the player would otherwise deactivate the camera too.
		Camera.main.transform.parent = player.transform.parent;
		player.gameObject.SetActive (false);
		hurdleManager.gameObject.SetActive (false);
		currentPanel = instructionPanel;
		showCurrentPanel ();
		// Places the panel 0.5 units further along z than the camera, so it sits in view.
		instructionPanel.transform.position = Camera.main.transform.position + new Vector3 (0, 0, 0.5f);
	}

	public void hideInstructionPanel ()
	{
		GameObject instantiatedGameObject = (GameObject)GameObject.Instantiate (transectionObject);
		newPosition = transectionObject.transform.position;
		newPosition.y = Camera.main.transform.position.y;
		instantiatedGameObject.transform.position = newPosition;
		// Puts the camera back under the player before the player is reactivated.
		Camera.main.transform.parent = player.transform;
		player.gameObject.SetActive (true);
		hurdleManager.gameObject.SetActive (true);
		instructionPanel.SetActive (false);
		// currentPanel returns to whichever panel is still active; if neither is, it keeps
		// pointing at the hidden instruction panel.
		if (mainMenuPanel.activeSelf) {
			currentPanel = mainMenuPanel;
		} else if (gameOverPanel.activeSelf) {
			currentPanel = gameOverPanel;
		}
	}

	public void toggleSound ()
	{
		if (PlayerPrefs.GetInt ("isSoundOn", 1) == 1) {
			PlayerPrefs.SetInt ("isSoundOn", 0);
			soundOnSprite.SetActive (false);
			soundOffSprite.SetActive (true);
			SoundManager.instance.toggleSound (false);
		} else {
			PlayerPrefs.SetInt ("isSoundOn", 1);
			soundOnSprite.SetActive (true);
			soundOffSprite.SetActive (false);
			// Turning sound back on also restarts the menu music, not only unmuting it.
			SoundManager.instance.playMainMenuMusic ();
			SoundManager.instance.toggleSound (true);
		}
	}

	public void toggleInstruction ()
	{
		if (PlayerPrefs.GetInt ("isInstructionOn", 1) == 1) {
			PlayerPrefs.SetInt ("isInstructionOn", 0);
			instructionOnSprite.SetActive (false);
			// Stops the animator of the sprite now being shown; showMainMenuPanel enables it
			// again.
			instructionOffAnimator.enabled = false;
			instructionOffSprite.SetActive (true);
		} else {
			PlayerPrefs.SetInt ("isInstructionOn", 1);
			instructionOnAnimator.enabled = false;
			instructionOnSprite.SetActive (true);
			instructionOffSprite.SetActive (false);
		}
	}

	public void generateParticleOnHighScore ()
	{
		pinkParticleObject = (GameObject)GameObject.Instantiate (particle_PinkPrefeb);
		blueParticleObject = (GameObject)GameObject.Instantiate (particle_BluePrefeb);
		pinkParticleObject.transform.parent = Camera.main.transform;
		blueParticleObject.transform.parent = Camera.main.transform;
		StartCoroutine ("generateParticleRandomly");
	}

	IEnumerator generateParticleRandomly ()
	{
		yield return new WaitForSeconds (1.5f);
		// The integer overload of Random.Range excludes its maximum, so x falls in -5..4 and y in
		// -8..7.
		particlePosition.x = Random.Range (-5, 5);
		particlePosition.y = Random.Range (-8, 8);
		particlePosition.z = 1.0f;
		// Range(1, 3) yields 1 or 2, so each colour is picked half the time.
		if (Random.Range (1, 3) == 1) {
			// Switching the object off and on reactivates it, so its effect starts again at the
			// new position.
			pinkParticleObject.SetActive (false);
			pinkParticleObject.SetActive (true);
			pinkParticleObject.transform.localPosition = particlePosition;
		} else {
			blueParticleObject.SetActive (false);
			blueParticleObject.SetActive (true);
			blueParticleObject.transform.localPosition = particlePosition;
		}
		// Restarts itself, so a burst fires every 1.5 seconds until resetGameForReplay stops it or
		// this object is destroyed.
		StartCoroutine ("generateParticleRandomly");
	}

	public void showInstructionObject ()
	{
	}

	public void showLeaderBoard ()
	{
		Debug.Log ("showLeaderBoard");

		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");

	}

	public void facebookShare ()
	{
		Debug.Log ("facebookShare");
		string appId = "YOUR_FACEBOOK_APP_ID";
		string link = "http://studio.example/Made-In-Bangladesh/";
		string pictureLink = "http://games.example/apps/Dextris-Halloween/DextrisHalloween.png";
		string name = "Dextris Halloween";
		string caption = "This game gave me cancer!!";
		string description = string.Empty;
		// The score appears in the text only when the scene is named GameScene; elsewhere a
		// generic message is used.
		if (Application.loadedLevelName == "GameScene") {
			description = "Damn! I just scored " + Player_Script.instance.getScore ().ToString () + " in Dextris Halloween. This game gave me cancer!! World's toughest horror run is calling. See ya!";
		} else {
			description = "Damn! I'm playing Dextris Halloween. This game gave me cancer!! World's toughest horror run is calling. See ya!";
		}
		string facebookURL = "http://www.facebook.com/dialog/feed?" +
			"_path=feed&app_id=" + appId +
			"&link=" + link +
			"&picture=" + pictureLink +
			"&name=" + name +
			"&caption=" + caption +
			"&description=" + description +
			"&redirect_uri=http%3A%2F%2Fwww.facebook.com";

		Application.OpenURL (facebookURL);
	}

	public void rateUs ()
	{
		// Calls a static Java method through Unity's Android bridge, so this works only in an
		// Android build.
		AndroidJavaClass jc = new AndroidJavaClass ("com.lormera.JigsawValentine.MainActivity");
		jc.CallStatic ("rateUs", "com.lormera.HalloweenDextris");
		Debug.Log ("RateUs");
	}
}

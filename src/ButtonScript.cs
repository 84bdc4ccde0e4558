/*
 * Handles presses on this object's collider: it shrinks the object while the mouse button is held,
 * restores the size on release or exit, and on release runs an action chosen by the object's tag.
 * Most actions play a click sound when the "isSoundOn" pref is 1 (default 1), then delay the real
 * work with Invoke by 0.25 s or 1 s. Scene loads go to build index 0 or 1, and the other actions
 * call into the UIManagerScript, HurdleManager_Script and Player_Script singletons. The shrink
 * effect works only after setOriginalScale has been called.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	public AudioClip OnbuttonPress;
	bool leftApp=false;
	Vector3 originalScale;
	/// <summary>
	/// Stays false until setOriginalScale runs; until then a press skips the shrink and restore but
	/// still reaches ButtonClicked.
	/// </summary>
	bool isClickedAllowed=false;
	void Start () {

	}

	void OnEnable () {
		// Captures the resting scale each time the object is enabled; setOriginalScale can replace
		// it later.
		originalScale=transform.localScale;
	}

	void setButtons(){
	}


	void OnMouseOver(){
		// OnMouseOver runs only while the pointer is over the collider, so a press or release
		// elsewhere is not seen here.
		if(Input.GetMouseButtonDown(0)){
			if(isClickedAllowed){
				// Shrinks from the stored scale, not the current one, so (1,1,1) always becomes
				// (0.95,0.95,1) and repeated presses do not compound.
				Vector3 newScale=originalScale;
				newScale.x-=0.05f;
				newScale.y-=0.05f;
				transform.localScale=newScale;
			}
		}else if(Input.GetMouseButtonUp(0)){
			if(isClickedAllowed){
				restoreOriginalScale();
			}
				// Runs on every release over the button, whether or not the shrink effect is
				// enabled.
				ButtonClicked();
		}

	}
	void OnMouseExit () {
		restoreOriginalScale();
	}

	void restoreOriginalScale(){
		transform.localScale=originalScale;
	}

	void ButtonClicked(){

		// An object has one tag, so at most one branch below runs, even though this check stands
		// apart from the else-if chain.
		if (gameObject.transform.CompareTag ("MainMenu")) {
			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
			audio.PlayOneShot(OnbuttonPress);
			}
			// The string must match a method name on this component exactly, or the delayed call
			// does not run.
			Invoke("menuscene",1f);
		}
		if (gameObject.transform.CompareTag ("Play")|| gameObject.transform.CompareTag ("Replay")) {
			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("loadlevel",1f);

		}

		else if (gameObject.transform.CompareTag ("Instruction")) {
			UIManagerScript.instance.showInstructionPanel();
		}
		else if (gameObject.transform.CompareTag ("HideInstruction")) {
			UIManagerScript.instance.hideInstructionPanel();
		}
		else if(gameObject.transform.CompareTag("SoundOn")|| gameObject.transform.CompareTag("SoundOff")){
			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("ToggleSound",0.25f);
		}
		else if(gameObject.transform.CompareTag("InstructionOff")|| gameObject.transform.CompareTag("InstructionOn")){
			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("ToggleInstruction",0.25f);
		}
		else if(gameObject.transform.CompareTag("StartGameI")){
			// Resets play in this order: hide instructions through the main camera's
			// TouchManager_Script, rebuild hurdles, then reset the UI and player labels.
			Camera.main.GetComponent<TouchManager_Script>().hideAllInstructions();
			HurdleManager_Script.instance.reInitializeHurdles();
			UIManagerScript.instance.initializeLabelGamePlay();
			Player_Script.instance.initializeLabels();
		}
		else if(gameObject.transform.CompareTag("Leaderboard")){

			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
				audio.PlayOneShot(OnbuttonPress);
			}
			Debug.Log("LeaderBoard update");
			Invoke("LeaderBoard",0.25f);
		}
		else if(gameObject.transform.CompareTag("FacebookShare")){
			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("FacebookShare",0.25f);
		}
		else if(gameObject.transform.CompareTag("RateUs")){
			if(PlayerPrefs.GetInt("isSoundOn",1)==1){
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("RateUs",0.25f);
		}



	}



	/// <summary>
	/// Turns on the press effect and sets the size that presses shrink from and releases return to.
	/// </summary>
	public void setOriginalScale(Vector3 value){
		isClickedAllowed=true;
		originalScale=value;
	}
	void loadlevel(){
		Application.LoadLevel (1);
	}
	void menuscene(){
		Application.LoadLevel (0);
	}
	void ToggleInstruction(){

	
		UIManagerScript.instance.toggleInstruction();

	}
	void ToggleSound(){
		
		UIManagerScript.instance.toggleSound();
		
	}
	void LeaderBoard(){
		Debug.Log ("LeaderBoard func");
		UIManagerScript.instance.showLeaderBoard ();
	}
	void FacebookShare(){
		UIManagerScript.instance.facebookShare ();
	}

	void RateUs(){
		UIManagerScript.instance.rateUs ();
	}




}

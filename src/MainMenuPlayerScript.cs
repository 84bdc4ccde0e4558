/*
 * Moves the main-menu player upward for as long as it stays enabled. On enable it waits 1 s, turns
 * on both wall particle objects, then steps its position about every 0.01 s. Start sets the
 * singleton and signs in with Google Play Games, writing userConnected=0 when sign-in fails.
 * increaseSpeed makes each step larger.
 */
using UnityEngine;
using System.Collections;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainMenuPlayerScript : MonoBehaviour {

	public static MainMenuPlayerScript instance;
	private Vector3 speedCount=new Vector3(0,0.25F,0);
	public GameObject wallparticle_blue;
	public GameObject wallParticle_pink;
	
	int i=0;
	private Vector3 tempPosition;

	private static Action<bool> df;
	// Use this for initialization
	void Start () {

		instance=this;
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.lormera.JigsawValentine.MainActivity");
		PlayGamesPlatform.DebugLogEnabled = true;
				PlayGamesPlatform.Activate ();
		// On failure, stores 0 under "userConnected" and saves prefs at once.
		Social.localUser.Authenticate ( (success) =>  {if (!success) {
				PlayerPrefs.SetInt("userConnected",0);
					PlayerPrefs.Save();

				} else {
					int highScore = PlayerPrefs.GetInt ("HighScore", 0);
				}
				});

	
	}
	void OnEnable(){ 

    		StartCoroutine(waitForMainAnimationToComplete());
   

	}
	IEnumerator waitForMainAnimationToComplete(){
		yield return new WaitForSeconds(1.0f);
		startMoveAnimation();
	}
	void startMoveAnimation(){
		wallparticle_blue.SetActive(true);
		wallParticle_pink.SetActive(true);
		StartCoroutine(moveObject());
	
	}
	IEnumerator moveObject(){
		tempPosition=transform.position;
		tempPosition+=speedCount;
		// Lerp at 0.5 covers half of speedCount each tick; with y=0.25 the object rises 0.125 per
		// step.
		transform.position = Vector3.Lerp(transform.position,tempPosition,0.5f);
		yield return new WaitForSeconds(0.01f);
		// Each step starts the next one; Unity stops these coroutines when the object is
		// deactivated, and OnEnable starts a new chain.
		StartCoroutine(moveObject());
		
	}
	
	public void increaseSpeed(){
		// From 0.25 in steps of 0.1, the check still passes at about 0.55, so speed stops growing
		// near 0.65.
		if(speedCount.y<=0.6f){
			speedCount.y+=0.1f;
		}
	}
	
}

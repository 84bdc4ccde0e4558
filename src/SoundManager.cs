/*
 * Plays looping background music and a one-shot hurdle sound through this object's AudioSource,
 * but only when the "isSoundOn" pref is 1 (default 1). Start keeps the screen awake and sets the
 * singleton. Asking for the clip that is already playing does nothing, so it doesn't restart.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;
	public AudioClip hurdleCollisionMusic;
	public AudioClip wallCollisionMusic;
	public static SoundManager instance;
	/// <summary>
	/// Separate from the pref; only stopBackGroundMusic reads it.
	/// </summary>
	private bool isSoundOn=true;
	
	// Use this for initialization
	void Start () {

		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		instance=this;
		
	}
	public void playMainMenuMusic(){
		playMusic(menuMusic);
	}
	public void playGameMusic(){
		
		playMusic(gamePlayMusic);
	}
	
	void stopBackGroundMusic(){
		if(isSoundOn){
			gameObject.GetComponent<AudioSource>().Stop();
		}
	}
	void playMusic(AudioClip musicClip){
		if(PlayerPrefs.GetInt("isSoundOn",1)==1){
			// Repeated calls for the same track leave it playing instead of starting it over.
			if(gameObject.GetComponent<AudioSource>().clip==musicClip && gameObject.GetComponent<AudioSource>().isPlaying){
				return;
			}
			stopBackGroundMusic();
			gameObject.GetComponent<AudioSource>().clip=musicClip;
			gameObject.GetComponent<AudioSource>().loop=true;
			gameObject.GetComponent<AudioSource>().Play();
		}
		
		
	}
	
	public void playHurdleCollisionSound(){
		
		if(PlayerPrefs.GetInt("isSoundOn",1)==1){
			gameObject.GetComponent<AudioSource>().PlayOneShot(hurdleCollisionMusic);
		}
		
	}
	
	public void toggleSound(bool value){
		isSoundOn=value;
		if(!isSoundOn){
			gameObject.GetComponent<AudioSource>().Stop();
		}else{
			// Turning sound on always resumes the menu music, and only if the pref is already 1,
			// because playMusic checks it.
			playMainMenuMusic();
		}
	}
	
	
}

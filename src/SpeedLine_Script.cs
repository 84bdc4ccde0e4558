/*
 * Raises the player's speed when either player object enters this trigger, at most once per enable
 * in level 1. In level 0 it speeds up the main-menu player instead. In any other level it also
 * shows a speed-up text for one second.
 */
using UnityEngine;

public class SpeedLine_Script : MonoBehaviour {

	public bool isCollectionAllowed;
	public GameObject speedupText;
	
	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		isCollectionAllowed=true;
	}

	void OnTriggerEnter2D(Collider2D colliderInfo)
	{
		if(Application.loadedLevel==1)
		{
			if(!isCollectionAllowed || Player_Script.instance.isGameOver)
			{
				return;
			}
		}


		if (colliderInfo.CompareTag("Left_Object") || colliderInfo.CompareTag("Right_Object") )
		{
			isCollectionAllowed=false;

			if(Application.loadedLevel!=0)
			{
				speedupText.SetActive(true);
				Invoke("setSpeedupDeActive",1f);
				Player_Script.instance.increaseSpeed();
			}
			else
			{
				MainMenuPlayerScript.instance.increaseSpeed();
			}

		}
	}

	void setSpeedupDeActive()
	{
		speedupText.SetActive(false);
	}
}

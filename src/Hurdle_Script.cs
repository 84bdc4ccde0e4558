/*
 * Reacts to either player object hitting this hurdle by showing that side's particle, shaking the
 * camera, marking game over and calling setGameOver 0.1 s later. When it enters the resetter
 * trigger, it hands itself back to the scene's hurdle manager for reuse.
 */
using UnityEngine;

public class Hurdle_Script : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter2D(Collision2D collisionInfo )
	{
		if(collisionInfo.transform.CompareTag("Left_Object"))
		{
			Player_Script.instance.activateLeftParticle();
		}
		else if(collisionInfo.transform.CompareTag("Right_Object"))
		{
			Player_Script.instance.activateRightParticle();
		}

		if(collisionInfo.transform.CompareTag("Left_Object") || collisionInfo.transform.CompareTag("Right_Object"))
		{
			Camera.main.GetComponent<CameraShaker>().Shake();

			//player dies
			Player_Script.instance.isGameOver = true;
			SoundManager.instance.playHurdleCollisionSound();
			Invoke("loadGameOverScene", 0.1f);
		}

	}

	void OnTriggerEnter2D(Collider2D colliderInfo )
	{
		if(colliderInfo.transform.CompareTag("Hurdle_Resetter"))
		{
			// Scene 1 uses HurdleManager_Script; any other scene goes to the main-menu manager.
			if(Application.loadedLevel == 1)
			{
				HurdleManager_Script.instance.replaceHurdle(gameObject);
			}else
			{
				MainMenuHurdleManagerScript.instance.replaceHurdle(gameObject);
			}
		}
	}

	void loadGameOverScene()
	{
		Player_Script.instance.setGameOver(true);
	}
}

/*
 * Awards one point when either player object enters this trigger. This happens at most once per
 * enable, only outside level 0 and not after game over.
 */
using UnityEngine;

public class PointObject_Script : MonoBehaviour {

	bool isCollectionAllowed;
	
	// Use this for initialization
	void Start () {
	}
	void OnEnable()
	{
		isCollectionAllowed=true;
	}
	void OnTriggerEnter2D(Collider2D colliderInfo)
	{
		if(Application.loadedLevel==0 || !isCollectionAllowed || Player_Script.instance.isGameOver)
		{
			return;
		}
		if (colliderInfo.CompareTag("Left_Object") || colliderInfo.CompareTag("Right_Object") )
		{
			isCollectionAllowed=false;
			Player_Script.instance.addScore(1);
		}
	}
}

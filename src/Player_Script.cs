/*
 * Drives the two player objects and the side borders. A self-restarting coroutine pushes the left
 * object upward and keeps the right object at the same height. FixedUpdate eases objects and
 * borders sideways toward targets that input code sets through the set...TargetPosition methods.
 * The score is kept as base-3 digits written in a decimal int. The class also raises speed on
 * request and shows wall particles and sound at wall positions. On game over it saves the high
 * score and opens the game-over panel.
 */
using UnityEngine;
using System.Collections;

public class Player_Script : MonoBehaviour {
	public GameObject leftObject,rightObject;
	public GameObject leftButtonControl,rightButtonControl;
	public GameObject particle_pink,particle_blue;
	public GameObject wallParticle_blue,wallParticle_pink,leftBorder1,leftBorder2,rightBorder1,rightBorder2,playerFollowingParticle_blue,playerFollowingParticle_pink;
	public Vector3 speedCount;
	public bool isGameOver;
	public tk2dTextMesh currentScoreLabel;
	public AudioSource wallCollisionSound;

	bool moveLeftObject_Left,moveLeftObject_Right,moveRightObject_Left,moveRightObject_Right;
	/// <summary>
	/// These are public preset positions. Only their x and z matter, because shiftObjects
	/// overwrites their y with the objects' current height on every fixed step.
	/// </summary>
	public Vector3 leftObjectXtremeLeft , rightObjectXtremeRight ,leftObjectXtremeRight, rightObjectXtremeLeft, leftObjectLeftPosition , RightObjectRightPosition , leftBorderOriginalPosition, rightBorderOriginalPosition,leftObject_OriginalPosition,rightObject_OriginalPosition;
	Vector3 leftObjPosition,rightObjPosition;
	Vector3 leftBorderPosition, rightBorderPosition;

	public Vector3 leftBorderLeftPosition,rightBorderRightPosition;
	public Vector3 leftBorderRightPosition,rightBorderLeftPosition;
	
	/// <summary>
	/// Holds the score in base-3-digit form; getScore converts it back to a plain number.
	/// </summary>
	int score;
	/// <summary>
	/// Count is static, so the game-over count carries across restarts until it reaches 5.
	/// </summary>
	public static int Count=0;
	Vector3 tempPosition;
	float posX;
	Vector3 tempLerpPosition;

	public static Player_Script instance = null;

	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate=60;

		foreach (Transform eachObject in transform)
		{
			if(eachObject.CompareTag("Left_Object"))
			{
				leftObject=eachObject.gameObject;


			}
			else if (eachObject.CompareTag("Right_Object"))
			{
				rightObject=eachObject.gameObject;

			}
		}
		// Border targets are set one unit left and one unit right of each border's original
		// position.
		leftBorderLeftPosition=leftBorderOriginalPosition-Vector3.right;
		leftBorderRightPosition=leftBorderOriginalPosition+Vector3.right;
		rightBorderRightPosition=rightBorderOriginalPosition+Vector3.right;
		rightBorderLeftPosition=rightBorderOriginalPosition-Vector3.right;
		// Other scripts reach this component through instance.
		instance=this;
		initializeObject();
	}
	
	public void initializeLabels()
	{
		updateScoreLabel();
	}

	public void initializeObject()
	{
		transform.position=Vector3.zero;		
		score=0;
		isGameOver=false;

		leftButtonControl.SetActive(true);
		rightButtonControl.SetActive(true);

		particle_blue.SetActive(false);
		particle_pink.SetActive(false);

		wallParticle_blue.SetActive(false);
		wallParticle_pink.SetActive(false);

		leftObject.GetComponent<SpriteRenderer>().color=Color.white;
		rightObject.GetComponent<SpriteRenderer>().color=Color.white;

		leftObject.GetComponent<SpriteRenderer>().enabled=true;
		rightObject.GetComponent<SpriteRenderer>().enabled=true;

		playerFollowingParticle_blue.SetActive(true);
		playerFollowingParticle_pink.SetActive(true);

		// The score label is shown only once instructions are switched off, meaning the stored
		// value is other than 1. The default is 1.
		if (PlayerPrefs.GetInt("isInstructionOn",1)!=1)
		{
			currentScoreLabel.gameObject.SetActive(true);
		}
		// This is the starting vertical step. moveObject moves by half of it per tick because of
		// the Lerp at 0.5, so 0.6 gives 0.3 units.
		speedCount=new Vector3(0f,0.6f,0f);
		StartCoroutine(moveObject());

		// Places both objects at local y -7 to start from.
		leftObject.transform.localPosition=new Vector3(leftObject.transform.position.x,-7,leftObject.transform.position.z);
		rightObject.transform.localPosition=new Vector3(rightObject.transform.position.x,-7,rightObject.transform.position.z);

	}
	void OnDisable()
	{

		particle_blue.SetActive(false);
		particle_pink.SetActive(false);
		wallParticle_blue.SetActive(false);
		wallParticle_pink.SetActive(false);
	}

	void FixedUpdate()
	{
		if(isGameOver)
		{
			// While the game is over, every fixed step reports the converted score and keeps the
			// borders aimed at their original positions.
			Social.ReportScore(ConvertFromTernary(score), "YOUR_LEADERBOARD_ID", (bool success) => {});
			
			resetBorders();
			return;
		}

		shiftObjects();

		// Positions are compared after truncation toward zero, so x of -2.1 and -2.9 both match a
		// wall at -2.5, since all become -2. The sound keeps playing while either wall particle is
		// active.
		if (((int)(leftObject.transform.position.x))==((int)leftObjectLeftPosition.x) || ((int)(leftObject.transform.position.x))==((int)leftObjectXtremeLeft.x ))
		{
			wallParticle_blue.SetActive(true);
			if (!wallCollisionSound.isPlaying) {
				wallCollisionSound.Play();
			}
		}
		else
		{
			wallParticle_blue.SetActive(false);
			if (wallCollisionSound.isPlaying && !wallParticle_pink.activeSelf) {
				wallCollisionSound.Stop();
			}
		}
		
		if (((int)(rightObject.transform.position.x))==((int)RightObjectRightPosition.x) || ((int)(rightObject.transform.position.x))==((int)rightObjectXtremeRight.x ))
		{
			wallParticle_pink.SetActive(true);
			if (!wallCollisionSound.isPlaying) {
				wallCollisionSound.Play();
			}
		}
		else
		{
			wallParticle_pink.SetActive(false);
			if (wallCollisionSound.isPlaying && !wallParticle_blue.activeSelf) {
				wallCollisionSound.Stop();
			}
		}
	}

	public void setGameOver(bool value)
	{
		isGameOver=value;

		// Passing false only clears the flag; no UI or particles are restored.
		if (value==true)
		{
			resetBorders();
			currentScoreLabel.gameObject.SetActive(false);
			
			leftButtonControl.SetActive(false);
			rightButtonControl.SetActive(false);
			
			// Saves the plain score, not the base-3 form, when it beats the stored HighScore.
			if (instance.getScore() > PlayerPrefs.GetInt("HighScore", 0))
			{
				PlayerPrefs.SetInt("HighScore",instance. getScore());
			}

			wallParticle_blue.SetActive(false);
			wallParticle_pink.SetActive(false);

			playerFollowingParticle_blue.SetActive(false);
			playerFollowingParticle_pink.SetActive(false);

			StartCoroutine(showGameOverPanel());

		}
	}

	public void activateLeftParticle()
	{
		deactivatePlayers();
		particle_blue.SetActive(true);
	}
	public void activateRightParticle()
	{
		deactivatePlayers();
		particle_pink.SetActive(true);
	}

	public void deactivatePlayers()
	{
		leftObject.GetComponent<SpriteRenderer>().enabled=false;
		rightObject.GetComponent<SpriteRenderer>().enabled=false;

		leftObject.GetComponent<BoxCollider2D>().isTrigger=true;
		rightObject.GetComponent<BoxCollider2D>().isTrigger=true;
	}

	IEnumerator showGameOverPanel()
	{
		yield return new WaitForSeconds(0.1f);
		UIManagerScript.instance.showGameOverPanel();
		Debug.Log("enterrrrr");
		// Every fifth game-over panel calls the Android activity's static showAds method and
		// resets the count.
		Count=Count+1;
		if(Count==5)
		{
			Debug.Log("enterrrrr ads");
			AndroidJavaClass jc = new AndroidJavaClass ("com.lormera.JigsawValentine.MainActivity");
			jc.CallStatic("showAds");
			Count=0;
		}

	}

	IEnumerator moveObject()
	{
		// Runs about every 0.01 s. The Lerp at 0.5 moves the left object by half of speedCount,
		// then the right object takes the left object's y and z but keeps its own x. After game
		// over the step drops to 0.1, which is 0.05 units per tick. Each pass starts the next one,
		// so the loop runs until the GameObject is deactivated or destroyed.
		yield return new WaitForSeconds(0.01f);
		if (isGameOver)
		{
			speedCount=new Vector3(0f,0.1f,0f);
		}
		tempPosition=leftObject.transform.position;
		tempPosition+=speedCount;
		leftObject.transform.position=Vector3.Lerp(leftObject.transform.position,tempPosition,0.5f);

		tempPosition=leftObject.transform.position;
		tempPosition.x = rightObject.transform.position.x;

		rightObject.transform.position=tempPosition;

		StartCoroutine(moveObject());
	}

	void shiftObjects()
	{
		// Copying the current local y into every preset and target makes the lerps below move only
		// x and z, leaving height to moveObject. Each step closes 25% of the gap, so an object 4
		// units away ends up 3 units away.
		leftObjPosition.y = leftObjectLeftPosition.y = leftObjectXtremeLeft.y = leftObject_OriginalPosition.y = leftObjectXtremeRight.y = leftObject.transform.localPosition.y ;
		RightObjectRightPosition.y = rightObjectXtremeRight.y = rightObject_OriginalPosition.y = rightObjectXtremeLeft.y = rightObjPosition.y = rightObject.transform.localPosition.y;

		leftObjPosition.y = leftObject.transform.localPosition.y;
		rightObjPosition.y = rightObject.transform.localPosition.y;

		leftObject.transform.localPosition = Vector3.Lerp(leftObject.transform.localPosition,leftObjPosition,0.25f);
		rightObject.transform.localPosition = Vector3.Lerp(rightObject.transform.localPosition,rightObjPosition,0.25f);


		// Borders close 9% of the gap per step and use world positions. The target's y is first
		// taken from each border so that the border keeps its height.
		leftBorderPosition.y=leftBorder1.transform.position.y;
		rightBorderPosition.y=rightBorder1.transform.position.y;

		leftBorder1.transform.position = Vector3.Lerp(leftBorder1.transform.position,leftBorderPosition,0.09f);
		rightBorder1.transform.position = Vector3.Lerp(rightBorder1.transform.position,rightBorderPosition,0.09f);

		leftBorderPosition.y=leftBorder2.transform.position.y;
		rightBorderPosition.y=rightBorder2.transform.position.y;

		leftBorder2.transform.position = Vector3.Lerp(leftBorder2.transform.position,leftBorderPosition,0.09f);
		rightBorder2.transform.position = Vector3.Lerp(rightBorder2.transform.position,rightBorderPosition,0.09f);
	}

	public void setLeftObjectTargetPosition(Vector3 position)
	{
		leftObjPosition=position;
	}
	public void setRightObjectTargetPosition(Vector3 position)
	{
		rightObjPosition=position;
	}

	public void setRightBorderTargetPosition(Vector3 position)
	{
		rightBorderPosition=position;
	}

	public void setLeftBorderTargetPosition(Vector3 position)
	{
		leftBorderPosition=position;
	}

	public void resetBorders()
	{
		leftBorderPosition=leftBorderOriginalPosition;
		rightBorderPosition=rightBorderOriginalPosition;
	}
	public void resetObjects()
	{
		// Sends both objects back to their original x and the borders to their original positions.
		// The touch code calls this whenever nothing is pressed.
		setRightObjectTargetPosition(instance.rightObject_OriginalPosition);
		setLeftObjectTargetPosition(instance.leftObject_OriginalPosition);
		resetBorders();
	}
	
	public void increaseSpeed()
	{
		// Below a plain score of 300 each call adds 0.04 to the step, so 0.6 becomes 0.64. From
		// 300 on, each call adds 0.4.
		if (ConvertFromTernary(score)<300) {
			speedCount.y+=0.04f;
		}
		else
		{
			speedCount.y+=0.4f;
		}
	}
	public void addScore(int scoreToAdd)
	{
		// Converts the score to a plain number, adds, and converts back. A stored 12 (which is 5)
		// plus 1 gives 6, which is stored as 20.
		score=ConvertToTernary(ConvertFromTernary(score)+scoreToAdd);

		updateScoreLabel();
	}
	public int getScore(){
		return ConvertFromTernary(score);
	}
	/// <summary>
	/// Turning the label object off and on resets its Animator before playanimation is set to 1, so
	/// the animation replays on every update.
	/// </summary>
	void updateScoreLabel()
	{
		currentScoreLabel.text=string.Empty+ConvertFromTernary(score);
		currentScoreLabel.gameObject.SetActive(false);
		currentScoreLabel.gameObject.SetActive(true);
		currentScoreLabel.gameObject.GetComponent<Animator>().SetInteger("playanimation",1);
	}

	int ConvertToTernary(int d)
	{	
		// Builds the base-3 digits of d as a decimal number. For 5 the digits come out as 2 and
		// then 1, giving 12. A d of 0 or below gives 0.
		int t = 0;
		int b = 1;
		while (d > 0)         
		{
			t += d % 3 * b;
			d /= 3;
			b *= 10;
		}		
		return t;
	}
	int ConvertFromTernary(int t)
	{		
		// Reads each decimal digit as a base-3 digit, so 12 gives 2 + 1*3 = 5.
		int d = 0;
		int b = 1;
		while (t > 0)
		{
			d += t % 10 * b;
			t /= 10;
			b *= 3;
		}		
		return d;
	}
	
}

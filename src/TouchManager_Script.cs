/*
 * Turns touches, or the a, d and w keys, into target positions on Player_Script each frame outside
 * level 0, and walks through a first-run instruction sequence. A touch on the left or right button
 * steers both objects and the borders to one side. Two simultaneous touches spread the objects
 * apart instead, and no touch returns everything to the original positions. Instruction steps
 * advance when the objects reach the pose each step asks for. hideAllInstructions ends the
 * sequence and stores that choice in PlayerPrefs.
 */
using UnityEngine;

public class TouchManager_Script : MonoBehaviour
{
	public GameObject leftObject,rightObject,leftButton,rightButton;//instruction GOs
	public GameObject[] instructionObjects;
		
	/// <summary>
	/// Index of the active instruction object. It runs from 0 to 4, so instructionObjects needs at
	/// least five entries while instructions are shown.
	/// </summary>
	int currentInstructionIndex=0;
	bool showInstruction=false;

	void Start()
    {
		// Instructions start only if the stored flag is 1 or was never set, since the default is
		// 1.
		if(PlayerPrefs.GetInt("isInstructionOn",1)==1)
		{
			showInstruction=true;
			instructionObjects[0].SetActive(true);
		}
	}

    void Update()
    {
		if(Application.loadedLevel==0)
		{
			return;
		}
		int touchCount = Input.touchCount;
		if(touchCount==0)
		{
			// With no touch, targets are reset first; checkForKeyPressed can then override them
			// for a held key.
			Player_Script.instance.resetObjects();
			// Step 3 ends when the player lets go.
			if (showInstruction && currentInstructionIndex==3)
			{
				leftButton.SetActive(false);
				rightButton.SetActive(false);
				
				instructionObjects[currentInstructionIndex].SetActive(false);
				currentInstructionIndex++;
				instructionObjects[currentInstructionIndex].SetActive(true);

			}
			checkForKeyPressed();

		}
		// Each touch is handled in turn using the count taken at the start of the frame. With one
		// touch on each button, the left touch sets the left object and the right touch sets the
		// right object, which together give the spread pose.
		for (int i = 0; i < Input.touchCount; ++i)
		{
			var touch = Input.GetTouch(i);
			touchActionPerformed(touch,touchCount);


		}
		if(showInstruction)
		{
			// Steps 0, 1 and 2 advance once both objects' truncated x match the extreme-left, the
			// extreme-right, and then the spread positions. At most one of these steps advances
			// per frame.
			if(currentInstructionIndex==0)
			{
				if(((int)leftObject.transform.position.x)==((int) Player_Script.instance.leftObjectXtremeLeft.x))
				{
					if (((int)rightObject.transform.position.x)==((int)Player_Script.instance.rightObjectXtremeLeft.x))
					{
						instructionObjects[currentInstructionIndex].SetActive(false);
						currentInstructionIndex++;
						instructionObjects[currentInstructionIndex].SetActive(true);
					}
				}
			}
			else if(currentInstructionIndex==1)
			{
				if(((int)leftObject.transform.position.x)==((int)Player_Script.instance.leftObjectXtremeRight.x))
				{
					if (((int)rightObject.transform.position.x)==((int)Player_Script.instance.rightObjectXtremeRight.x))
					{
						instructionObjects[currentInstructionIndex].SetActive(false);
						currentInstructionIndex++;
						instructionObjects[currentInstructionIndex].SetActive(true);
					}
				}
			}
			else if(currentInstructionIndex==2)
			{
				if(((int)leftObject.transform.position.x)==((int) Player_Script.instance.leftObjectLeftPosition.x))
				{
					if (((int)rightObject.transform.position.x)==((int)Player_Script.instance.RightObjectRightPosition.x))
					{
						instructionObjects[currentInstructionIndex].SetActive(false);
						currentInstructionIndex++;
						instructionObjects[currentInstructionIndex].SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Keyboard equivalents of the buttons: a matches one left touch, d one right touch, and w both
	/// buttons at once. a is checked before d, and d before w, so an earlier key wins when several
	/// are held.
	/// </summary>
	void checkForKeyPressed()
	{
		//leftTouch
		if(Input.GetKey("a"))
		{
			Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeLeft);		
			Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeLeft);
			Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderLeftPosition);
			Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderLeftPosition);
			
		}
		//rightTouch
		else if(Input.GetKey("d"))
		{
			Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeRight);
			Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeRight);
			Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderRightPosition);
			Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderRightPosition);

		}
		//mainPose
		else if(Input.GetKey("w"))
		{
			Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.RightObjectRightPosition);
			Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectLeftPosition);
			Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderOriginalPosition);
			Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderOriginalPosition);
			
		}
		else
		{
			// With no key held, this ends instruction step 3 just as releasing the touches does,
			// then resets the targets.
			if (showInstruction && currentInstructionIndex==3)
			{
				leftButton.SetActive(false);
				rightButton.SetActive(false);

				instructionObjects[currentInstructionIndex].SetActive(false);
				currentInstructionIndex++;
				instructionObjects[currentInstructionIndex].SetActive(true);
			}
			Player_Script.instance.resetObjects();
		}

	}

	void touchActionPerformed(Touch touch,int touchCount)
	{
		RaycastHit hit;
		
		// Uses a 3D raycast from the main camera, so the buttons need 3D colliders. A touch that
		// hits nothing is ignored.
		Ray ray=Camera.main.ScreenPointToRay(touch.position);
		if(Physics.Raycast(ray,out hit))
		{		
			if(hit.collider!=null)
			{
				if(hit.collider.transform.CompareTag("LeftButton") )
				{
					// Any phase except Ended keeps steering, so a held finger reapplies its target
					// every frame.
					if (touch.phase!=TouchPhase.Ended)	
					{
						Debug.Log("left button touch "+touchCount);
						Debug.Log("touch count "+touchCount);
						if(touchCount==1)
						{
							Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeLeft);		
							Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeLeft);
							Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderLeftPosition);
							Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderLeftPosition);
						}
						else
						{
							// With more than one touch, only the left object moves, to its left
							// position, and the borders return to their original positions.
							Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectLeftPosition);	
							Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderOriginalPosition);
							Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderOriginalPosition);
						}
					}				
					
				}
				else if (hit.collider.transform.tag.Equals("RightButton"))
				{
					if(touch.phase!=TouchPhase.Ended)
					{
						
						if(touchCount==1)
						{
							Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.rightObjectXtremeRight);
							Player_Script.instance.setLeftObjectTargetPosition(Player_Script.instance.leftObjectXtremeRight);
							Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderRightPosition);
							Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderRightPosition);
						}
						else
						{
							Player_Script.instance.setRightObjectTargetPosition(Player_Script.instance.RightObjectRightPosition);
							Player_Script.instance.setLeftBorderTargetPosition(Player_Script.instance.leftBorderOriginalPosition);
							Player_Script.instance.setRightBorderTargetPosition(Player_Script.instance.rightBorderOriginalPosition);
						}
					}
				}
			}
		}
	}

	public void hideAllInstructions()
	{
		// Storing 0 keeps instructions off in later sessions and lets Player_Script show the score
		// label.
		PlayerPrefs.SetInt("isInstructionOn",0);
		showInstruction=false;
		// Hides the current step object, advances the index, and shows both control buttons again.
		instructionObjects[currentInstructionIndex].SetActive(false);
		currentInstructionIndex++;
		
		
		leftButton.SetActive(true);
		rightButton.SetActive(true);
	}
}

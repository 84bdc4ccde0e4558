/*
 * Pools hurdles as children of this object and lays them out up the y axis in a chain. Start sets
 * the shared instance and fills the pool, inactive, with one copy of each prefab. It places five
 * hurdles only if isInstructionOn is not 1. Each placement picks a random pooled hurdle and moves
 * it one spacing above the last. replaceHurdle recycles a passed hurdle and places one more, so
 * the chain keeps extending upward.
 */
using System.Collections.Generic;
using UnityEngine;

public class HurdleManager_Script : MonoBehaviour {

	public static HurdleManager_Script		instance;

	public List<GameObject> 				hurdlesPrefabsRef;
	public GameObject 						speedIncreasingLineRef;
	private List<GameObject> 				hurdlesPool;

	private Vector3 lastHurdlePosition 		= Vector3.zero;
	private Vector3 normalHurdleDistance	= new Vector3(0,10,0);
	private int lastHurdleNum;
	private GameObject currentHurdle;
	void Start ()
	{
		instance 		= this;
		hurdlesPool 	= new List<GameObject>();
		generateInitialHurdles(hurdlesPrefabsRef.Count, 5);

		if (PlayerPrefs.GetInt("isInstructionOn", 1) != 1)
		{
			reInitializeHurdles();
		}
	}
	
	void FixedUpdate () 
	{
		
	}

	public void reInitializeHurdles ()
	{
		deactivateAllChildren();
		lastHurdleNum	= 0;
		// The chain restarts 30 above the left player object. With that object at y 0 and spacing
		// 10, the first hurdle lands at 40, or 43 if tagged Hurdle.
		lastHurdlePosition = new Vector3(0,Player_Script.instance.leftObject.transform.position.y,0) + new Vector3(0,30f,0);
		getObjectsFromPool(5);
	}

	void generateInitialHurdles (int numOfHurdlesToGenerate, int hurdlesToActivate)
	{
		//initilize Pool of Hurdles 
		for(int i = 0; i<numOfHurdlesToGenerate; i++)
		{
			currentHurdle = generateHurdleAtIndex(i);
			currentHurdle.SetActive(false);
			currentHurdle.transform.parent = gameObject.transform;
			hurdlesPool.Add(currentHurdle); 

		}
	}

	void getObjectsFromPool (int hurdlesToActivate)
	{
		for(int i = 0; i<hurdlesToActivate; i++)
		{
			activeHurdleFromPool();
		}
	}

	void activeHurdleFromPool ()
	{
		lastHurdlePosition += normalHurdleDistance;

		currentHurdle = getHurdleFromPool();
		//if Hurdle has special Hurdle Collider add extra 3 freespace
		if(currentHurdle.transform.CompareTag("Hurdle"))
		{
			lastHurdlePosition.y += 3;
		}
		currentHurdle.SetActive(true);

		// Only y comes from the chain; each hurdle keeps its own x.
		lastHurdlePosition.x = currentHurdle.transform.position.x;

		currentHurdle.transform.position = lastHurdlePosition;

		// Out of the pool while active, so it cannot be picked twice.
		hurdlesPool.Remove(currentHurdle);
		lastHurdleNum++;
		if (Application.loadedLevel != 0)
				{
						if (lastHurdleNum % 10 == 0)
						{
								placeSpeedIncreasingLine();
								// Above 5, spacing drops 0.03 per ten hurdles up to score 300,
								// else 0.59, so 5.29 becomes 4.70 and stops there.
								if (normalHurdleDistance.y > 5f)
								{

										if (Player_Script.instance.getScore() <= 300)
										{
												normalHurdleDistance.y -= 0.03f;
										}
										else
										{
												normalHurdleDistance.y -= 0.59f;
										}
								}
						}

				}
	}

	GameObject generateHurdleAtIndex(int index)
	{ 
		return (GameObject)Instantiate(hurdlesPrefabsRef[index]);
	}

	public void replaceHurdle(GameObject hurdleToAdd)
	{
		hurdleToAdd.SetActive(false);
		hurdlesPool.Add(hurdleToAdd);
		activeHurdleFromPool();
		
	}

	GameObject getHurdleFromPool()
	{
		if(hurdlesPool.Count > 0)
		{
			return hurdlesPool[Random.Range(0, hurdlesPool.Count)];
		}else
		{
			// An empty pool grows by one instance of a random prefab, which is then returned.
			currentHurdle = generateHurdleAtIndex(Random.Range(0, hurdlesPrefabsRef.Count));
			currentHurdle.transform.parent = gameObject.transform;
			currentHurdle.SetActive(false);
			hurdlesPool.Add(currentHurdle);

			return currentHurdle;
		}
	}



	// places speedincreasing Line in Hurdle chain
	void placeSpeedIncreasingLine()
	{
		lastHurdlePosition.x = speedIncreasingLineRef.transform.position.x;
		// The speed line takes a full slot, pushing the next hurdle a spacing higher.
		lastHurdlePosition += normalHurdleDistance;
		speedIncreasingLineRef.transform.position = lastHurdlePosition;
		speedIncreasingLineRef.SetActive(true);
		speedIncreasingLineRef.GetComponent<SpeedLine_Script>().isCollectionAllowed = true;
	}

	// disables all Child Hurdle objects and adds it to the Pool
	void deactivateAllChildren()
	{

		foreach(Transform child in gameObject.transform)
		{ 
			// The speed line is hidden but never pooled; Contains prevents duplicate entries.
			if(!child.tag.Equals("SpeedLine")&& !(hurdlesPool.Contains(child.gameObject)))
			{
				hurdlesPool.Add(child.gameObject);
			}
			child.gameObject.SetActive(false);
		}
	}
}

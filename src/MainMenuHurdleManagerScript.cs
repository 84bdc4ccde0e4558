/*
 * Keeps a pool of hurdle objects for the main menu, starting with one inactive instance of each
 * prefab, parented under this object. Activating a hurdle picks a random pooled one, moves it 15
 * units above the previous hurdle on y while keeping its own x, and takes it out of the pool.
 * replaceHurdle puts a hurdle back and activates another at once, so the number of active hurdles
 * stays the same. Every fourth activation speeds up MainMenuPlayerScript. The instance field is
 * set in Start, so callers must run after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuHurdleManagerScript : MonoBehaviour {


	public List<GameObject> hurdlesPrefabsRef;
	public GameObject speedIncreasingLineRef;
	public static MainMenuHurdleManagerScript instance;
	
	private Vector3 lastHurdlePosition = Vector3.zero;
	private Vector3 normalHurdleDistance=new Vector3(0,15,0);
	private List<GameObject> hurdlesPool;
	private int lastHurdleNum;
	private GameObject currentHurdle;


	// Use this for initialization
	void Start () {
		instance=this;
		hurdlesPool=new List<GameObject>();
		// Creates one inactive instance per prefab, indexed in list order.
		generateInitialHurdles(hurdlesPrefabsRef.Count,8);
		reInitializeHurdles();
		
	}
	
	void FixedUpdate () {
	
	
	}

	public void reInitializeHurdles(){
		deactivateAllChildren();
		lastHurdleNum=0;
		// Starts below the first slot so the first hurdle lands at y=10 (-5+15), then y=25, y=40,
		// and so on.
		lastHurdlePosition=new Vector3(0,-5,0);
		getObjectsFromPool(5);
	}


	void generateInitialHurdles(int numOfHurdlesToGenerate,int hurdlesToActivate){
		for(int i=0;i<numOfHurdlesToGenerate;i++){
			currentHurdle=generateHurdleAtIndex(i);
			currentHurdle.SetActive(false);
			currentHurdle.transform.parent=gameObject.transform;
			hurdlesPool.Add(currentHurdle);


		}

	}

	void getObjectsFromPool(int hurdlesToActivate){
		for(int i=0;i<hurdlesToActivate;i++){
			activeHurdleFromPool();
		}
	}

	void activeHurdleFromPool(){
		
		lastHurdlePosition+=normalHurdleDistance;
		currentHurdle=getHurdleFromPool();
		currentHurdle.SetActive(true);
		// Keeps the hurdle's own x and changes only its y.
		lastHurdlePosition.x=currentHurdle.transform.position.x;
		currentHurdle.transform.position=lastHurdlePosition;
		// An active hurdle is out of the pool, so it can't be picked again until it is passed to
		// replaceHurdle.
		hurdlesPool.Remove(currentHurdle);
		
		lastHurdleNum++;
		// Counts activations since the last reset, so of the five initial hurdles the fourth
		// raises speed, and after that every fourth replacement does.
		if(lastHurdleNum%4==0){
			MainMenuPlayerScript.instance.increaseSpeed();
		}
	}

	
	GameObject generateHurdleAtIndex(int index){
		return (GameObject)Instantiate(hurdlesPrefabsRef[index]);
	}

	public void replaceHurdle(GameObject hurdleToAdd){
		hurdleToAdd.SetActive(false);
		hurdlesPool.Add(hurdleToAdd);
		activeHurdleFromPool();
	}

	GameObject getHurdleFromPool(){
		if(hurdlesPool.Count>0){
			// The int overload of Random.Range excludes the maximum, so every pooled entry can be
			// chosen.
			return hurdlesPool[Random.Range(0,hurdlesPool.Count)];
		}else{
			// When the pool is empty, a random prefab is instantiated and pooled so the Remove in
			// activeHurdleFromPool finds it.
			currentHurdle=generateHurdleAtIndex(Random.Range(0, hurdlesPrefabsRef.Count));
			currentHurdle.SetActive(false);
			hurdlesPool.Add(currentHurdle);
			return currentHurdle;
		}
	}

	void placeSpeedIncreasingLine(){
		lastHurdlePosition.x=speedIncreasingLineRef.transform.position.x;
		lastHurdlePosition+=normalHurdleDistance;
		speedIncreasingLineRef.transform.position=lastHurdlePosition;
		speedIncreasingLineRef.SetActive(true);
	}

	void deactivateAllChildren(){
		foreach(Transform child in transform){
			// The SpeedLine child is hidden but not pooled, so it is never handed out as a hurdle;
			// the Contains check stops inactive pooled hurdles, which are also children, from
			// being added twice.
			if(!child.tag.Equals("SpeedLine")){
				if(!hurdlesPool.Contains(child.gameObject))
					hurdlesPool.Add(child.gameObject);
			}
			child.gameObject.SetActive(false);
		}

	}
}

/*
 * Sets up a zombie level: it finds the player through the LevelHandler object, moves it to a start
 * point, picks five distinct spawn points from objects tagged genPos, and places four zombies at
 * once. Start then calls GenerateZombies every two seconds after a five-second delay, and those
 * calls reuse the same chosen spawn points.
 */
using UnityEngine;

public class ZombieLevelController : MonoBehaviour {
	public GameObject newPosition;
	public GameObject levelData;
	public GameObject[] zombie;
	GameObject[] allPos;
	int[] arr;
	public GameObject CarPrefab;
	public GameObject CarPrefabAlt;
	GameObject lvlHandler;
	GameObject myPlayer;
	/// <summary>
	/// Counts spawn batches; GenerateZombies stops after six.
	/// </summary>
	int noOfzombiegen=0;

	// Use this for initialization
	void Start () {
		noOfzombiegen=0;
		lvlHandler = GameObject.Find ("LevelHandler");
		myPlayer = lvlHandler.GetComponent<ButtonClicks> ().player;
		levelData.SetActive(true);
		myPlayer.transform.position = newPosition.transform.position;
		myPlayer.transform.rotation = newPosition.transform.rotation;
		allPos = GameObject.FindGameObjectsWithTag ("genPos");
		arr = new int[5];
		AssignValuesInArray (5);
		CreateAnimals (5);
		InvokeRepeating ("GenerateZombies", 5f, 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CreateAnimals(int count){
		// Each of arr[0] to arr[3] gets one random prefab from zombie, so arr must already be
		// filled by AssignValuesInArray.
		Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [0]].transform.position, allPos [arr [0]].transform.rotation);
		Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [1]].transform.position, allPos [arr [1]].transform.rotation);
		Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [2]].transform.position, allPos [arr [2]].transform.rotation);
		Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [3]].transform.position, allPos [arr [3]].transform.rotation);
	}

	/// <summary>
	/// Fills the first count slots of arr with distinct spawn indices, redrawing whenever a
	/// value already appears in the slots filled so far.
	/// </summary>
	void AssignValuesInArray(int count){
		int j;
		for (int i = 0; i < count;){
			// Integer Random.Range excludes 8, so values run from 0 to 7. A count above 8 would
			// loop forever, and allPos needs at least eight entries.
			j = Random.Range (0, 8);
			bool matched = false;
			for (int k = 0; k < i; k++) {	
				if (arr [k] == j) {
					matched = true;
					break;
				} 
			}
			if (!matched) {
				arr [i] = j;
				i++;
			}
		}
	}

	void GenerateZombies(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		// Spawns a batch only while fewer than five Enemy-tagged objects exist and fewer than six
		// batches have run, so at most 24 extra zombies appear.
		if(enemies.Length<5 && noOfzombiegen<6){
			noOfzombiegen++;
			// Range(0, arr.Length-1) yields 0 to 3, so arr[4] is not used here.
			Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [Random.Range(0,arr.Length-1)]].transform.position, Quaternion.identity);
			Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [Random.Range(0,arr.Length-1)]].transform.position, Quaternion.identity);
			Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [Random.Range(0,arr.Length-1)]].transform.position, Quaternion.identity);
			Instantiate (zombie[Random.Range(0,zombie.Length)], allPos [arr [Random.Range(0,arr.Length-1)]].transform.position, Quaternion.identity);
		}
	}
}

/*
 * Sets up the level on Start. The player is moved to newPosition first, then four random zombies
 * are placed on distinct genPos points. From 5 seconds on, every 2 seconds, two more zombies
 * appear on those points while fewer than four enemies exist, for four rounds at most.
 */
using UnityEngine;

public class Level5 : MonoBehaviour {
    public GameObject newPosition;
    public GameObject levelData;
    public GameObject[] zombie;
    public GameObject SpecialZombie;
    public GameObject[] civilian;
    GameObject[] allPos;
    int[] arr;
    GameObject lvlHandler;
    GameObject myPlayer;
    /// <summary>
    /// Rounds run by GenerateZombies; each round adds two zombies.
    /// </summary>
    int noOfzombiegen;
	// Use this for initialization
	void Start () {
        noOfzombiegen = 0;
        lvlHandler = GameObject.Find("LevelHandler");
        myPlayer = lvlHandler.GetComponent<ButtonClicks>().player;
        levelData.SetActive(true);


        myPlayer.transform.position = newPosition.transform.position;
        myPlayer.transform.rotation = newPosition.transform.rotation;

        allPos = GameObject.FindGameObjectsWithTag("genPos");
        // Five distinct indices from 0 to 5; CreateAnimals reads the first four.
        arr = new int[5];
        AssignValuesInArray(5);
        CreateAnimals(5);
        
        // generate zombies 
        InvokeRepeating("GenerateZombies", 5,2);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void CreateAnimals(int count)
    {
        Instantiate(zombie[Random.Range(0,zombie.Length)], allPos[arr[0]].transform.position, allPos[arr[0]].transform.rotation);

        Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[1]].transform.position, allPos[arr[1]].transform.rotation);

        Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[2]].transform.position, allPos[arr[2]].transform.rotation);

        Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[3]].transform.position, allPos[arr[3]].transform.rotation);
    }
    void AssignValuesInArray(int count)
    {
        int newVal;
        for (int i = 0; i < count; i++)
        {
            bool isUsed;
            do
            {
                newVal = Random.Range(0, 6);
                isUsed = false;

                for (int j = 0; j < i; j++)
                {

                    if (arr[j] == newVal)
                    {
                        isUsed = true;
                        break;
                    }

                }
            } while (isUsed);
            arr[i] = newVal;

        }

    }

    void GenerateZombies()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        // The Enemy count is taken once, before both spawns, so three enemies can become five.
        // Four rounds give at most eight extra zombies.
        if (enemies.Length < 4 && noOfzombiegen<4)
        {
            noOfzombiegen++;
            // arr.Length - 1 is 4 and the upper bound is excluded, so the slot is 0 to 3. Each new
            // zombie lands on a point already used at start.
            Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[Random.Range(0, arr.Length-1)]].transform.position, Quaternion.identity);
            Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[Random.Range(0, arr.Length - 1)]].transform.position, Quaternion.identity);
        }
    }
}

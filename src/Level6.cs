/*
 * Sets up the level on Start. The player moves to newPosition and four random zombies are placed
 * on distinct genPos points. From 5 seconds on, every 2 seconds, one more enemy is added while
 * fewer than four exist, up to five times; each is either a flying zombie near the player or a
 * ground zombie on a start point.
 */
using UnityEngine;

public class Level6 : MonoBehaviour {
    public GameObject newPosition;
    public GameObject levelData;
    public GameObject[] zombie;
    public GameObject flyZombie;
    GameObject[] allPos;
    int[] arr;
    GameObject lvlHandler;
    GameObject myPlayer;
    /// <summary>
    /// Counts spawning rounds of either enemy kind.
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
        arr = new int[5];
        AssignValuesInArray(5);
        CreateAnimals(5);

        // generate zombies 
        InvokeRepeating("GenerateZombies", 5, 2);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void CreateAnimals(int count)
    {
        Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[0]].transform.position, allPos[arr[0]].transform.rotation);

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

        // The counter rises on every spawning round, so five rounds end spawning whatever kind
        // each one produced.
        if (enemies.Length < 4 && noOfzombiegen < 5)
        {
            noOfzombiegen++;
            // Random.Range(2, 6) yields 2 to 5, so 3 comes up one time in four and spawns the
            // flying zombie.
            if (Random.Range(2, 6) == 3)
            {
                // The height is 3 to 12, and x and z sit 2 and 1 units from the player's position
                // at this call.
                Vector3 spawnPosition = new Vector3(myPlayer.transform.position.x + 2, Random.Range(3, 13), myPlayer.transform.position.z + 1);
                Instantiate(flyZombie, spawnPosition, Quaternion.identity);
            }
            else
            {
                // The slot index is 0 to 3, since arr.Length - 1 gives an exclusive bound of 4.
                Instantiate(zombie[Random.Range(0, zombie.Length)], allPos[arr[Random.Range(0, arr.Length - 1)]].transform.position, Quaternion.identity);
         
            }

        }

    }
}

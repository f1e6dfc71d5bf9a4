/*
 * Starts the level by moving the inspector-assigned player to newPosition, spawning four random
 * zombies on four different genPos points and showing the car and other level objects. From 7
 * seconds on, every 4 seconds, it checks whether to add a flying zombie near the player found
 * through LevelHandler, up to three in total.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level2 : MonoBehaviour {

    public Transform newPosition;
    /// <summary>
    /// Assigned in the inspector, separate from myPlayer, which is found through LevelHandler.
    /// </summary>
    public Transform player;
    public GameObject levelData;
    public GameObject[] zombie;
    public GameObject flyZombie;
    GameObject[] allPos;
    int[] arr;
    public GameObject car;
    public GameObject slander;
    GameObject lvlHandler;
    GameObject myPlayer;
    /// <summary>
    /// Flying zombies spawned so far; only GenerateFlyingZombie raises it.
    /// </summary>
    int noOfFlyEnemyGenerated;
    // Use this for initialization
    void Start () {


        player.position = newPosition.position;
        player.rotation = newPosition.rotation; 
        lvlHandler = GameObject.Find("LevelHandler");
        myPlayer = lvlHandler.GetComponent<ButtonClicks>().player;
        levelData.SetActive(true);
        allPos = GameObject.FindGameObjectsWithTag("genPos");
        arr = new int[4];
        AssignValuesInArray(4);
        
        CreateAnimals(4);
        // The first call comes after 7 seconds, so resetting the counter on the next line still
        // happens before any spawn.
        InvokeRepeating("GenerateFlyingZombie", 7, 4);
        noOfFlyEnemyGenerated = 0;
        car.SetActive(true);
        slander.SetActive(true);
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
    /// <summary>
    /// Distinct indices in 0..5 by retry; needs six genPos and count of 6 or less.
    /// </summary>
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


    void GenerateFlyingZombie()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        // Three Enemy objects still pass. With two enemies and the counter at 2, one spawns and
        // the counter reaches 3; later calls keep running but spawn nothing.
        if (enemies.Length <= 3 && noOfFlyEnemyGenerated<3)
        {
            noOfFlyEnemyGenerated++;
            // Integer Random.Range excludes 13, so the height is 3 to 12. The x and z values sit 2
            // and 1 units from the player's position at the moment of this call.
            Vector3 spawnPosition = new Vector3(myPlayer.transform.position.x + 2, Random.Range(3, 13), myPlayer.transform.position.z + 1);
            Instantiate(flyZombie, spawnPosition, Quaternion.identity);
        }
    }
}

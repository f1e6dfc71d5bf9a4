/*
 * Sets up the level on Start. Six distinct genPos points get five fixed zombie prefabs and one
 * civilian, then the player is moved to newPosition and a random skybox is chosen. From 10 seconds
 * on, every 6 seconds, zombie[0] is spawned beside the player while fewer than three enemies
 * remain, four times at most.
 */
using UnityEngine;

public class Level4 : MonoBehaviour {
    public Material[] allSkyBox;
    public GameObject newPosition;
    public GameObject levelData;
    public GameObject[] zombie;
    public GameObject SpecialZombie;
    public GameObject civilian;
    GameObject[] allPos;
    int[] arr;
    GameObject lvlHandler;
    GameObject myPlayer;
    /// <summary>
    /// Counts spawns made by GenerateFlyingZombie; reset on Start.
    /// </summary>
    int noOfzombiegen;
	// Use this for initialization
	void Start () {
        noOfzombiegen = 0;
        lvlHandler = GameObject.Find("LevelHandler");
        myPlayer = lvlHandler.GetComponent<ButtonClicks>().player;
        levelData.SetActive(true);
        allPos = GameObject.FindGameObjectsWithTag("genPos");
        // Six slots are drawn from the seven indices 0 to 6, so at least seven genPos objects are
        // needed and one point stays unused.
        arr = new int[6];
        AssignValuesInArray(6);
        CreateAnimals(6);


        // activate flying enemy here

        InvokeRepeating("GenerateFlyingZombie", 10, 6);
        // Moved after the initial spawns; GenerateFlyingZombie reads the new position from 10 s on.
        myPlayer.transform.position = newPosition.transform.position;
        myPlayer.transform.rotation = newPosition.transform.rotation;

        RenderSettings.skybox = allSkyBox[Random.Range(0, allSkyBox.Length)];
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Fixed layout: the civilian at the second point and zombie[1]..zombie[5] elsewhere; zombie[0]
    /// is left for GenerateFlyingZombie. Needs six prefabs.
    /// </summary>
    void CreateAnimals(int count)
    {
        Instantiate(zombie[1], allPos[arr[0]].transform.position, allPos[arr[0]].transform.rotation);

        Instantiate(civilian, allPos[arr[1]].transform.position, allPos[arr[1]].transform.rotation);

        Instantiate(zombie[2], allPos[arr[2]].transform.position, allPos[arr[2]].transform.rotation);

        Instantiate(zombie[3], allPos[arr[3]].transform.position, allPos[arr[3]].transform.rotation);

        Instantiate(zombie[4], allPos[arr[4]].transform.position, allPos[arr[4]].transform.rotation);

        Instantiate(zombie[5], allPos[arr[5]].transform.position, allPos[arr[5]].transform.rotation);
    }
    void AssignValuesInArray(int count)
    {
        int newVal;
        for (int i = 0; i < count; i++)
        {
            bool isUsed;
            do
            {
                // Late slots retry more often. When i is 5, five values are taken and each draw
                // succeeds with a chance of 2 in 7.
                newVal = Random.Range(0, 7);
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

        // Needs strictly fewer than three Enemy objects, so three already present block a spawn.
        if (enemies.Length < 3 && noOfzombiegen<4)
        {
            noOfzombiegen++;
            // The height is an integer from 3 to 12, since the upper bound is excluded.
            Vector3 spawnPosition = new Vector3(myPlayer.transform.position.x + 2, Random.Range(3, 13), myPlayer.transform.position.z + 1);
            Instantiate(zombie[0], spawnPosition, Quaternion.identity);
        }
    }
}

/*
 * Sets up the level each time the component is enabled, since Start does nothing. It spawns four
 * random zombies on distinct genPos points and schedules flying zombies every 4 seconds from 7
 * seconds on. It also moves the player to newPosition, dims the ambient light and picks a random
 * skybox.
 */
using UnityEngine;

public class Level3 : MonoBehaviour {

    public Material[] allSkyBox;

    GameObject player;
    public GameObject newPosition;
    
    public GameObject[] allBuildingRoofPos;
    public GameObject levelData;
    public GameObject[] zombie;
    public GameObject flyZombie;
    GameObject[] allPos;
    int[] arr;
    GameObject lvlHandler;
    /// <summary>
    /// Never reset, so the limit of four counts across every enable and every repeating call.
    /// </summary>
    int noOfFlyEnemyGenerated;
    // Use this for initialization
    void Start () {
  
    }

    /// <summary>
    /// Runs on every enable, before Start, so each enable spawns a new batch and adds another
    /// repeating GenerateFlyingZombie.
    /// </summary>
    void OnEnable()
    {
        // Must run first because it assigns player, which the next two lines move.
        GenerateEnemyNow();
        player.transform.position = newPosition.transform.position;
        player.transform.rotation = newPosition.transform.rotation;

        // Color32 channels run from 0 to 255, so 23 is about 9% brightness.
        RenderSettings.ambientLight = new Color32(23, 22, 21, 255);

        // Needs at least one material in allSkyBox; any entry can be picked.
        RenderSettings.skybox = allSkyBox[Random.Range(0, allSkyBox.Length)];
	}

    void GenerateEnemyNow()
    {
        lvlHandler = GameObject.Find("LevelHandler");
        player = lvlHandler.GetComponent<ButtonClicks>().player;
        levelData.SetActive(true);
        allPos = GameObject.FindGameObjectsWithTag("genPos");
        arr = new int[4];
        AssignValuesInArray(4);
        CreateAnimals(4);


        // activate flying enemy here

        InvokeRepeating("GenerateFlyingZombie", 7, 4);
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
                // Draws from 0 to 6, so seven genPos objects are needed here.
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

        // Up to three Enemy objects still pass. A fourth flying zombie is the last one spawned.
        if (enemies.Length <= 3 && noOfFlyEnemyGenerated < 4)
        {
            noOfFlyEnemyGenerated++;
            // Uses the player's position at this call, which by then is the one set from
            // newPosition.
            Vector3 spawnPosition = new Vector3(player.transform.position.x + 2, Random.Range(3, 13), player.transform.position.z + 1);

            Instantiate(flyZombie, spawnPosition, Quaternion.identity);
        }
    }
}

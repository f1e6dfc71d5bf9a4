/*
 * Sets up the level once on Start. It shows the level objects and places four zombies, picked at
 * random from the zombie array, on four different genPos points. Fifteen seconds later it drops
 * one more enemy beside the player, who comes from the ButtonClicks component on the object named
 * LevelHandler.
 */
using UnityEngine;

public class Level1 : MonoBehaviour {
    public GameObject levelData;
    public GameObject[] zombie;
    public GameObject SpecialZombie;
    public GameObject civilian;
    GameObject[] allPos;
    int[] arr;
    GameObject lvlHandler;
    GameObject myPlayer;
	// Use this for initialization
	void Start () {



        lvlHandler = GameObject.Find("LevelHandler");
        myPlayer = lvlHandler.GetComponent<ButtonClicks>().player;
        levelData.SetActive(true);
        SpecialZombie.SetActive(true);
        civilian.SetActive(true);
        // The chosen indices reach 5, so at least six objects must carry the genPos tag.
        allPos = GameObject.FindGameObjectsWithTag("genPos");
        arr = new int[4];
        AssignValuesInArray(4);
        // Must follow AssignValuesInArray, which fills the four indices read here.
        CreateAnimals(4);


        // activate flying enemy here

        Invoke("GenerateFlyingZombie", 15f);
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
    /// Picks count distinct indices in 0..5 by retrying duplicates; count above 6 would
    /// loop forever.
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

                // Compares only with the slots already filled. With arr = {4, 1} and i = 2,
                // drawing 1 repeats the draw and drawing 3 is kept.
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
        Vector3 spawnPosition = new Vector3(myPlayer.transform.position.x+2, Random.Range(3, 13), myPlayer.transform.position.z + 1);
        // Always uses the sixth prefab, so zombie needs at least six entries. The integer
        // Random.Range above gives a height from 3 to 12.
        Instantiate(zombie[5], spawnPosition, Quaternion.identity);
    }
}

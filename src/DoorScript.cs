/*
 * Tracks a door's health and, the first time damage takes it to zero or below, turns on gravity
 * for a child Rigidbody and enables doorOpeningScript on every object tagged Door.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour
{
    public float doorHealth = 100;
    public bool isDoorDestroyed ;

    void Start()
    {
        isDoorDestroyed = false;
    }

	
	void Update ()
    {
	
	}

    public void DoorDamage(float decVal)
    {
        doorHealth = doorHealth - decVal;
        if(doorHealth<=0 && !isDoorDestroyed)
        {
            isDoorDestroyed = true;
            GetComponentInChildren<Rigidbody>().useGravity = true;
			openTheDoorNow();
        }
    }

	void openTheDoorNow()
    {
		foreach(GameObject door in GameObject.FindGameObjectsWithTag("Door"))
        {
			door.GetComponent<doorOpeningScript>().enabled = true;
        }
    }
}

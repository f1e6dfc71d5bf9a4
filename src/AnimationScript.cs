using UnityEngine;

public class AnimationScript : MonoBehaviour {

	public Vector3 temp;
	private bool isChange = false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
    {
		// Moves by temp units per second, independent of frame rate.
		transform.position += temp * Time.deltaTime;
	}
}

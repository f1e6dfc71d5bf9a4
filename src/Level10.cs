using UnityEngine;

/// <summary>
/// Spawns nothing; ScriptEnabler still shows this level's mission text.
/// </summary>
public class Level10 : MonoBehaviour {
 
    // Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

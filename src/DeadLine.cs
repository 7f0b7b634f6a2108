using UnityEngine;

/// <summary>
/// Empty component; it may only be used to mark an object in the scene.
/// </summary>
public class DeadLine : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

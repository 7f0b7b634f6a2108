/*
 * Attaches empty Start and Update handlers and holds no state.
 */
using UnityEngine;

public class RareFont : MonoBehaviour {

	void Start () {
	}
	
	void Update ()  {
	}
}

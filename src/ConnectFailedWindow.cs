/*
 * Clicking this window quits the application.
 */
using UnityEngine;

public class ConnectFailedWindow : MonoBehaviour {

	private void OnClick() {
		Application.Quit ();
	}
}

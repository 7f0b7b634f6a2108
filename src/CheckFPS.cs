/*
 * Shows a smoothed frame rate, multiplied by the game speed, and refreshes it about once per
 * second.
 */
using UnityEngine;

public class CheckFPS : MonoBehaviour {

	float deltaTime;
	float elapsedTime = 0f;
	private UILabel _fpsLabel;
	private UILabel _timeLabel;
	
	private void Awake() {
		_fpsLabel = transform.Find ("Label - FPS").GetComponent<UILabel> ();
		_timeLabel = transform.Find ("Label - CurrentTime").GetComponent<UILabel> ();
	}
	
	private void Update() {
		elapsedTime += Time.deltaTime;
		
		// Each frame moves the average 10% toward the new delta. Steady 0.02 s frames give 50,
		// which is shown as 100 when GameSpeed is 2.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float fps = 1.0f / deltaTime;
		if(elapsedTime > 1f) {
			elapsedTime = 0;
			_fpsLabel.text = "FPS : " + Mathf.Round(fps*Singleton<PlayManager>.Instance.GameSpeed);
		}

	}
	
	private void FixedUpdate() {
	}
	
}

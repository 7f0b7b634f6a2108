using UnityEngine;

public class TutorialCollider : MonoBehaviour
{
    /// <summary>
    /// Catches taps so they do not reach objects behind it.
    /// </summary>
    private void OnClick()
    {
		//아무 동작도 하지 않음.
    }

	private void Start()
	{
	}

	private void Update()
	{
	}
}

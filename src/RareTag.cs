/*
 * Shows a tower's rarity as a bracketed label: SetText picks the text and gradient from the tower
 * kind, and Update calls TransPos with a fixed offset every frame.
 */
using UnityEngine;

public class RareTag : BaseUI {

	private UILabel _uilabel;
	
	protected override void Awake()
	{
		base.Awake();
		
		_uilabel = transform.Find("Label").GetComponent<UILabel>();
	}
	
	public void SetText(string rare)
	{
		// Unknown kinds leave the label as it was, and NormalTower changes only the text, so
		// gradients from an earlier call stay.
		switch(rare)
		{
		case "NormalTower":
			_uilabel.text = "[노말]";
			break;
		case "MagicTower":
			_uilabel.text = "[매직]";
			_uilabel.gradientTop = new Color(1f, 1f, 1f, 1f);
			_uilabel.gradientBottom = new Color(0.14901961f, 0.68235296f, 1f, 1f);
			break;
		case "RareTower":
			_uilabel.text = "[레어]";
			_uilabel.gradientTop = new Color(1f, 1f, 1f, 1f);
			_uilabel.gradientBottom = new Color(0.9882353f, 1f, 0.0f, 1f);
			break;
		case "UniqueTower":
			_uilabel.text = "[유니크]";
			_uilabel.gradientTop = new Color(1f, 1f, 1f, 1f);
			_uilabel.gradientBottom = new Color(1f, 0.0f, 0.8039216f, 1f);
			break;
		}
	}
	
	void Start () {
	}
	
	void Update () {
		TransPos(new Vector3(1.1f, 0.0f, -1.4f));
	}
}

/*
 * Floating damage number that follows a monster on the GUI layer. SetDamageText picks a color tag
 * by element, appends the rounded damage, registers the label through the monster's InsertFont and
 * sets a small random sideways offset. Update then tracks the target through both cameras each
 * frame and fades the label. UpStackPos and SetPlusAtk adjust a label that is already shown.
 */
using UnityEngine;

public class DamageFont : BaseEffect {
	private GameObject _target;
	public GameObject Target { get { return _target; } set { _target = value; } }
	
	private Camera _worldCamera;
	private Camera _guiCamera;
	private UILabel _uilabel;
	private Vector3 _stackPos;

	public void UpStackPos() {
		_stackPos += Vector3.up * 0.06f;
	}

	private void OnEnable() {
		OnEnableChild();
		if(_uilabel == null) {
			_uilabel = GetComponent<UILabel> ();
		}
		_uilabel.alpha = 1.0f;
	}
	
	private void OnDisable() {
		OnDisableChild ();
		_stackPos = Vector3.zero;
	}
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}
	
	// Update is called once per frame
	protected override void Update () {
		if (Target == null) {
			gameObject.SetActive(false);
		}
		TransPos ();
		LabelAlpha ();
	}

	public void SetPlusAtk(double damage) {
		_uilabel.text += "[B2B2B2] + "+ damage.ToString("F0");
	}
	
	public void SetDamageText(GameObject target, double damage, string element) {
		if (target != null && target.activeSelf) {
			// Relies on OnEnable having cached _uilabel. An element not listed keeps the old text,
			// and the damage is appended after it. Example: "Fire" with 123.4 gives "[FF005A]123".
			switch(element) {
			case "Fire":			// 불
				_uilabel.text = "[FF005A]";
				break;
				
			case "Water":			// 물
				_uilabel.text = "[3FA5FD]";
				break;
				
			case "Leaf":			// 풀
				_uilabel.text = "[2BA62F]";
				break;
				
			case "Light":			// 빛
				_uilabel.text = "[FCFF00]";
				break;
				
			case "Dark":			// 어둠
				_uilabel.text = "[A613DB]";
				break;

			case "Non":
				_uilabel.text = "[FFFFFF]";
				break;

			}
		
			_target = target;
			transform.localScale = new Vector3(1f,1f,1f);
			TransPos ();
			if(_uilabel == null) {
				_uilabel = GetComponent<UILabel> ();
			}
			_uilabel.text += damage.ToString("F0");
			_target.GetComponent<BaseMonster>().InsertFont(this.gameObject);

			// Random.Range with ints excludes the upper bound, so the x offset is one of -0.06,
			// -0.03, 0, 0.03 or 0.06.
			_stackPos = new Vector3(Random.Range(-2,3)*0.03f, 0, 0);

		}
	}
	
	private void TransPos() {
		if (_target != null) {
			// Get WorldToScreenPoint
			if(_worldCamera == null) {
				_worldCamera = Camera.main;
			}
			
			if(_guiCamera == null) {
				_guiCamera = GameObject.Find("UI Root").transform.Find("UI Camera").GetComponent<Camera>();
			}
			
			Vector3 screenPos = _worldCamera.WorldToScreenPoint(_target.transform.position + Vector3.up * 5f * Time.deltaTime);
			screenPos = _guiCamera.ScreenToWorldPoint(screenPos);
			screenPos.z = 0;
			
			transform.position = screenPos + _stackPos;
			// The offset rises 0.35 units per second, so the label drifts upward from the target.
			_stackPos += Vector3.up * 0.35f * Time.deltaTime;
		}
	}
	
	private void LabelAlpha() {
		float lifeRatio = _currentTime / _lifeTime;
		
		// Fades out across the last half of its life, unlike CCFont's quarter.
		if (lifeRatio < 0.5f) {
			_uilabel.alpha = _currentTime / _lifeTime;
		}
	}
}

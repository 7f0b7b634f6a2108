using UnityEngine;

/// <summary>
/// Floating status-effect label that follows a target enemy on the GUI layer and fades out over the
/// last quarter of its lifetime.
/// </summary>
public class CCFont : BaseEffect {
	private GameObject _target;
	public GameObject Target { get { return _target; } set { _target = value; } }
	
	private Camera _worldCamera;
	private Camera _guiCamera;
	private UILabel _uilabel;
	private Vector3 _stackPos;
	
	/// <summary>
	/// Lets a caller nudge this label up by a fixed step, so a newer label can sit over it instead
	/// of overlapping.
	/// </summary>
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
		// Reset so a pooled label reused later starts with no upward drift left over.
		_stackPos = Vector3.zero;
	}

	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}
	
	// Update is called once per frame
	protected override void Update () {
		// A lost target hides the label, but TransPos and LabelAlpha still run this frame and
		// TransPos skips itself on a null target.
		if (Target == null) {
			gameObject.SetActive(false);
		}
		TransPos ();
		LabelAlpha ();
	}
	
	public void SetText(GameObject target, string type) {
		if (target != null && target.activeSelf) {
			switch(type) {
			case "Slow":
				_uilabel.text = "느려짐!!";
				break;

			case "Stun":
				_uilabel.text = "기절!!";
				break;

			case "Airborn":
				_uilabel.text = "공중에뜸!!";
				break;

			case "Poison":
				_uilabel.text = "중독!!";
				break;

			case "Knockback":
				_uilabel.text = "밀쳐냄!!";
				break;

			case "Bleeding":	// 출혈
				_uilabel.text = "출혈!!";
				break;
			}

			// Every status text shares one colour, set after the text so any case or unknown type
			// gets it.
			_uilabel.color = new Color (206f / 255f, 146f / 255f, 108f / 255f, 1.0f);

			_target = target;
			transform.localScale = new Vector3(1f,1f,1f);
			TransPos ();
			if(_uilabel == null) {
				_uilabel = GetComponent<UILabel> ();
			}

			// Random.Range on ints excludes the upper bound, so this gives -2..2 steps, an x
			// offset of -0.06 to 0.06.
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

			// The world point is projected with the main camera, then mapped back into the NGUI
			// camera's world space with z flattened.
			Vector3 _screenPos = _worldCamera.WorldToScreenPoint(_target.transform.position + Vector3.up * 5f * Time.deltaTime);
			_screenPos = _guiCamera.ScreenToWorldPoint(_screenPos);
			_screenPos.z = 0;
			
			transform.position = _screenPos + _stackPos;
			// Drift rises 0.35 units per second, so after 1 second the label sits 0.35 above its
			// start.
			_stackPos += Vector3.up * 0.35f * Time.deltaTime;
		}
	}
	
	private void LabelAlpha() {
		float _time = _currentTime / _lifeTime;
		
		// _currentTime counts down, so alpha keeps OnEnable's 1 until the last quarter of life, then
		// falls from 0.25 to 0.
		if (_time < 0.25f) {
			_uilabel.alpha = _currentTime / _lifeTime;
		}
	}
}

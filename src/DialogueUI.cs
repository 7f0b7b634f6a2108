/*
 * Tutorial dialogue box that types text out one character at a time. StartSpeach sets the text,
 * the arrow and the click prompt, then starts the Speach coroutine. A click either finishes the
 * typing at once or, once it is finished, resets the box and, for dialogue lines, tells
 * TutorialManager. _diaState is shared by the coroutine and OnClick and moves from Idle to Speach
 * to End and back to Idle.
 */
using UnityEngine;
using System.Collections;

public class DialogueUI : BaseUI {
	private enum State {
		Idle = 0,
		Speach = 1,
		End = 2,
	}
	
	private UILabel _explanLabel;
	private UISprite _unitSprite;
	private UILabel _unitName;
	
	private UISprite _upSprite;
	private UISprite _rightSprite;
	private UISprite _leftSprite;
	private UISprite _downSprite;
	private UILabel _click;
	
	private string _currentText;
	private int _currentIdx;
	
	private bool _dialogue;
	
	[SerializeField] private State _diaState;

	private void OnClick() {
		switch(_diaState) {
		case State.Speach:
			StopCoroutine("Speach");
			_explanLabel.text = _currentText.ToString();
			_diaState = State.End;
			break;

		case State.End:
			_diaState = State.Idle;
			_currentIdx = 0;
			_currentText = string.Empty;
			if(_dialogue)
				Singleton<TutorialManager>.Instance.Click(string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// The box starts hidden, so it must be activated before StartSpeach, because Unity cannot
	/// start a coroutine on an inactive object.
	/// </summary>
	protected override void Awake () {
		base.Awake ();
		_diaState = State.Idle;
		_explanLabel = transform.Find ("Label - Explan").GetComponent<UILabel> ();
		_unitSprite = transform.Find ("LeftUI").Find ("Sprite - Char").GetComponent<UISprite> ();
		_unitName = transform.Find ("LeftUI").Find ("Label").GetComponent<UILabel> ();
		
		_upSprite = transform.Find ("Sprite - UpArr").GetComponent<UISprite> ();
		_rightSprite = transform.Find ("Sprite - RightArr").GetComponent<UISprite> ();
		_leftSprite = transform.Find ("Sprite - LeftArr").GetComponent<UISprite> ();
		_downSprite = transform.Find ("Sprite - DownArr").GetComponent<UISprite> ();
		_click = transform.Find ("Label - Click").GetComponent<UILabel> ();
		
		_upSprite.enabled = false;
		_rightSprite.enabled = false;
		_leftSprite.enabled = false;
		_downSprite.enabled = false;
		
		gameObject.SetActive (false);
	}
	
	public void StartSpeach(string str, string type, bool dialogue) {
		// Stopping a running typeout first keeps two coroutines from appending to the same label.
		if (_diaState == State.Speach) {
			StopCoroutine ("Speach");
		}
		
		_currentText = str;
		StartCoroutine ("Speach");
		
		_upSprite.enabled = false;
		_rightSprite.enabled = false;
		_leftSprite.enabled = false;
		_downSprite.enabled = false;

		_dialogue = dialogue;

		if(_dialogue)
			_click.enabled = true;
		else
			_click.enabled = false; 

		switch (type) {
		case "Up":
			_upSprite.enabled = true;
			break;
		case "Right":
			_rightSprite.enabled = true;
			break;
		case "Left":
			_leftSprite.enabled = true;
			break;
		case "Down":
			_downSprite.enabled = true;
			break;
		}
	}
	
	private IEnumerator Speach() {
		float tick = 0;
		_currentIdx = 0;
		_diaState = State.Speach;
		_explanLabel.text = string.Empty;
		
		while (true) {
			tick += Time.deltaTime;
			// Types one character per 0.1 seconds and at most one per frame, so a five-letter line
			// takes about half a second. An empty string ends on the first frame with state End.
			if (tick > 0.1f) {
				tick = 0;
				if (_currentIdx < _currentText.Length) {
					_explanLabel.text += _currentText[_currentIdx].ToString ();
					_currentIdx ++;
				}
			}
			
			if (_currentIdx == _currentText.Length) {
				_diaState = State.End;
				break;
			}

			yield return null;
		}
	}
}

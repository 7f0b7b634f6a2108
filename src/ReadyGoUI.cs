/*
 * Plays a two-stage intro before a stage starts. ReadyGoStart stores the stage, starts the ReadyGo
 * coroutine, fills in the stage info, hides the monster manager's right UI and stops background
 * track 0. The coroutine restarts the Ready tweens, waits until the Ready main fade's delay plus
 * duration has passed, then starts the Go tweens. When the Go fade ends, FinishTween hides both
 * parts, spawns the stored stage's monsters and plays background track 1. CheckAnim is true from
 * the start of Ready until FinishTween.
 */
using UnityEngine;
using System.Collections;

public class ReadyGoUI : BaseUI {

	private GameObject _ready;
	private GameObject _readyMain;
	private GameObject _readyDeco1;
	private GameObject _readyDeco2;
	private GameObject _go;
	private GameObject _goMain;
	
	private NormalModeItem _selectedStage;
	
	private bool _checkAnim;
	
	public bool CheckAnim
	{
		get{return _checkAnim;}
		set
		{
			_checkAnim = value;
		}
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		_ready = transform.Find("Ready").gameObject;
		_readyMain = _ready.transform.Find("Sprite - Main").gameObject;
		_readyDeco1 = _ready.transform.Find("Sprite - Deco1").gameObject;
		_readyDeco2 = _ready.transform.Find("Sprite - Deco2").gameObject;
		_go = transform.Find("Go").gameObject;
		_goMain = _go.transform.Find("Sprite - Main").gameObject;
		// This pairs with the callWhenFinished set in ReadyGo: the finished Go fade sends the
		// FinishTween message to this object, which is why FinishTween can stay private.
		_goMain.GetComponent<TweenAlpha>().eventReceiver = gameObject;
		
		_ready.SetActive(false);
		_go.SetActive(false);
		
		Singleton<UIManager>.Instance.AddUI(gameObject,"ReadyGo");
	}
	
	public void ReadyGoStart(NormalModeItem stage)
	{
		_selectedStage = stage;
		
		StartCoroutine("ReadyGo");
		_selectedStage.SetStageInfo();
		
		Singleton<MonsterManager>.Instance.RightUI.SetActive(false);
		Singleton<SoundManager>.Instance.StopBG(0);
	}
	
	private void FinishTween()
	{
		_checkAnim = false;
		_ready.SetActive(false);
		_go.SetActive(false);
		_selectedStage.SpawnMonster();
	
		Singleton<SoundManager>.Instance.PlayBG(1);
	}
	
	IEnumerator ReadyGo()
	{
		_ready.SetActive(true);
		_checkAnim = true;
		_readyMain.GetComponent<TweenScale>().enabled = true;
		// ResetToBeginning before PlayForward restarts tweens that already ran for an earlier
		// stage.
		_readyMain.GetComponent<TweenScale>().ResetToBeginning();
		_readyMain.GetComponent<TweenScale>().PlayForward();
		_readyMain.GetComponent<TweenAlpha>().enabled = true;
		_readyMain.GetComponent<TweenAlpha>().ResetToBeginning();
		_readyMain.GetComponent<TweenAlpha>().PlayForward();
	
		_readyDeco1.GetComponent<TweenRotation>().enabled = true;
		_readyDeco1.GetComponent<TweenRotation>().ResetToBeginning();
		_readyDeco1.GetComponent<TweenRotation>().PlayForward();
		_readyDeco1.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
		_readyDeco1.GetComponent<TweenAlpha>().enabled = true;
		_readyDeco1.GetComponent<TweenAlpha>().ResetToBeginning();
		_readyDeco1.GetComponent<TweenAlpha>().PlayForward();
		
		_readyDeco2.GetComponent<TweenRotation>().enabled = true;
		_readyDeco2.GetComponent<TweenRotation>().ResetToBeginning();
		_readyDeco2.GetComponent<TweenRotation>().PlayForward();
		_readyDeco2.transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
		_readyDeco2.GetComponent<TweenAlpha>().enabled = true;
		_readyDeco2.GetComponent<TweenAlpha>().ResetToBeginning();
		_readyDeco2.GetComponent<TweenAlpha>().PlayForward();
		
		float tickTime = 0.0f;
		
		while(true)
		{
			tickTime += Time.deltaTime;
			// Example: a fade with delay 0.2 and duration 1.0 brings in Go on the first frame past
			// 1.2 s of accumulated frame time.
			if(tickTime > _readyMain.GetComponent<TweenAlpha>().duration + _readyMain.GetComponent<TweenAlpha>().delay)
			{
				_go.SetActive(true);
				_goMain.GetComponent<TweenScale>().enabled = true;
				_goMain.GetComponent<TweenScale>().ResetToBeginning();
				_goMain.GetComponent<TweenScale>().PlayForward();
				_goMain.GetComponent<TweenAlpha>().enabled = true;
				_goMain.GetComponent<TweenAlpha>().ResetToBeginning();
				_goMain.GetComponent<TweenAlpha>().PlayForward();
				// This is set in the same frame the Go fade starts, before the fade can finish.
				_goMain.GetComponent<TweenAlpha>().callWhenFinished = "FinishTween";
			
				break;
			}
			yield return null;
		}
		
		yield break;
	}
}

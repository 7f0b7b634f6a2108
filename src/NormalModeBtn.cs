/*
 * Handles clicks for the normal-mode stage buttons, with each instance's serialized _state
 * choosing its action. The Open button registers with UIManager as "NormalModeBtn", and UpdateBtn
 * swaps its dungeon and stop sprites and its label. A click on Open shows the stage window when
 * the stage is idle, or the wave-stop window during a wave. Right and Left step NormalModeWindow's
 * difficulty or repeat count depending on diffy, and Exit closes that window. Spawn starts the
 * ReadyGo countdown with the selected item. Every click is ignored while ReadyGo's animation runs.
 */
using UnityEngine;

/***************************노말 모드 버튼입니다*************************/
public class NormalModeBtn : BaseUI
{
	// 버튼 타입에 대한 Enum
	private enum BtnState
	{
		Open,
		Exit,
		Right,
		Left,
		Spawn
	}

	[SerializeField]
	private bool diffy;
	// 버튼의 상태표시
	[SerializeField]
	private BtnState _state;

	private GameObject _dungeon;
	private GameObject _stop;
	private UILabel _uilabel;
	private UILabel _label;

	// 비활성화때 보이는 지역
	private Vector3 _oriPos = new Vector3(571.0f, -131.0f, 0.0f);

	public void UpdateBtn(bool isDungeon)
	{
		if(isDungeon)
		{
			// Only the Open instance caches these children in Awake, so UpdateBtn needs that
			// instance.
			_dungeon.SetActive(true);
			_stop.SetActive(false);
			_uilabel.text = "노말 던전";
		}
		else
		{
			_dungeon.SetActive(false);
			_stop.SetActive(true);
			_uilabel.text = "웨이브 중지";
		}
	}

	private void OnClick()
	{
		if(Singleton<UIManager>.Instance.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim)
		{
			return;
		}
		switch(this._state)
		{
			case BtnState.Open:
				// In any other stage state no window opens, but the sound still plays.
				if(Singleton<MonsterManager>.Instance.GetStageState() == "IDLE")
				{
					Singleton<UIManager>.Instance.ActivePopUp("NormalModeWindow");
				}
				else if(Singleton<MonsterManager>.Instance.GetStageState() == "WAVE")
				{
					Singleton<UIManager>.Instance.ActivePopUp("WaveStopWindow");
				}
				Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
				break;
			case BtnState.Exit:
				Singleton<UIManager>.Instance.DeActivePopUp("NormalModeWindow");
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
				break;
			case BtnState.Right:
				// diffy picks which setting the arrow changes: true steps the difficulty, false
				// steps the repeat count.
				if(diffy)
					Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().UpdateDifficulty(true);
				else
					Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().UpdateRepeatCnt(true);
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
				break;
			case BtnState.Left:
				if(diffy)
					Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().UpdateDifficulty(false);
				else
					Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().UpdateRepeatCnt(false);
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
				break;
			case BtnState.Spawn:
				// 중복된 에픽 스톤이 있는지 체크하는 구문
				for(int i = 0; i < 4; i++)
				{
					if(Singleton<TowerManager>.Instance.CompareSetRaidUnit())
					{
						Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("에픽 스톤 유닛이 중복되어 출발 할 수 없음.");
						return;
					}
				}

				// If the cost check fails, the window stays open and no countdown starts, but the
				// click sound still plays.
				if(Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().CheckCost())
				{
					// The selected item goes to ReadyGoStart before the window is closed, while
					// the window can still be read.
					Singleton<UIManager>.Instance.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().ReadyGoStart(Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().SelectItem);
					Singleton<UIManager>.Instance.DeActivePopUp("NormalModeWindow");
				}
				Singleton<SoundManager>.Instance.PlaySound("ClickSound");
				break;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Other button kinds skip the lookup and registration, which leaves their sprite and label
		// fields null.
		if(this._state == BtnState.Open)
		{
			this._stop = base.transform.Find("Sprite - Stop").gameObject;
			this._dungeon = base.transform.Find("Sprite - Dungeon").gameObject;
			this._uilabel = base.transform.Find("Label").GetComponent<UILabel>();
			Singleton<UIManager>.Instance.AddUI(base.gameObject, "NormalModeBtn");
		}	
	}
}

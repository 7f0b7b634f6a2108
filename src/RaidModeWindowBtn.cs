/*
 * One button script whose job is set per instance through the serialized _state: opening or
 * closing the raid popup, stepping NormalModeWindow's difficulty or repeat count, or launching the
 * selected raid. Every click is ignored while ReadyGoUI reports its animation as running. A launch
 * first checks for duplicate raid units and then the 20-per-day limit. On success it hands
 * RaidModeWindow's SelectItem to ReadyGoUI and increments PlayerData's daily count, which
 * RaidModeWindow displays.
 */
using UnityEngine;

public class RaidModeWindowBtn : BaseUI {
    private enum BtnState { Open, Exit, Right, Left, Spawn }

    /// <summary>
    /// Decides which NormalModeWindow setting the Right and Left buttons change: difficulty when
    /// set, repeat count otherwise.
    /// </summary>
    [SerializeField]
    private bool diffy;

    [SerializeField]
    private BtnState _state;
    private GameObject _dungeon, _stop;
    private UILabel _uilabel;

    private Vector3 _oriPos = new Vector3(571, -131, 0);

    private void OnClick() {
        if(Singleton<UIManager>.Instance.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().CheckAnim)
            return;
        switch(_state) {
            case BtnState.Open:
                // Opens the raid window only when the stage is "IDLE" and the wave-stop window
                // during "WAVE"; the sound plays in either case, and for any other state as well.
                if(Singleton<MonsterManager>.Instance.GetStageState() == "IDLE") {
                    Singleton<UIManager>.Instance.ActivePopUp("RaidModeWindow");
                }
                else if(Singleton<MonsterManager>.Instance.GetStageState() == "WAVE") {
                    Singleton<UIManager>.Instance.ActivePopUp("WaveStopWindow");
                }
                Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
                break;
            case BtnState.Exit:
                Singleton<UIManager>.Instance.DeActivePopUp("RaidModeWindow");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;
            case BtnState.Right:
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
                for(int i = 0; i < 4; i++) {
                    // The same check runs up to four times, and any true result shows the
                    // duplicate-unit message and aborts before the entry limit is checked.
                    if(Singleton<TowerManager>.Instance.CompareSetRaidUnit()) {
                        Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("에픽 스톤 유닛이 중복되어 출발 할 수 없음.");
                        return;
                    }
                }
                // With a count of 19 the raid starts and the count becomes 20, and at 20 the limit
                // message and error sound play instead.
                if(Singleton<PlayerData>.Instance.MyDayRaidCnt < 20) {
                    Singleton<UIManager>.Instance.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().ReadyGoStart(Singleton<UIManager>.Instance.ExportUI("RaidModeWindow").GetComponent<RaidModeWindow>().SelectItem);
                    Singleton<UIManager>.Instance.DeActivePopUp("RaidModeWindow");
                    Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                    Singleton<PlayerData>.Instance.MyDayRaidCnt++;
                }
                else {
                    Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("던전 입장 한도 초과");
                    Singleton<SoundManager>.Instance.PlaySound("ErrorWindow");
                }
                break;
        }
    }

    protected override void Awake() {
        base.Awake();
        // Only the Open button caches its child sprites and label and registers itself with
        // UIManager as "NormalModeBtn".
        if(_state == BtnState.Open) {
            _stop = transform.Find("Sprite - Stop").gameObject;
            _dungeon = transform.Find("Sprite - Dungeon").gameObject;
            _uilabel = transform.Find("Label").GetComponent<UILabel>();
            Singleton<UIManager>.Instance.AddUI(gameObject, "NormalModeBtn");
        }
    }
}

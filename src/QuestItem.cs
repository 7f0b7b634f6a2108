/*
 * One quest row in the quest window, holding a description, a progress count against a target,
 * reward items and a quest kind. CheckQuestAchieve pulls progress from QuestManager's stage and
 * daily counters, and UpdateQuestItem turns it into a fill bar, a count label and the Clear flag.
 * RewardItem pays the rewards and records the claim in QuestManager. Awake has to run before
 * either Init method, because they write to labels it looks up.
 */
using UnityEngine;
using System.Collections.Generic;


public class QuestItem : BaseUI {

    private UILabel _typeLabel;
    private UILabel _explanText;
    private UILabel _complateCntLabel;
    private UISprite _complateSprite;
    /// <summary>
    /// SerialNumber 0 and 1 are paid as gold and gems. Higher numbers go to the material inventory.
    /// </summary>
    private List<MaterialItem> _rewardItemList = new List<MaterialItem>();
    public List<MaterialItem> RewardItemList
    {
        get { return _rewardItemList; }
    }

    private int _currentCnt;
    public int CurrentCnt
    {
        get
        {
            return _currentCnt; 
        }
        set
        {
            _currentCnt = value;
            // Setting through the property refreshes the bar and Clear at once. Direct writes to
            // the field do not.
            UpdateQuestItem();
        }
    }

    private int _maxCnt;

    private bool _clear;
    public bool Clear
    {
        get { return _clear; }
    }

    private QuestType _type;

    private int _stageNumber;

    private string _keyValue;
    public string KeyValue
    {
        get { return _keyValue; }
        set { _keyValue = value; }
    }

    private void OnClick()
    {
        Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().SelectQuestItem(GetComponent<QuestItem>());
        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

    public void CheckQuestAchieve()
    {
        // Does nothing until QuestManager has built its lists, so the display keeps its old
        // values.
        if(Singleton<QuestManager>.Instance.StageClearList == null)
            return;

        switch(_type)
        {
            case QuestType.StageClear :
                // Main quests read the clear count for their own stage. Daily kinds read the
                // shared counter for their activity, e.g. KillCnt reads
                // DayQuestList[(int)MonsterKill], which is index 1.
                _currentCnt = Singleton<QuestManager>.Instance.StageClearList[_stageNumber];
                break;

            case QuestType.StageCnt :
                _currentCnt = Singleton<QuestManager>.Instance.DayQuestList[(int)QuestManager.DayQuest.StageClear];
                break;

            case QuestType.KillCnt:
                _currentCnt = Singleton<QuestManager>.Instance.DayQuestList[(int)QuestManager.DayQuest.MonsterKill];
                break;

            case QuestType.AdCnt:
                _currentCnt = Singleton<QuestManager>.Instance.DayQuestList[(int)QuestManager.DayQuest.AdView];
                break;

            case QuestType.RaidCnt :
                _currentCnt = Singleton<QuestManager>.Instance.DayQuestList[(int)QuestManager.DayQuest.RaidBossKill];
                break;
        }
           
        UpdateQuestItem();
    }

    public void RewardItem()
    {
        for(int i = 0; i < _rewardItemList.Count; i++)
        {
            // Serial numbers above 1 are materials. 0 adds gold (cast to ulong) and 1 adds gems,
            // and each refreshes its on-screen counter. Negative numbers grant nothing.
            if(_rewardItemList[i].SerialNumber > 1)
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().AddItem(_rewardItemList[i], _rewardItemList[i].ItemCnt, true);

            else
            {
                switch(_rewardItemList[i].SerialNumber)
                {
                    case 0:
                        Singleton<PlayerData>.Instance.MyGold += (ulong)_rewardItemList[i].ItemCnt;
                        Singleton<UIManager>.Instance.ExportUI("MyGold").GetComponent<CurrentGoldUI>().UpdateGold();
                        break;

                    case 1:
                        Singleton<PlayerData>.Instance.MyGem += _rewardItemList[i].ItemCnt;
                        Singleton<UIManager>.Instance.ExportUI("GemUI").GetComponent<CurrentGemUI>().UpdateGem();
                        break;
                }
            }

        }

        // Marks the quest as claimed, which SaveQuestInfo stores and LoadQuestInfo later uses to
        // destroy this row.
        switch(_type)
        {
            case QuestType.StageClear :
                Singleton<QuestManager>.Instance.StageClearCheck[_stageNumber] = true;
                break;
                
            case QuestType.StageCnt:
                Singleton<QuestManager>.Instance.DayQuestClearCheck[(int)QuestManager.DayQuest.StageClear] = true;
                break;

            case QuestType.KillCnt:
                Singleton<QuestManager>.Instance.DayQuestClearCheck[(int)QuestManager.DayQuest.MonsterKill] = true;
                break;

            case QuestType.AdCnt:
                Singleton<QuestManager>.Instance.DayQuestClearCheck[(int)QuestManager.DayQuest.AdView] = true;
                break;

            case QuestType.RaidCnt:
                Singleton<QuestManager>.Instance.DayQuestClearCheck[(int)QuestManager.DayQuest.RaidBossKill] = true;
                break;
        }

    }

    public void AddItem(MaterialItem item)
    {
        _rewardItemList.Add(item);
    }

    public void InitItemStage(string explan, int maxcnt, string key, int stagenumber)
    {
        // For main quests the kind is fixed to StageClear, and stagenumber selects the
        // StageClearList slot, so it must be from 0 to 19.
        _type = QuestType.StageClear;

        _explanText.text = explan;
        _maxCnt = maxcnt;
        CurrentCnt = 0;

        _keyValue = key;

        _stageNumber = stagenumber;
    }

    public void InitItem(string explan, int maxcnt, string key)
    {
        _explanText.text = explan;
        _maxCnt = maxcnt;
        CurrentCnt = 0;

        _keyValue = key;

        // key must match a QuestType name such as "KillCnt", or Enum.Parse throws.
        _type = (QuestType)System.Enum.Parse(typeof(QuestType), key);

        _typeLabel.text = "Day Quest";
    }


    protected override void Awake()
    {
        base.Awake();

        _explanText = transform.Find("Main").Find("Label - Explan").GetComponent<UILabel>();
        _complateCntLabel = transform.Find("Main").Find("ComplateBar").Find("Label - Cnt").GetComponent<UILabel>();
        _complateSprite = transform.Find("Main").Find("ComplateBar").Find("Sprite - Bar").GetComponent<UISprite>();

        _typeLabel = transform.Find("Main").Find("Label").GetComponent<UILabel>();
    }

    public void UpdateQuestItem()
    {
        float max = _maxCnt;
        float current = _currentCnt;

        // Example: current 3 and max 10 give a fill of 0.3 and the label "3 / 10". At 10 or more
        // the label reads Complate and Clear is true. A max of 0 counts as complete at once.
        _complateSprite.fillAmount = current / max;

        _complateCntLabel.text = _currentCnt >= _maxCnt ? "Complate" : _currentCnt + " / " + _maxCnt;

        if(_currentCnt >= _maxCnt)
            _clear = true;

        else
            _clear = false;
    }

    private enum QuestType
    {
        StageClear = 0,
        StageCnt,
        KillCnt,
        AdCnt,
        RaidCnt
    }
}

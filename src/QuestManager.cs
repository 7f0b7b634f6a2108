/*
 * Keeps quest progress in four lists: clear counts and claimed flags for 20 stages, and counters
 * and claimed flags for the four daily activities in DayQuest. InitQuestManager must run first,
 * because every other method indexes these lists. SaveQuestInfo and LoadQuestInfo move the data
 * through PlayerPrefs as ints or underscore-joined strings, and loading also destroys QuestWindow
 * rows whose rewards were already claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestManager : Singleton<QuestManager> {

    public enum DayQuest { StageClear, MonsterKill, AdView, RaidBossKill }
    /// <summary>
    /// Indexed by (int)DayQuest. QuestItem reads these counts and sets the matching
    /// DayQuestClearCheck flag when a reward is claimed.
    /// </summary>
    private List<int> _dayQuestValue;
    public List<int> DayQuestList
    {
        get { return _dayQuestValue; }
    }

    private List<bool> _dayQuestClearCheck;
    public List<bool> DayQuestClearCheck
    {
        get { return _dayQuestClearCheck; }
    }

    private List<int> _stageClear;
    public List<int> StageClearList
    {
        get { return _stageClear; }
    }

    private int _enchantCnt;

    private List<bool> _stageClearCheck;
    public List<bool> StageClearCheck
    {
        get { return _stageClearCheck; }
    }


    public void InitQuestManager()
    {
        _stageClear = new List<int>();
        _stageClearCheck = new List<bool>();

        for (int i = 0; i < 20; i++)
            _stageClear.Add(0);

        for (int i = 0; i < 20; i++)
            _stageClearCheck.Add(false);

        _dayQuestValue = new List<int>();
        _dayQuestClearCheck = new List<bool>();

        for (int i = 0; i < 4; i++)
            _dayQuestValue.Add(0);

        for (int i = 0; i < 4; i++)
            _dayQuestClearCheck.Add(false);
            
    }

    /// <summary>
    /// Adds to the running total instead of replacing it, e.g. two calls with 1 leave the stage at
    /// 2. stageNumber must be 0 to 19.
    /// </summary>
    public void StageClear(int stageNumber, int clearCnt)
    {
        _stageClear[stageNumber] += clearCnt;
    }

    public void SaveQuestInfo()
    {
        // Every value is followed by '_', so Split later gives 21 parts with an empty last one,
        // and only the first 20 are read.
        string temp = string.Empty;
        for(int i = 0; i < 20; i++)
        {
            temp += _stageClear[i].ToString() + "_";
        }

        PlayerPrefs.SetString("StageClear", temp);


        temp = string.Empty;
        for (int i = 0; i < 20; i++)
        {
            temp += _stageClearCheck[i].ToString() + "_";
        }

        PlayerPrefs.SetString("StageClearCheck", temp);

        PlayerPrefs.SetInt("_enchantCnt", _enchantCnt);

        temp = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            temp += _dayQuestClearCheck[i].ToString() + "_";
        }

        PlayerPrefs.SetString("DayClearCheck", temp);

        PlayerPrefs.SetInt("StageClearCnt", _dayQuestValue[(int)DayQuest.StageClear]);
        PlayerPrefs.SetInt("KillCnt", _dayQuestValue[(int)DayQuest.MonsterKill]);
        PlayerPrefs.SetInt("AdViewCnt", _dayQuestValue[(int)DayQuest.AdView]);
        PlayerPrefs.SetInt("RaidClearCnt", _dayQuestValue[(int)DayQuest.RaidBossKill]);
    }

    public void InitDayQuest()
    {
        // Window calls bracket the reset: DeleteItem("DayDay") runs before the counters and flags
        // are zeroed, and InitDayQuest(false) and InitWindow run after.
        Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().DeleteItem("DayDay");
        for (int i = 0; i < 4; i++)
        {
            _dayQuestValue[i] = 0;
            _dayQuestClearCheck[i] = false;
        }

        Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().InitDayQuest(false);
        Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().InitWindow();
    }

    public void LoadQuestInfo()
    {

        // Each key is read only if present, so a first run keeps the zeros from InitQuestManager.
        if (PlayerPrefs.HasKey("StageClearCnt"))
        {
            _dayQuestValue[(int)DayQuest.StageClear] = PlayerPrefs.GetInt("StageClearCnt");
        }

        if (PlayerPrefs.HasKey("KillCnt"))
        {
            _dayQuestValue[(int)DayQuest.MonsterKill] = PlayerPrefs.GetInt("KillCnt");
        }

        if (PlayerPrefs.HasKey("AdViewCnt"))
        {
            _dayQuestValue[(int)DayQuest.AdView] = PlayerPrefs.GetInt("AdViewCnt");
        }

        if (PlayerPrefs.HasKey("RaidClearCnt"))
        {
            _dayQuestValue[(int)DayQuest.RaidBossKill] = PlayerPrefs.GetInt("RaidClearCnt");
        }

        if(PlayerPrefs.HasKey("DayClearCheck"))
        {
            string[] temp = PlayerPrefs.GetString("DayClearCheck").Split('_');

            for(int i = 0; i < 4; i++)
            {
                // bool.Parse accepts the "True" and "False" text that ToString wrote in
                // SaveQuestInfo.
                _dayQuestClearCheck[i] = bool.Parse(temp[i]);
            }
        }

        // Row i of QuestDic["DayDay"] is taken to match DayQuest index i. Each claimed row is
        // destroyed and its slot set to null.
        for (int i = 0; i < 4; i++)
        {
            if (_dayQuestClearCheck[i])
            {
                Destroy(Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().QuestDic["DayDay"][i].gameObject);
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().QuestDic["DayDay"][i] = null;
            }
        }


        
        if(PlayerPrefs.HasKey("StageClear"))
        {
            string[] temp = PlayerPrefs.GetString("StageClear").Split('_');

            for(int i = 0; i < 20; i++)
            {
                _stageClear[i] = int.Parse(temp[i]);
            }
        }

        if(PlayerPrefs.HasKey("StageClearCheck"))
        {
            string[] temp = PlayerPrefs.GetString("StageClearCheck").Split('_');

            for(int i = 0; i < 20; i++)
            {
                _stageClearCheck[i] = bool.Parse(temp[i]);
            }
        }

        if(PlayerPrefs.HasKey("_enchantCnt"))
        {
            _enchantCnt = PlayerPrefs.GetInt("_enchantCnt");
        }


        // Main quests follow the same rule, with row i matching stage i. DeleteNull is called once
        // after both passes have left null slots.
        for(int i = 0; i < _stageClearCheck.Count; i++)
        {
            if (_stageClearCheck[i])
            {
                Destroy(Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().QuestDic["Main"][i].gameObject);
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().QuestDic["Main"][i] = null;
            }
        }

        Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().DeleteNull();
    }

    /// <summary>
    /// Resets the stage data and the enchant count, then saves at once. Daily counters and flags
    /// are left unchanged.
    /// </summary>
    public void ClearQuestInfo()
    {
        for (int i = 0; i < 20; i++)
            _stageClear[i] = 0;

        for (int i = 0; i < 20; i++)
            _stageClearCheck[i] = false;

        _enchantCnt = 0;
        
        SaveQuestInfo();
    }

    private void Update()
    {
    }
}

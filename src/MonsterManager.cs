/*
 * Pools monster instances per stage, spawns them along lanes during timed waves, tracks which are
 * alive and how many have gone down, and ends a stage once the kill count reaches the wave total.
 * Awake loads each prefab into monPoolList and pre-instantiates inactive copies into monDic, keyed
 * by prefab name. ExportToMonsterDic activates a free copy, growing the pool if none is free, and
 * adds it to monList, the set of monsters on the field. Every frame, Update checks for completion
 * and then CheckMonsterLife moves downed monsters out of monList and counts them. SetStageInfo
 * must be called before StartWave, since the spawn coroutines and WaveBoard read the monster
 * names, counts and mode it stores, while the GetNearMonster overloads and GetLiveMonsters let
 * other code query the living monsters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterManager : Singleton<MonsterManager>
{
    /// <summary>
    /// Right-hand part of the top UI, found by hierarchy path in Awake and exposed read-only
    /// through RightUI; it is switched on again whenever a wave ends or is stopped.
    /// </summary>
    GameObject rightUI;

    public GameObject RightUI
    {
        get { return rightUI; }
    }

    /// <summary>
    /// Set from SetStageInfo; when true, EndWave skips the stage-progress and quest updates, so a
    /// raid clear leaves PlayerData and QuestManager untouched.
    /// </summary>
    bool raid;

    /// <summary>
    /// Prefabs loaded in Awake; FindToMonsterPool matches entries by name against the key given to
    /// AddMonster, so every key used there needs a prefab here with exactly that name.
    /// </summary>
    [SerializeField]
    private List<GameObject> monPoolList = new List<GameObject>(); // 몬스터 리스트.

    /// <summary>
    /// Monsters currently on the field: ExportToMonsterDic appends, CheckMonsterLife removes downed
    /// ones and CleanMonster empties it. Entries are cast to BaseMonster throughout, so only
    /// BaseMonster-derived objects may be put here.
    /// </summary>
    [SerializeField]
    private List<BaseFsm> monList = new List<BaseFsm>();

    /// <summary>
    /// Pool keyed by prefab name, each list holding every instance made for that name, active or
    /// not; nothing in this class removes instances from these lists, so they are reused by
    /// ExportToMonsterDic.
    /// </summary>
    private Dictionary<string, List<BaseFsm>> monDic = new Dictionary<string, List<BaseFsm>>(); // 몬스터 리스트.

    /// <summary>
    /// WAVE while a stage is running; Update only tests for completion in WAVE, which matters
    /// because after InitWave both sides of that test are zero.
    /// </summary>
    [SerializeField]
    private StageState currentState;

    /// <summary>
    /// Passed in through SetStageInfo; EndWave uses it to raise PlayerData's stage number and to
    /// report the clear, and the reward window receives it before InitWave resets it to 0.
    /// </summary>
    private int currentStage; // 1 스테이지부터 쌓일 예정.
    public int CurrentStage
    {
        get { return currentStage; }
        set { currentStage = value; }
    }
    /// <summary>
    /// Incremented once per downed monster in CheckMonsterLife and compared for equality with
    /// maxWave * (maxMonCnt + 1) in Update; reset to 0 by InitWave. The public setter lets other
    /// code change it, which moves the completion point.
    /// </summary>
    private int currentKillMon = 0; // 현재 웨이브 끝나고 모여지는 몹 수.
    public int CurrentKillMon
    {
        get { return currentKillMon; }
        set { currentKillMon = value; }
    }
    /// <summary>
    /// Starts at 0 after InitWave, is raised by SetStageInfo and again by each spawn coroutine
    /// after it spawns its boss; see BasicSpawnMonster for a trace.
    /// </summary>
    private int currentWave; // 현재 웨이브
    private int currentRewardGold; // 보스 웨이브 끝나면 보상으로 줄 현재 스테이지에 대한 보상 골드.
    public int CurrentRewardGold
    {
        get { return currentRewardGold; }
        set { currentRewardGold = value; }
    }

    private int currentRewardGem; // 보스 웨이브 끝나면 보상으로 줄 현재 스테이지에 대한 보상 젬.
    public int CurrentRewardGem
    {
        get { return currentRewardGem; }
        set { currentRewardGem = value; }
    }

    private int maxWave; // 총 웨이브
    public int MaxWave
    {
        get { return maxWave; }
        set { maxWave = value; }
    }
    public int CurrentWave
    {
        get { return currentWave; }
        set { currentWave = value; }
    }
    /// <summary>
    /// Regular monsters per wave; each wave also spawns one boss, hence the maxMonCnt + 1 in
    /// Update's completion test.
    /// </summary>
    private int maxMonCnt; // 현재 웨이브에서 맥스 몹 수.

    /// <summary>
    /// Wave type string from StartWave; StopWave uses it to choose which spawn coroutine to stop,
    /// and InitWave clears it.
    /// </summary>
    private string currentType;
    /// <summary>
    /// Prefab keys set by SetStageInfo: the regular monster spawned on the lanes, and the boss
    /// spawned at (40, 0, 8) by the coroutines, SpawnBoss and RaidSpawn.
    /// </summary>
    private string currentWaveMon;
    private string currentBossMon;

    /// <summary>
    /// Parsed from and printed to strings by SetStageState and GetStageState, so the member names
    /// WAVE and IDLE form part of that string interface.
    /// </summary>
    enum StageState
    {
        WAVE, IDLE
    }
    /// <summary>
    /// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name, leaving
    /// currentState unchanged. Setting WAVE by hand arms the completion test in Update without
    /// starting any spawn.
    /// </summary>
    public void SetStageState(string statename)
    {
        currentState = (StageState)System.Enum.Parse(typeof(StageState), statename);
    }
    public string GetStageState()
    {
        return currentState.ToString();
    }
    /// <summary>
    /// Resets the per-stage counters and the wave type, but not the reward values, raid flag,
    /// monster keys or modeStr; those keep their last values until SetStageInfo overwrites them.
    /// Callers read currentStage and maxWave before calling this.
    /// </summary>
    void InitWave()
    {
        currentKillMon = 0;
        currentStage = 0;
        currentWave = 0;
        maxWave = 0;
        maxMonCnt = 0;
        currentType = string.Empty;
    }
    /// <summary>
    /// Returns the live list itself, so a caller that adds or removes entries changes what
    /// CheckMonsterLife and the queries see.
    /// </summary>
    public List<BaseFsm> MonsterList
    {
        get { return monList; }
    }
    /// <summary>
    /// Aborts a running stage without rewards: stops the spawn coroutine matching currentType,
    /// removes every monster without counting it, closes the wave board, re-enables the normal-mode
    /// button, shows a stop message, refills player life, ends tower defeat and clears drop items
    /// before resetting state. Unlike EndWave it does not touch stage progress or quests.
    /// </summary>
    public void StopWave()
    {
        // StopCoroutine by name only reaches coroutines started by that same name, which StartWave
        // does. "Basic" and "Rewave" map to BasicSpawnMonster, "Speed" and "SpeedRewave" to
        // SpeedSpawnMonster; for "Boss" or any other type no coroutine is stopped here.
        if (currentType == "Basic" || currentType == "Rewave")
            StopCoroutine("BasicSpawnMonster");
        else if (currentType == "Speed" || currentType == "SpeedRewave")
            StopCoroutine("SpeedSpawnMonster");

        // CleanMonster does not increment currentKillMon, so these removals cannot satisfy the
        // completion test in Update.
        CleanMonster();
        currentState = StageState.IDLE;

        // Wave UI 종료.
        UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().DeActiveBoard();

        UIManager.Instance.ExportUI("NormalModeBtn").GetComponent<NormalModeBtn>().UpdateBtn(true); // Normalmode Btn Active

        UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("웨이브가 중지되었습니다.");

        // Sets current life to the maximum, then UpdateHP refreshes the display; EndWave repeats
        // the same pair.
        UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().CurrentLife = UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().MaxLife;
        UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().UpdateHP();

        TowerManager.Instance.EndDefeat();

        DropItemManager.Instance.ClearDic();

        rightUI.SetActive(true);

        // The reset comes after every step that reads stage data.
        InitWave();

        SoundManager.Instance.StopBG(1);
        SoundManager.Instance.PlayBG(0);
    }

    /// <summary>
    /// Finishes a normally cleared stage and is called from Update once the kill count is reached.
    /// Outside raids it raises the stored stage number and reports the clear to QuestManager; in
    /// every case it sets IDLE, hides the wave board, refills life, plays the win sound, restores
    /// the right UI and resets counters. It does not call CleanMonster or stop any coroutine.
    /// </summary>
    void EndWave()
    {
        if(!raid)
        { 
            // Only ever raises the stored stage number: with currentStage 5, a stored 5 becomes 6
            // while a stored 7 stays 7, so replaying an earlier stage never lowers progress.
            if (PlayerData.Instance.MyCurrentStageNumber <= currentStage)
                PlayerData.Instance.MyCurrentStageNumber = currentStage + 1;

            // Passes the stage number minus one together with the wave count; the daily quest
            // entry at index 0 is raised by the wave count after SaveQuestInfo has already run.
            QuestManager.Instance.StageClear(CurrentStage - 1, MaxWave);
            QuestManager.Instance.SaveQuestInfo();
            QuestManager.Instance.DayQuestList[0] += MaxWave;
        }

        // Going IDLE is what stops Update from ending the stage again: once InitWave zeroes the
        // counters, 0 == 0 * (0 + 1) would otherwise hold on the next frame.
        currentState = StageState.IDLE;

        UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().DeActiveBoard();

        UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().CurrentLife = UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().MaxLife;
        UIManager.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().UpdateHP();

        SoundManager.Instance.PlaySound("WinSound");
        rightUI.SetActive(true);

        // The reset comes last so the progress and quest calls above still see currentStage and
        // maxWave.
        InitWave();

        SoundManager.Instance.StopBG(1);
        SoundManager.Instance.PlayBG(0);
    }
    /// <summary>
    /// Builds the whole pool up front: for each of 20 normal, 20 hard, 20 nightmare and 5 special
    /// stages it loads a regular and a boss prefab and makes 10 and 1 inactive copies, then one
    /// copy of each of 10 raid prefabs. That is 140 prefabs and 65 × 11 + 10 = 725 instances, all
    /// parented under this object. Each prefab is added to monPoolList before its AddMonster call
    /// because AddMonster looks the prefab up there.
    /// </summary>
    void Awake()
    {
        /// Stage 1.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage1mon") as GameObject);
        AddMonster("Stage1mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage1boss") as GameObject);
        AddMonster("Stage1boss", 1);

        /// Stage 2.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage2mon") as GameObject);
        AddMonster("Stage2mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage2boss") as GameObject);
        AddMonster("Stage2boss", 1);

        /// Stage 3.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage3mon") as GameObject);
        AddMonster("Stage3mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage3boss") as GameObject);
        AddMonster("Stage3boss", 1);

        /// Stage 4.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage4mon") as GameObject);
        AddMonster("Stage4mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage4boss") as GameObject);
        AddMonster("Stage4boss", 1);

        /// Stage 5.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage5mon") as GameObject);
        AddMonster("Stage5mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage5boss") as GameObject);
        AddMonster("Stage5boss", 1);

        /// Stage 6.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage6mon") as GameObject);
        AddMonster("Stage6mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage6boss") as GameObject);
        AddMonster("Stage6boss", 1);

        /// Stage 7.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage7mon") as GameObject);
        AddMonster("Stage7mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage7boss") as GameObject);
        AddMonster("Stage7boss", 1);

        /// Stage 8.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage8mon") as GameObject);
        AddMonster("Stage8mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage8boss") as GameObject);
        AddMonster("Stage8boss", 1);

        /// Stage 9.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage9mon") as GameObject);
        AddMonster("Stage9mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage9boss") as GameObject);
        AddMonster("Stage9boss", 1);

        /// Stage 10.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage10mon") as GameObject);
        AddMonster("Stage10mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage10boss") as GameObject);
        AddMonster("Stage10boss", 1);

        /// Stage 11.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage11mon") as GameObject);
        AddMonster("Stage11mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage11boss") as GameObject);
        AddMonster("Stage11boss", 1);

        /// Stage 12.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage12mon") as GameObject);
        AddMonster("Stage12mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage12boss") as GameObject);
        AddMonster("Stage12boss", 1);

        /// Stage 13.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage13mon") as GameObject);
        AddMonster("Stage13mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage13boss") as GameObject);
        AddMonster("Stage13boss", 1);

        /// Stage 14.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage14mon") as GameObject);
        AddMonster("Stage14mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage14boss") as GameObject);
        AddMonster("Stage14boss", 1);

        /// Stage 15.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage15mon") as GameObject);
        AddMonster("Stage15mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage15boss") as GameObject);
        AddMonster("Stage15boss", 1);

        /// Stage 16.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage16mon") as GameObject);
        AddMonster("Stage16mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage16boss") as GameObject);
        AddMonster("Stage16boss", 1);

        /// Stage 17.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage17mon") as GameObject);
        AddMonster("Stage17mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage17boss") as GameObject);
        AddMonster("Stage17boss", 1);

        /// Stage 18.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage18mon") as GameObject);
        AddMonster("Stage18mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage18boss") as GameObject);
        AddMonster("Stage18boss", 1);

        /// Stage 19.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage19mon") as GameObject);
        AddMonster("Stage19mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage19boss") as GameObject);
        AddMonster("Stage19boss", 1);

        /// Stage 20.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage20mon") as GameObject);
        AddMonster("Stage20mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/Stage20boss") as GameObject);
        AddMonster("Stage20boss", 1);

        /// HardStage 1.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage1mon") as GameObject);
        AddMonster("HardStage1mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage1boss") as GameObject);
        AddMonster("HardStage1boss", 1);

        /// HardStage 2.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage2mon") as GameObject);
        AddMonster("HardStage2mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage2boss") as GameObject);
        AddMonster("HardStage2boss", 1);

        /// HardStage 3.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage3mon") as GameObject);
        AddMonster("HardStage3mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage3boss") as GameObject);
        AddMonster("HardStage3boss", 1);

        /// HardStage 4.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage4mon") as GameObject);
        AddMonster("HardStage4mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage4boss") as GameObject);
        AddMonster("HardStage4boss", 1);

        /// HardStage 5.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage5mon") as GameObject);
        AddMonster("HardStage5mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage5boss") as GameObject);
        AddMonster("HardStage5boss", 1);

        /// HardStage 6.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage6mon") as GameObject);
        AddMonster("HardStage6mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage6boss") as GameObject);
        AddMonster("HardStage6boss", 1);

        /// HardStage 7.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage7mon") as GameObject);
        AddMonster("HardStage7mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage7boss") as GameObject);
        AddMonster("HardStage7boss", 1);

        /// HardStage 8.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage8mon") as GameObject);
        AddMonster("HardStage8mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage8boss") as GameObject);
        AddMonster("HardStage8boss", 1);

        /// HardStage 9.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage9mon") as GameObject);
        AddMonster("HardStage9mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage9boss") as GameObject);
        AddMonster("HardStage9boss", 1);

        /// HardStage 10.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage10mon") as GameObject);
        AddMonster("HardStage10mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage10boss") as GameObject);
        AddMonster("HardStage10boss", 1);

        /// HardStage 11.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage11mon") as GameObject);
        AddMonster("HardStage11mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage11boss") as GameObject);
        AddMonster("HardStage11boss", 1);

        /// HardStage 12.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage12mon") as GameObject);
        AddMonster("HardStage12mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage12boss") as GameObject);
        AddMonster("HardStage12boss", 1);

        /// HardStage 13.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage13mon") as GameObject);
        AddMonster("HardStage13mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage13boss") as GameObject);
        AddMonster("HardStage13boss", 1);

        /// HardStage 14.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage14mon") as GameObject);
        AddMonster("HardStage14mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage14boss") as GameObject);
        AddMonster("HardStage14boss", 1);

        /// HardStage 15.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage15mon") as GameObject);
        AddMonster("HardStage15mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage15boss") as GameObject);
        AddMonster("HardStage15boss", 1);

        /// HardStage 16.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage16mon") as GameObject);
        AddMonster("HardStage16mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage16boss") as GameObject);
        AddMonster("HardStage16boss", 1);

        /// HardStage 17.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage17mon") as GameObject);
        AddMonster("HardStage17mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage17boss") as GameObject);
        AddMonster("HardStage17boss", 1);

        /// HardStage 18.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage18mon") as GameObject);
        AddMonster("HardStage18mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage18boss") as GameObject);
        AddMonster("HardStage18boss", 1);

        /// HardStage 19.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage19mon") as GameObject);
        AddMonster("HardStage19mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage19boss") as GameObject);
        AddMonster("HardStage19boss", 1);

        /// HardStage 20.
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage20mon") as GameObject);
        AddMonster("HardStage20mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/HardStage20boss") as GameObject);
        AddMonster("HardStage20boss", 1);

        /// NightmareStage 1.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage1mon") as GameObject);
        AddMonster("NightmareStage1mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage1boss") as GameObject);
        AddMonster("NightmareStage1boss", 1);

        /// NightmareStage 2.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage2mon") as GameObject);
        AddMonster("NightmareStage2mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage2boss") as GameObject);
        AddMonster("NightmareStage2boss", 1);

        /// NightmareStage 3.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage3mon") as GameObject);
        AddMonster("NightmareStage3mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage3boss") as GameObject);
        AddMonster("NightmareStage3boss", 1);

        /// NightmareStage 4.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage4mon") as GameObject);
        AddMonster("NightmareStage4mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage4boss") as GameObject);
        AddMonster("NightmareStage4boss", 1);

        /// NightmareStage 5.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage5mon") as GameObject);
        AddMonster("NightmareStage5mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage5boss") as GameObject);
        AddMonster("NightmareStage5boss", 1);

        /// NightmareStage 6.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage6mon") as GameObject);
        AddMonster("NightmareStage6mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage6boss") as GameObject);
        AddMonster("NightmareStage6boss", 1);

        /// NightmareStage 7.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage7mon") as GameObject);
        AddMonster("NightmareStage7mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage7boss") as GameObject);
        AddMonster("NightmareStage7boss", 1);

        /// NightmareStage 8.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage8mon") as GameObject);
        AddMonster("NightmareStage8mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage8boss") as GameObject);
        AddMonster("NightmareStage8boss", 1);

        /// NightmareStage 9.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage9mon") as GameObject);
        AddMonster("NightmareStage9mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage9boss") as GameObject);
        AddMonster("NightmareStage9boss", 1);

        /// NightmareStage 10.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage10mon") as GameObject);
        AddMonster("NightmareStage10mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage10boss") as GameObject);
        AddMonster("NightmareStage10boss", 1);

        /// NightmareStage 11.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage11mon") as GameObject);
        AddMonster("NightmareStage11mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage11boss") as GameObject);
        AddMonster("NightmareStage11boss", 1);

        /// NightmareStage 12.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage12mon") as GameObject);
        AddMonster("NightmareStage12mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage12boss") as GameObject);
        AddMonster("NightmareStage12boss", 1);

        /// NightmareStage 13.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage13mon") as GameObject);
        AddMonster("NightmareStage13mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage13boss") as GameObject);
        AddMonster("NightmareStage13boss", 1);

        /// NightmareStage 14.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage14mon") as GameObject);
        AddMonster("NightmareStage14mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage14boss") as GameObject);
        AddMonster("NightmareStage14boss", 1);

        /// NightmareStage 15.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage15mon") as GameObject);
        AddMonster("NightmareStage15mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage15boss") as GameObject);
        AddMonster("NightmareStage15boss", 1);

        /// NightmareStage 16.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage16mon") as GameObject);
        AddMonster("NightmareStage16mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage16boss") as GameObject);
        AddMonster("NightmareStage16boss", 1);

        /// NightmareStage 17.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage17mon") as GameObject);
        AddMonster("NightmareStage17mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage17boss") as GameObject);
        AddMonster("NightmareStage17boss", 1);

        /// NightmareStage 18.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage18mon") as GameObject);
        AddMonster("NightmareStage18mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage18boss") as GameObject);
        AddMonster("NightmareStage18boss", 1);

        /// NightmareStage 19.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage19mon") as GameObject);
        AddMonster("NightmareStage19mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage19boss") as GameObject);
        AddMonster("NightmareStage19boss", 1);

        /// NightmareStage 20.
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage20mon") as GameObject);
        AddMonster("NightmareStage20mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/NightmareStage20boss") as GameObject);
        AddMonster("NightmareStage20boss", 1);

        /// SpecialStage 1.
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage1mon") as GameObject);
        AddMonster("SpecialStage1mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage1boss") as GameObject);
        AddMonster("SpecialStage1boss", 1);

        /// SpecialStage 2.
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage2mon") as GameObject);
        AddMonster("SpecialStage2mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage2boss") as GameObject);
        AddMonster("SpecialStage2boss", 1);

        /// SpecialStage 3.
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage3mon") as GameObject);
        AddMonster("SpecialStage3mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage3boss") as GameObject);
        AddMonster("SpecialStage3boss", 1);

        /// SpecialStage 4.
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage4mon") as GameObject);
        AddMonster("SpecialStage4mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage4boss") as GameObject);
        AddMonster("SpecialStage4boss", 1);

        /// SpecialStage 5.
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage5mon") as GameObject);
        AddMonster("SpecialStage5mon", 10);
        monPoolList.Add(Resources.Load("Monster/Prefabs/SpecialStage5boss") as GameObject);
        AddMonster("SpecialStage5boss", 1);

        /// Raid1.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid1") as GameObject);
        AddMonster("Raid1", 1);

        /// Raid2.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid2") as GameObject);
        AddMonster("Raid2", 1);

        /// Raid3.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid3") as GameObject);
        AddMonster("Raid3", 1);

        /// Raid4.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid4") as GameObject);
        AddMonster("Raid4", 1);

        /// Raid5.
        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid5") as GameObject);
        AddMonster("Raid5", 1);

        /// Raid6.

        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid6") as GameObject);
        AddMonster("Raid6", 1);

        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid7") as GameObject);
        AddMonster("Raid7", 1);

        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid8") as GameObject);
        AddMonster("Raid8", 1);

        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid9") as GameObject);
        AddMonster("Raid9", 1);

        monPoolList.Add(Resources.Load("Monster/Prefabs/Raid10") as GameObject);
        AddMonster("Raid10", 1);


        // IDLE so that Update does nothing until SetStageInfo starts a stage.
        currentState = StageState.IDLE;

        // GameObject.Find only returns active objects, so "2. BG - Panel" must be active when
        // Awake runs; the two Transform.Find calls then walk down to its "Top UI" and "Right"
        // children, and a missing link throws a NullReferenceException.
        rightUI = GameObject.Find("2. BG - Panel").transform.Find("Top UI").transform.Find("Right").gameObject;
    }
	/// <summary>
	/// Runs the completion test first, then the per-frame death sweep, so kills counted by
	/// CheckMonsterLife in one frame are seen by the test on the next frame. A stage of maxWave
	/// waves ends when currentKillMon equals maxWave × (maxMonCnt + 1): 3 waves of 10 regulars end
	/// at 3 × 11 = 33 kills. The test is an exact equality and is checked only in WAVE.
	/// </summary>
	void Update()
    {
        if(currentState == StageState.WAVE && currentKillMon == maxWave * (maxMonCnt + 1))
        {

            // Each open popup that could sit over the result is closed before the reward window
            // opens; the two enchant result popups are closed through DeActiveParentPopUp instead.
            if (UIManager.Instance.ExportUI("WaveStopWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("WaveStopWindow");
            if (UIManager.Instance.ExportUI("GameExitWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("GameExitWindow");
            if (UIManager.Instance.ExportUI("EnchantWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("EnchantWindow");
            if (UIManager.Instance.ExportUI("UpgradeWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("UpgradeWindow");
            if (UIManager.Instance.ExportUI("AwakenWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("AwakenWindow");
            if (UIManager.Instance.ExportUI("InfoDiceWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("InfoDiceWindow");
            if (UIManager.Instance.ExportUI("RuneSlotOpenWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("RuneSlotOpenWindow");
            if (UIManager.Instance.ExportUI("RuneSellWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("RuneSellWindow");
            if (UIManager.Instance.ExportUI("RuneEnchantWindow").activeSelf)
                UIManager.Instance.DeActivePopUp("RuneEnchantWindow");
            if (UIManager.Instance.ExportUI("EnchantSuccess").activeSelf)
                UIManager.Instance.DeActiveParentPopUp("EnchantSuccess", false);
            if (UIManager.Instance.ExportUI("EnchantFail").activeSelf)
                UIManager.Instance.DeActiveParentPopUp("EnchantFail", false);
            
            // SetInfo is called before EndWave so that it receives CurrentStage and currentKillMon
            // while they still hold the finished stage's values; EndWave's InitWave resets both to
            // 0.
            UIManager.Instance.ActivePopUp("RewardWindow");
            UIManager.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().SetInfo(modeStr, CurrentStage, currentKillMon);
            UIManager.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().InitWindow();

            EndWave();
        }
        CheckMonsterLife();
    }
    /// <summary>
    /// Creates cnt inactive instances of the named prefab and appends them to that name's pool
    /// list, creating the list on first use. Names are the key plus the list size at creation, so
    /// ten Stage1mon copies become Stage1mon0 to Stage1mon9 and a later grown copy becomes
    /// Stage1mon10. If no prefab in monPoolList has that name, Instantiate receives null and
    /// throws.
    /// </summary>
    public void AddMonster(string monname, int cnt)
    {
        List<BaseFsm> mondiclist;
        if(!monDic.TryGetValue(monname, out mondiclist))
        {
            mondiclist = new List<BaseFsm>();
            monDic.Add(monname, mondiclist);
        }

        for (int i = 0; i < cnt; i++)
        {
            GameObject mon = Instantiate(FindToMonsterPool(monname));
            // Count is read before the Add below, which gives zero-based suffixes.
            mon.name = monname + mondiclist.Count;
            mon.transform.parent = this.transform;
            mondiclist.Add(mon.GetComponent<BaseFsm>());
            // The copy stays inactive until ExportToMonsterDic takes it.
            mon.SetActive(false);
        }

    }
    
    /// <summary>
    /// Makes two passes over monList: first every monster runs CheckDeath, then those flagged
    /// DownMonster are hidden, deactivated, removed and counted. Keeping the passes separate lets
    /// every CheckDeath run before any removal shifts indices.
    /// </summary>
    void CheckMonsterLife()
    {
		for (int i = monList.Count -1; i >= 0; i--)
        {
            ((BaseMonster)monList[i]).CheckDeath();
        }

        // 다 죽은 것 리스트.에서 제거.
        for (int i = monList.Count-1 ; i >= 0 ; i--)
        {
            // Walking backwards keeps RemoveAt from shifting entries that have not yet been
            // visited.
            if (((BaseMonster)monList[i]).DownMonster)
            {
                monList[i].gameObject.SetActive(false);
                ((BaseMonster)monList[i]).DeActivateMonster();
                monList.RemoveAt(i);
                // A monster is counted only while it is in monList and leaves monList right here,
                // so each downed monster adds exactly one to the completion test.
                currentKillMon++;
            }
        }
    }
    /// <summary>
    /// Used by StopWave to clear the field: every monster is deactivated and the list is emptied,
    /// but unlike CheckMonsterLife no kills are counted. Pool entries stay in monDic for reuse.
    /// </summary>
    void CleanMonster()
    {
        for (int i = monList.Count - 1; i >= 0; i--)
        {
			((BaseMonster)monList[i]).DeActivateMonster();
            monList[i].gameObject.SetActive(false);
        }
        monList.Clear();
    }
    /// <summary>
    /// Stage WaveBoard에 보낼 이름, 에셋번호 .
    /// </summary>
    public void SetStageInfo(string mon = "", string boss = "", int stageCnt = 0, int waveCnt = 0, int monCnt = 0, int rewardGold = 0, bool raid = false, int rewardGem =0, string diff ="")
    {

        // Arms the completion test in Update at once, with maxWave and maxMonCnt below as its
        // operands. With the defaults waveCnt 0 and monCnt 0, and currentKillMon at 0 after
        // InitWave, 0 == 0 × 1 holds and the stage ends on the next frame.
        currentState = StageState.WAVE;
        maxWave = waveCnt;
        maxMonCnt = monCnt;
        currentStage = stageCnt;
        // Incremented rather than assigned: from 0 after InitWave it becomes 1 for the first wave,
        // and each spawn coroutine adds one more after spawning its boss.
        currentWave++;
        currentRewardGold = rewardGold;
        currentWaveMon = mon;
        currentBossMon = boss;
        currentRewardGem = rewardGem;
        // raid and modeStr keep these values until the next call, because InitWave does not reset
        // them.
        this.raid = raid;
        modeStr = diff;
    }

    /// <summary>
    /// Mode text passed to WaveBoard.ActiveBoard and RewardWindow.SetInfo; only SetStageInfo
    /// assigns it.
    /// </summary>
    string modeStr;

    /// <summary>
    /// Starts one wave with the monster keys and counts from SetStageInfo. "Rewave" and
    /// "SpeedRewave" start the basic or speed coroutine without showing the wave board again,
    /// "Speed" starts the speed coroutine and shows the board, and "Boss" only spawns the boss.
    /// Every other string, including "Basic", starts the basic coroutine and shows the board.
    /// </summary>
    public void StartWave(string type)
    {
        currentType = type;

        if(type == "Rewave")
            StartCoroutine("BasicSpawnMonster");
        else if (type == "SpeedRewave")
            StartCoroutine("SpeedSpawnMonster");
        else if (type == "Speed")
        {
            StartCoroutine("SpeedSpawnMonster");
            UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().ActiveBoard(modeStr);
        }
        else if (type == "Boss")
        {
            SpawnBoss();
        }
        else
        {
            StartCoroutine("BasicSpawnMonster");
            UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().ActiveBoard(modeStr);
        }
    }
    /// <summary>
    /// Places the current boss at the fixed point (40, 0, 8) without a coroutine, so for the "Boss"
    /// type StopWave has nothing to stop.
    /// </summary>
    public void SpawnBoss()
    {
                ExportToMonsterDic(currentBossMon, new Vector3(40, 0, 8));
    }


    /// <summary>
    /// Same spawn as SpawnBoss, plus showing the wave board with the current mode.
    /// </summary>
    public void RaidSpawn()
    {
        ExportToMonsterDic(currentBossMon, new Vector3(40, 0, 8));
        UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().ActiveBoard(modeStr);
    }
    /// <summary>
    /// Follows the same spawn pattern as BasicSpawnMonster at double pace: a regular every 0.5 s
    /// instead of 1 s, and the boss 2.5 s instead of 5 s after the last regular. When it finishes
    /// it asks WaveBoard for NextSpeedTime instead of NextWaveTime.
    /// </summary>
    IEnumerator SpeedSpawnMonster()
    {
        int tickCnt = 1;
        float tickTime = 0.0f;

        // Random.Range with int bounds excludes the upper one, so this picks 0 to 8 and doubles
        // it, giving one of nine lanes at z = 0, 2, …, 16.
        int ranNum = Random.Range(0, 9) * 2;
        ExportToMonsterDic(currentWaveMon, new Vector3(43, 0, ranNum));

		while (true)
		{
			tickTime += Time.deltaTime;

			if (tickTime > 0.5f && tickCnt < maxMonCnt)
            {
                tickCnt++;
                tickTime = 0;

                ranNum = Random.Range(0, 9) * 2;
				ExportToMonsterDic(currentWaveMon, new Vector3(43, 0, ranNum));
            }
            else if (tickTime > 2.5f && tickCnt == maxMonCnt)
            {
				ExportToMonsterDic(currentBossMon, new Vector3(40, 0, 8));
                break;
            }
            
			yield return null;
        }
        CurrentWave++;

        if (currentWave <= maxWave)
        {
            UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().NextSpeedTime();
        }
    }

    /// <summary>
    /// Spawns one regular at once, then another each time more than a second of frame time has
    /// built up, until maxMonCnt regulars are out; more than 5 s after the last regular it spawns
    /// the boss and stops. With maxMonCnt 10, regulars come at about 0, 1, …, 9 s and the boss at
    /// about 14 s. It then raises currentWave and, while waves remain, tells WaveBoard to run its
    /// next-wave timer.
    /// </summary>
    IEnumerator BasicSpawnMonster()
    {
        // tickCnt counts regulars already spawned and starts at 1 for the one spawned below. If
        // maxMonCnt is below 1, neither branch in the loop can be taken, so the coroutine keeps
        // yielding and no boss is spawned.
        int tickCnt = 1;
        float tickTime = 0.0f;

		int ranNum = Random.Range(0, 9) * 2;
		ExportToMonsterDic(currentWaveMon, new Vector3(43, 0, ranNum));
        
		while (true)
        {
            tickTime += Time.deltaTime;

            if (tickTime > 1.0f && tickCnt < maxMonCnt)
            {
                tickCnt++;
                // Resetting the timer on each regular spawn makes the boss delay count from the
                // last regular, not from the start of the wave.
                tickTime = 0;

                ranNum = Random.Range(0, 9) * 2;
				ExportToMonsterDic(currentWaveMon, new Vector3(43, 0, ranNum));
            }
            else if(tickTime > 5.0f && tickCnt == maxMonCnt)
            {
				ExportToMonsterDic(currentBossMon, new Vector3(40, 0, 8));
                break;
            }
            
			// Yielding null resumes the loop on the next frame, so Time.deltaTime adds up real
			// frame time and each spawn lands on the first frame past its threshold.
			yield return null;
        }
        // If SetStageInfo was called once for a stage of maxWave 3, currentWave is 1 during the
        // first wave; this makes it 2, and 2 <= 3 starts the board's next-wave timer. After the
        // third wave's boss it reaches 4 and nothing more is triggered.
        CurrentWave++;

        if (currentWave <= maxWave)
        {
            UIManager.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().NextWaveTime();
        }
    }

    /// <summary>
    /// Values that RandomPos refuses to return.
    /// </summary>
    List<int> ranList = new List<int>();
    /// <summary>
    /// Draws a lane the same way as the spawn coroutines (an even z from 0 to 16) and redraws
    /// recursively while the value is found in ranList. The argument is overwritten at once, so it
    /// has no effect on the result. If ranList held all nine values the recursion would not end, so
    /// at least one lane must stay out of it.
    /// </summary>
    int RandomPos(int ran)
    {
        ran = Random.Range(0, 9) * 2;
        for (int i = 0; i < ranList.Count; i++)
        {
            if (ranList[i] == ran)
            {
                ran = RandomPos(ran);
                break;
            }
        }
        return ran;
    }

    /// <summary>
    /// Takes the first instance in the named pool that is inactive and not flagged down, places it,
    /// activates it and adds it to monList. When every instance is busy, one more is created and
    /// the method calls itself again, so pools can grow beyond the counts set in Awake. An unknown
    /// key does nothing.
    /// </summary>
    public void ExportToMonsterDic(string monstername, Vector3 position)
    {
        List<BaseFsm> mondiclist;
        if(monDic.TryGetValue(monstername, out mondiclist))
        {
            for (int i = 0; i < mondiclist.Count; i++)
            {
                // Both checks are needed: a monster removed by CheckMonsterLife is inactive, but
                // it is passed over while DownMonster is still set.
                if (!((BaseMonster)mondiclist[i]).DownMonster && !mondiclist[i].gameObject.activeSelf)
                {
                    mondiclist[i].gameObject.SetActive(true);
                    mondiclist[i].transform.position = position;
                    ((BaseMonster)mondiclist[i]).ActivateMonster();
                    monList.Add(mondiclist[i]);
                    return;
                }
            }

            // The recursive call rescans the whole list, including the instance just added.
            AddMonster(monstername, 1);
            ExportToMonsterDic(monstername, position);
        }
    }

    /// <summary>
    /// Linear search by prefab name that returns the first match, or null when none matches;
    /// AddMonster passes the result straight to Instantiate.
    /// </summary>
    GameObject FindToMonsterPool(string monstername)
    {
        for (int i = 0; i < monPoolList.Count; i++)
        {
            if (monPoolList[i].name == monstername)
            {
                return monPoolList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Fills outList with every living monster.
    /// </summary>
    /// <param name="outList">Out list.</param>
    public void GetLiveMonsters(List<BaseFsm> outList)
    {
        // Clears the caller's list first, so the same list can be reused on each call without
        // growing; a monster counts as living only if it has an Ability whose Life is true.
        outList.Clear();

        for (int i = 0; i < monList.Count; i++)
        {
            if(monList[i].Ability != null && monList[i].Ability.Life)
                outList.Add(monList[i]);
        }
    }
    /// <summary>
    /// Returns the living monster closest to standobj and sets that monster's MyHitObj to standobj,
    /// or returns null if none is living. Distance uses the monster's position with its height set
    /// to 0, but standobj's position as it is. More than two candidates are bubble-sorted by
    /// distance, two are compared directly, and a single one is returned as it is.
    /// </summary>
    public GameObject GetNearMonster(GameObject standobj)
    {
        List<BaseFsm> monsters = new List<BaseFsm>();
        BaseFsm saveobj;
        float dist;
        float nextDist = 0.0f;
        Vector3 monsterPos = Vector3.zero;
        Vector3 nextMonPos = Vector3.zero;

        for (int i = 0; i < monList.Count; i++)
        {
            if (monList[i].Ability != null && monList[i].Ability.Life)
                monsters.Add(monList[i]);
        }

        // Each pass swaps only neighbours where the first is strictly farther, so after n passes
        // the nearest comes first and ties keep their monList order. For example, distances 5, 3,
        // 4 sort to 3, 4, 5. The two-candidate branch below instead returns the second monster on
        // a tie.
        if (monsters.Count > 2)
        {
            for (int i = 0; i < monsters.Count; i++)
            {
                for (int j = 0; j < monsters.Count - 1; j++)
                {
                    monsterPos = monsters[j].transform.position;
                    monsterPos.y = 0;
                    nextMonPos = monsters[j+1].transform.position;
                    nextMonPos.y = 0;

                    dist = Vector3.Distance(standobj.transform.position, monsterPos);
                    nextDist = Vector3.Distance(standobj.transform.position, nextMonPos);

                    if (dist > nextDist)
                    {
                        saveobj = monsters[j];

                        monsters[j] = monsters[j + 1];
                        monsters[j + 1] = saveobj;
                    }
                }
            }
            monsters[0].GetComponent<BaseMonster>().MyHitObj = standobj;
            return monsters[0].gameObject;
        }
        else if (monsters.Count == 2)
        {
            monsterPos = monsters[0].transform.position;
            monsterPos.y = 0;
            nextMonPos = monsters[1].transform.position;
            nextMonPos.y = 0;

            dist = Vector3.Distance(standobj.transform.position, monsterPos);
            nextDist = Vector3.Distance(standobj.transform.position, nextMonPos);

            if (dist < nextDist)
            {
                monsters[0].GetComponent<BaseMonster>().MyHitObj = standobj;
                return monsters[0].gameObject;
            }
            else
            {
                monsters[1].GetComponent<BaseMonster>().MyHitObj = standobj;
                return monsters[1].gameObject;
            }
        }
        else if(monsters.Count == 1)
        {
            monsters[0].GetComponent<BaseMonster>().MyHitObj = standobj;
            return monsters[0].gameObject;
        }
        else
            return null;
    }

    /// <summary>
    /// Gets the near monster.
    /// </summary>
    /// <returns>The near monster.</returns>
    /// <param name="standobj">Standobj.</param>
    /// <param name="range">Range.</param>
    public GameObject GetNearMonster(GameObject standobj, float range)
    {
        // Returns a random living monster strictly within range of standobj rather than the
        // nearest, or null if none is in range; unlike the overload above, it does not set
        // MyHitObj.
        List<BaseFsm> monsters = new List<BaseFsm>();
        List<BaseFsm> hitrangeList = new List<BaseFsm>();

        float dist = 0.0f;
        Vector3 monsterPos = Vector3.zero;

        for (int i = 0; i < monList.Count; i++)
        {
            if (monList[i].Ability != null && monList[i].Ability.Life)
                monsters.Add(monList[i]);
        }

        for (int i = 0; i < monsters.Count; i++)
        {
            monsterPos = monsters[i].transform.position;
            monsterPos.y = 0;

            dist = Vector3.Distance(standobj.transform.position, monsterPos);

            if (dist < range)
            {
                hitrangeList.Add(monsters[i]);
            }
        }
        if (hitrangeList.Count > 0)
        {
            // The int overload excludes the upper bound, so any index from 0 to Count − 1 can come
            // out.
            int randomIndex = Random.Range(0, hitrangeList.Count);
            return hitrangeList[randomIndex].gameObject;
        }
        return null;

    }

    /// <summary>
    /// 인자로 들어온 gameobject로부터  n마리 몬스터 반환.
    /// </summary>
    public void GetNearMonster(GameObject standobj, float range, int cnt, List<BaseFsm> list)
    {
        // Fills list with up to cnt living monsters strictly within range, taken in monList order
        // rather than by distance. The count is checked before adding, so cnt 0 gives an empty
        // list, and a negative cnt takes every monster in range.
        List<BaseFsm> monsters = new List<BaseFsm>();
		                
        float dist = 0.0f;
        Vector3 monsterPos = Vector3.zero;
        list.Clear();
        
        for (int i = 0; i < monList.Count; i++)
        {
            if (monList[i].Ability != null && monList[i].Ability.Life)
                monsters.Add(monList[i]);
        }
		
        for (int i = 0; i < monsters.Count; i++)
        {
            monsterPos = monsters[i].transform.position;
            monsterPos.y = 0;
            
            dist = Vector3.Distance(standobj.transform.position, monsterPos);
            
            if (dist < range)
            {
                if (list.Count == cnt)
                    break;
                else
                    list.Add(monsters[i]);
            }
        }
    }
    /// <summary>
    /// Makes the same selection around a fixed point, but checks the count after adding: cnt 3
    /// stops at the third match, while cnt 0 or below never equals the count, so every monster in
    /// range is returned.
    /// </summary>
    public void GetNearMonster(Vector3 center, float range, int cnt, List<BaseFsm> list)
    {
        List<BaseFsm> monsters = new List<BaseFsm>();
        
        float dist = 0.0f;
        Vector3 monsterPos = Vector3.zero;
        list.Clear();
        
        
        for (int i = 0; i < monList.Count; i++)
        {
            if (monList[i].Ability != null && monList[i].Ability.Life)
                monsters.Add(monList[i]);
        }
        
        for (int i = 0; i < monsters.Count; i++)
        {
            monsterPos = monsters[i].transform.position;
            monsterPos.y = 0;
            
            // The centre is used as given, while the monster's height is set to 0 above.
            dist = Vector3.Distance(center, monsterPos);
            
            if (dist < range)
            {
                list.Add(monsters[i]);

                if (list.Count == cnt)
                    break;
            }
        }
    }
}

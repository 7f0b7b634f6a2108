/*
 * Bootstraps the game scene. Awake caches each manager singleton, and Start initialises them in a
 * fixed order and then runs GameStart. GameStart handles the first launch, keeps the screen awake
 * and refreshes the HP, option and reward UI.
 */
using UnityEngine;

public class BaseManager : Singleton<BaseManager>
{
    UIManager           _uiManager;
    TowerManager        _towerManager;
    PlayManager         _playManager;
    MonsterManager      _monsterManager;
    PlayerData          _dataManager;
    EffectPoolManager   _effectManager;
    TutorialManager     _tutorialManager;
    AdManager           _adManager;
    QuestManager        _questManager;
    SoundManager        _soundManager;
    TimeManager         _timeManager;
    BuffManager         _buffManager;


    /// <summary>
    /// Only references are gathered here. Initialisation waits for Start, which Unity runs after
    /// the Awake calls of objects loaded with the scene.
    /// </summary>
    void Awake()
    {
        _uiManager = Singleton<UIManager>.Instance;
        _towerManager = Singleton<TowerManager>.Instance;
        _buffManager = Singleton<BuffManager>.Instance;
        _playManager = Singleton<PlayManager>.Instance;
        _effectManager = Singleton<EffectPoolManager>.Instance;
        _monsterManager = Singleton<MonsterManager>.Instance;
        _dataManager = Singleton<PlayerData>.Instance;
        _tutorialManager = Singleton<TutorialManager>.Instance;
        _adManager = Singleton<AdManager>.Instance;
        _questManager = Singleton<QuestManager>.Instance;
        _soundManager = Singleton<SoundManager>.Instance;
        _timeManager = Singleton<TimeManager>.Instance;        
    }

    /// <summary>
    /// GameStart runs after all of these inits, since it exports UI windows and reads PlayerData.
    /// </summary>
    void Start()
    {        
        _uiManager.InitUIManager();
        _effectManager.InitEffectManager();
        _towerManager.InitTowerManager();
        _buffManager.InitBuffManager();
        _questManager.InitQuestManager();
        _playManager.InitPlayManager();        
        _dataManager.InitDataManager();
        _tutorialManager.InitTutorialManager();
        _adManager.InitAdManager();
        _timeManager.Init(true);

        GameStart();
    }

    private void GameStart()
    {
        // A StartGame of 0 marks a first launch. It is set to 1 so later calls skip this branch,
        // the first tutorial starts, and the player receives a NormalTower in the unit inventory.
        if (Singleton<PlayerData>.Instance.StartGame == 0)
        {
            Singleton<PlayerData>.Instance.StartGame = 1;
            Singleton<TutorialManager>.Instance.TutorialStart(0);
            Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().AddItem(0, 0, "NormalTower", 0);
        }

        // Current life is reset to max between two HP refreshes. LoadSetting runs on the option
        // window before that window is hidden.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;        
        Singleton<UIManager>.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().UpdateHP();
        Singleton<UIManager>.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().CurrentLife = Singleton<UIManager>.Instance.ExportUI("PlayerHp").GetComponent<PlayerHp>().MaxLife;
        Singleton<UIManager>.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().UpdateHP();        
        Singleton<UIManager>.Instance.ExportUI("Option Window").GetComponent<GameOption>().LoadSetting();
        Singleton<UIManager>.Instance.ExportUI("Option Window").SetActive(false);
        Singleton<UIManager>.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().UpdateDpsUI(true);
    }    
}

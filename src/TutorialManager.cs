/*
 * Builds the scripted tutorial as two episodes of TutorialScene steps and carries out the game
 * action tied to each highlighted button. InitTutorialManager fills _epList in order and then
 * hides the tutorial panel. TutorialStart begins an episode by index. Click receives a step's
 * click value, calls StartEpisode on the episode indexed by CurrentEp, and then opens windows,
 * picks items or places towers through the UIManager and TowerManager singletons. Click depends on
 * CurrentEp, so CurrentEp must index an episode that exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : Singleton<TutorialManager> {
    /// <summary>
    /// Plain flag with no side effects; setting it changes nothing else in this class.
    /// </summary>
    private bool _tutorialing;
    public bool Tutorialing {
        get { return _tutorialing; }
        set { _tutorialing = value; }
    }

    /// <summary>
    /// Episodes in the order they were added, so index 0 is the first episode built in
    /// InitTutorialManager and index 1 the second; calling InitTutorialManager twice appends a
    /// second copy of both.
    /// </summary>
    List<SceneEpisode> _epList = new List<SceneEpisode>();

    /// <summary>
    /// Index into _epList used by Click; nothing here checks its range, so with two episodes only 0
    /// and 1 are valid and any other value makes Click throw ArgumentOutOfRangeException.
    /// </summary>
    private int _currentEp;
    public int CurrentEp {
        get { return _currentEp; }
        set { _currentEp = value; }
    }
    
    /// <summary>
    /// Must run while both tutorial panels are active, because each InitTutorialScene call looks
    /// them up with GameObject.Find, which skips inactive objects.
    /// </summary>
    public void InitTutorialManager() {
        // ts and scList are reused: each step gets a fresh TutorialScene, and each episode a fresh
        // list and SceneEpisode, so steps are never shared between episodes.
        List<TutorialScene> scList = new List<TutorialScene>();
        SceneEpisode sceneEp = new SceneEpisode();

        TutorialScene ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "안녕하세요 ㅎㅎ");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "이 겜 하는법 알려드릴게요");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "일단 유닛부터 뽑아야 됨..ㅋ");
        scList.Add(ts);
        
        ts = new TutorialScene();
        // Btn arguments run dialogue position, highlight centre, highlight size, then click value:
        // here the dialogue sits at (-420,-90), 218 units above a highlight centred at (-420,-308)
        // that is 110 wide and 100 high; the click value must equal a case label in Click to
        // trigger an action.
        ts.InitTutorialScene("Btn", "Down", "유닛 보관함을 클릭 해주세요", new Vector3(-420, -90, 0), new Vector3(-420, -308, 0), new Vector3(110, 100, 0), "OpenUnitInventory");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "유닛을 선택해 주세요", new Vector3(265, 40, 0), new Vector3(-57, 40, 0), new Vector3(100, 120, 0), "UnitClick");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "팀편성을 클릭해 주세요", new Vector3(120, 160, 0), new Vector3(-217, 159, 0), new Vector3(105, 55, 0), "AddTeam");
        scList.Add(ts);
        
        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "타워를 설치해 주세요", new Vector3(-40, 120, 0), new Vector3(-405, 110, 0), new Vector3(180, 180, 0), "SetUnit7");
        scList.Add(ts);
                
        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "이제 유닛도 뽑았으니 한따까리 하러 가즈아~~");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Down", "던전을 클릭 해주세요", new Vector3(-60, -90, 0), new Vector3(-60, -308, 0), new Vector3(110, 100, 0), "OpenNormalMode");
        scList.Add(ts);

        ts = new TutorialScene();
        // No click value is passed, so it defaults to an empty string, which matches no case in
        // Click; clicking only calls StartEpisode.
        ts.InitTutorialScene("Btn", "Left", "원하는 스테이지를 고를 수 있습니다.", new Vector3(280, 0, 0), new Vector3(-202, -23, 0), new Vector3(410, 400, 0));
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Right", "스테이지 정보를 확인할 수 있습니다", new Vector3(-280, 0, 0), new Vector3(196, -23, 0), new Vector3(410, 400, 0));
        scList.Add(ts);


        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Right", "대충 알았으니 시작혀~~", new Vector3(-60, -160, 0), new Vector3(300, -167, 0), new Vector3(180, 70, 0), "StageStart");
        scList.Add(ts);
                       
        // Episode 0 ends here with 12 steps; it is added first so its index is 0.
        sceneEp.InitEpisode(scList);
        _epList.Add(sceneEp);

        scList = new List<TutorialScene>();
        sceneEp = new SceneEpisode();
        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "오 1스테이지 깬거 ㅊㅋㅊㅋ 꽤하는듯??");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "퀘스트 들어가서 보상 받으러 가즈아~~");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Down", "눌러보라.", new Vector3(180, -90, 0), new Vector3(180, -308, 0), new Vector3(110, 100, 0), "OpenQuestWindow");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "메인퀘스트에 들가샘.", new Vector3(92, 133, 0), new Vector3(-243, 129, 0), new Vector3(130, 45, 0));
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "해당 퀘스트를 누르고.", new Vector3(355, 37, 0), new Vector3(-122, 38, 0), new Vector3(400, 100, 0));
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Right", "보상을 받읍시다.", new Vector3(-178, -153, 0), new Vector3(200, -157, 0), new Vector3(220, 80, 0), "RewardQuest");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "아이템은 여기있다.");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Down", "눌러보라.", new Vector3(-300, -90, 0), new Vector3(-300, -308, 0), new Vector3(110, 100, 0), "OpenMaterialInventory");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Right", "아이템을 선택해.", new Vector3(-220, 125, 0), new Vector3(105, 124, 0), new Vector3(60, 60, 0), "PickItem");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "아이템을 사용해.", new Vector3(65, -30, 0), new Vector3(-275, -33, 0), new Vector3(120, 60, 0), "UseItem");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "좋은거 나왔냐 ㅋㅋㅋ");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Dialogue", "Non", "확인 하러 가자");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Down", "유닛 보관함을 클릭 해주세요", new Vector3(-420, -90, 0), new Vector3(-420, -308, 0), new Vector3(110, 100, 0), "OpenUnitInventory");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "유닛을 선택해 주세요", new Vector3(265, 40, 0), new Vector3(-57, 40, 0), new Vector3(100, 120, 0), "UnitClick");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "팀편성을 클릭해 주세요", new Vector3(120, 160, 0), new Vector3(-217, 159, 0), new Vector3(105, 55, 0), "AddTeam");
        scList.Add(ts);

        ts = new TutorialScene();
        ts.InitTutorialScene("Btn", "Left", "타워를 설치해 주세요", new Vector3(-55, 30, 0), new Vector3(-425, 25, 0), new Vector3(180, 180, 0), "SetUnit6");
        scList.Add(ts);

        // Episode 1 holds 16 steps and repeats the unit inventory steps of episode 0 with a
        // different tower spot, (-55,30) and SetUnit6 instead of SetUnit7.
        sceneEp.InitEpisode(scList);
        _epList.Add(sceneEp);



        // Hidden only after every step has cached the panel, since GameObject.Find returns null
        // for an inactive object and later lookups would then throw.
        UnityEngine.GameObject.Find("6. Panel - Tutorial").SetActive(false);
    }

    /// <summary>
    /// StartEpisode on the current episode runs before the switch for every click, including an
    /// empty or unmatched string, so the episode moves on even when no game action follows.
    /// </summary>
    public void Click(string str = "") {
        _epList[_currentEp].StartEpisode();
        switch (str) {
            case "OpenUnitInventory": {
                Singleton<UIManager>.Instance.ActivePopUp("UnitInventory");
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().InitNewCnt();
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().StartCoroutine("SortInven");
            }
            break;
            case "UnitClick": {
                // Picks the first entry of the unit inventory's ItemList, so the list needs at
                // least one item.
                Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().PickItem(Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().ItemList[0]);
            }
            break;
            case "AddTeam": {
                Singleton<TowerManager>.Instance.TowerSetting();
                Singleton<UIManager>.Instance.DeActiveTutorialPopUp("UnitInventory");
            }
            break;
            case "SetUnit7": {
                // The number goes straight to TutorialSetting; episode 0 uses 7 and episode 1 uses
                // 6.
                Singleton<TowerManager>.Instance.TutorialSetting(7);
            }
            break;
            case "SetUnit6": {
                Singleton<TowerManager>.Instance.TutorialSetting(6);
            }
            break;
            case "OpenNormalMode": {
                Singleton<UIManager>.Instance.ActivePopUp("NormalModeWindow");
            }
            break; 
            case "StageStart": {
                // The selected stage is read from NormalModeWindow before the next line closes
                // that window.
                Singleton<UIManager>.Instance.ExportUI("ReadyGo").GetComponent<ReadyGoUI>().ReadyGoStart(Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().SelectItem);
                Singleton<UIManager>.Instance.DeActivePopUp("NormalModeWindow");
            }
            break;
            case "OpenQuestWindow": {
                Singleton<UIManager>.Instance.ActivePopUp("QuestWindow");
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().InitWindow();
            }
            break;
            case "RewardQuest": {
                // Rewards the current quest item before DeleteItem runs, then closes the quest
                // window.
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().CurrentItem.RewardItem();
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().DeleteItem();
                Singleton<UIManager>.Instance.DeActivePopUp("QuestWindow");
            }
            break;
            case "OpenMaterialInventory": {
                Singleton<UIManager>.Instance.ActivePopUp("MaterialInventoryWindow");
            }
            break;
            case "PickItem": {
                // Uses index 1, the second material item, so the list needs at least two entries.
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().PickItem(Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().ItemList[1]);
            }
            break;
            case "UseItem": {
                Singleton<UIManager>.Instance.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>().UseItem();
                Singleton<UIManager>.Instance.DeActivePopUp("MaterialInventoryWindow");
            }
            break;
        }
    }

    /// <summary>
    /// Starts the given episode without changing CurrentEp, so a caller that wants Click to follow
    /// this episode must set CurrentEp to the same index.
    /// </summary>
    public void TutorialStart(int epNumber) {
        _epList[epNumber].StartEpisode();
    }

    
}

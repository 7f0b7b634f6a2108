/*
 * Runs tutorial episode 0 from start to finish through the dialogue box and the pointer. The
 * constructor builds the UI tree the tutorial drives: the unit inventory with 31 unit prefabs,
 * tower places, the status and wave windows, the ready/go intro, the normal-mode stage window and
 * the dialogue panel. It then initializes the tutorial manager last. Talk checks each line, and
 * the test checks the effect of each pointer tap: opening the inventory, placing the unit, opening
 * the stage window, and finally starting wave 1.
 */
using System.Linq;
using BitBenderGames;
using UnityEngine;
using Xunit;

public class TutorialTests : EconomyScene
{
    private readonly UnitInventory _units;
    private readonly GameObject _dialogue;
    private readonly GameObject _point;

    public TutorialTests()
    {
        var root = GameObject.Find("UI Root");
        At(root, "1. InGameEffect - Panel");
        At(Make("2. BG - Panel"), "Top UI/Right");
        // The effect pool is initialized after its panel exists and before any managers that spawn
        // effects.
        Singleton<EffectPoolManager>.Instance.InitEffectManager();
        _units = Units(Enumerable.Range(0, 31).ToArray());
        var place = Off("TowerPlace", typeof(TowerPlace));
        At(place, "Select");
        Resources.Put("Tower/TowerPlace", place);
        // The tower manager creates its places from the TowerPlace prefab stored just above, so
        // the prefab is stored first.
        Singleton<TowerManager>.Instance.InitTowerManager();
        StatusWindowUi();
        Ui.AddUI(Off("WaveBoard", typeof(WaveBoard)), "WaveBoard");
        // The monster manager must have found the right-hand top UI built above.
        Assert.NotNull(Singleton<MonsterManager>.Instance.RightUI);
        ReadyGo();
        NormalModeWindow();

        Make("6. Panel - Tutorial", null, typeof(UIPanel));
        var panel = Make("7. Panel - Dialogue");
        _point = At(panel, "Sprite - Point", typeof(UISprite), typeof(BoxCollider), typeof(TutorialClick));
        At(panel, "Sprite - BG", typeof(UISprite));
        At(panel, "TutorialCol", typeof(TutorialCollider));
        _dialogue = Off("Dialogue2", typeof(DialogueUI));
        foreach (var p in new[] { "Label - Explan", "LeftUI/Label", "Label - Click" }) At(_dialogue, p, typeof(UILabel));
        foreach (var p in new[] { "LeftUI/Sprite - Char", "Sprite - UpArr", "Sprite - RightArr", "Sprite - LeftArr", "Sprite - DownArr" })
            At(_dialogue, p, typeof(UISprite));
        _dialogue.transform.parent = panel.transform;
        _dialogue.SetActive(true);
        Ui.AddUI(_dialogue, "Dialogue2");
        // Initialized last, so the manager finds the dialogue and point objects already
        // registered.
        Singleton<TutorialManager>.Instance.InitTutorialManager();
    }

    private void ReadyGo()
    {
        var ready = Off("ReadyGo", typeof(ReadyGoUI));
        At(ready, "Ready/Sprite - Main", typeof(TweenScale), typeof(TweenAlpha));
        At(ready, "Ready/Sprite - Deco1", typeof(TweenRotation), typeof(TweenAlpha));
        At(ready, "Ready/Sprite - Deco2", typeof(TweenRotation), typeof(TweenAlpha));
        At(ready, "Go/Sprite - Main", typeof(TweenAlpha));
        ready.SetActive(true);
    }

    private void NormalModeWindow()
    {
        MaterialPrefab(0);
        MaterialPrefab(6);
        var item = Off("NormalModeItem", typeof(NormalModeItem));
        At(item, "Label - Stage", typeof(UILabel));
        At(item, "Label - StageName", typeof(UILabel));
        At(item, "Sprite - Mon", typeof(UISprite));
        Resources.Put("UI/Prefabs/NormalModeItem", item);

        var window = Off("NormalModeWindow", typeof(NormalModeWindow));
        foreach (var p in new[] { "Normal", "Hard", "Nightmare", "Special" }) At(window, "Panel - " + p + "/ItemTable", typeof(UITable));
        foreach (var p in new[] { "Left/MonsterMainInfo/Label - Name", "Left/MonsterDetailInfo/Label - Hp", "Left/MonsterDetailInfo/Label - MoveSpeed",
                     "Left/MonsterDetailInfo/Label - AtkDmg", "Right/Difficulty/RLBtn/Label - Level", "Right/RepeatCnt/RLBtn/Label - Cnt", "Right/Cost/Label - Cost" })
            At(window, "Side/" + p, typeof(UILabel));
        At(window, "Side/Left/MonsterMainInfo/Sprite - Main", typeof(UISprite));
        At(window, "Side/Right/Cost/Sprite - Cost", typeof(UISprite));
        At(window, "Select");
        for (int i = 1; i <= 4; i++)
        {
            var slot = At(window, "Side/Left/DropItemList/Slot" + i, typeof(ToolTipObject));
            At(slot, "Sprite - Item", typeof(UISprite));
            At(slot, "Label - Cnt", typeof(UILabel));
        }
        window.SetActive(true);
        Ui.AddUI(window, "NormalModeWindow");
    }

    private string Speech { get { return Text(_dialogue, "Label - Explan"); } }

    private void Talk(string line)
    {
        // The first click completes a line still being typed, and the second moves on; while
        // typing the label holds only a prefix of the line.
        Click(_dialogue);
        Assert.Equal(line, Speech);
        Click(_dialogue);
    }

    [Fact]
    public void EpisodeZeroStepsThroughItsDialoguesAndButtonsRunningEachActionAndEnds()
    {
        var tutorial = Singleton<TutorialManager>.Instance;
        var touch = Camera.main.GetComponent<MobileTouchCamera>();
        tutorial.TutorialStart(0);
        // The starter unit is added so the tutorial has a unit to pick and place.
        _units.AddItem(0, 0, "NormalTower", 0);
        Frames(10);
        // Camera touch control is off while the tutorial runs.
        Assert.True(tutorial.Tutorialing && !touch.enabled);
        Assert.True(Ui.ExportUI("WaveBoard").GetComponent<WaveBoard>().Tutorial);
        Assert.True(Speech.Length > 0 && Speech.Length < 8 && "안녕하세요 ㅎㅎ".StartsWith(Speech));

        Talk("안녕하세요 ㅎㅎ");
        Talk("이 겜 하는법 알려드릴게요");
        Talk("일단 유닛부터 뽑아야 됨..ㅋ");
        Assert.True(_point.activeSelf && _dialogue.transform.Find("Sprite - DownArr").GetComponent<UISprite>().enabled);
        // The pointer moves onto the inventory button, with its size set to 110.
        Assert.Equal(new Vector3(-420, -308, 0), _point.transform.localPosition);
        Assert.Equal(110, _point.GetComponent<UISprite>().width);
        Click(_dialogue);
        Click(_dialogue);
        Assert.Equal("유닛 보관함을 클릭 해주세요", Speech);

        Click(_point);
        Assert.True(Ui.ExportUI("UnitInventory").activeSelf);
        Click(_point);
        Assert.Same(_units.ItemList[0].BaseObj, _units.SelectTower());
        Click(_point);
        Assert.Equal("SETTING", Singleton<TowerManager>.Instance.GetTowerState());
        Assert.False(Ui.ExportUI("UnitInventory").activeSelf);
        Click(_point);
        // The fourth tap puts unit 0 on place 7. This empties the inventory and saves the place as
        // "0_0_NormalTower_0".
        Assert.Equal(0, Singleton<TowerManager>.Instance.GetTPList()[7].MyTower.GetComponent<BaseTower>().TowerNumber);
        Assert.Empty(_units.ItemList);
        Assert.Equal("0_0_NormalTower_0", PlayerPrefs.GetString("TowerPlace7"));

        Talk("이제 유닛도 뽑았으니 한따까리 하러 가즈아~~");
        Click(_point);
        Assert.True(Ui.ExportUI("NormalModeWindow").activeSelf);
        Click(_point);
        Click(_point);
        Assert.True(tutorial.Tutorialing);
        // The last tap ends the episode: the tutorial moves to episode 1, touch is restored, the
        // tutorial UI is removed and stage 1 starts its wave with the ready intro.
        Click(_point);

        Assert.False(tutorial.Tutorialing);
        Assert.Equal(1, tutorial.CurrentEp);
        Assert.True(touch.enabled);
        Assert.False(_dialogue.activeSelf || _point.activeSelf || GameObject.Find("6. Panel - Tutorial") != null);
        Assert.False(Ui.ExportUI("NormalModeWindow").activeSelf);
        Assert.Equal("WAVE", Singleton<MonsterManager>.Instance.GetStageState());
        Assert.Equal(1, Singleton<MonsterManager>.Instance.CurrentStage);
        Assert.True(GameObject.Find("ReadyGo").transform.Find("Ready").gameObject.activeSelf);
        NoErrors();
    }
}

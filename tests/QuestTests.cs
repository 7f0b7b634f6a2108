using UnityEngine;
using Xunit;

public class QuestTests : EconomyScene
{
    private GameObject _window;
    private GameObject _claim;
    private QuestManager Quests { get { return Singleton<QuestManager>.Instance; } }
    private QuestWindow Window { get { return _window.GetComponent<QuestWindow>(); } }

    public QuestTests() { Build(); }

    private void Build()
    {
        var row = Off("QuestItem", typeof(QuestItem));
        foreach (var p in new[] { "Main/Label - Explan", "Main/ComplateBar/Label - Cnt", "Main/Label" }) At(row, p, typeof(UILabel));
        At(row, "Main/ComplateBar/Sprite - Bar", typeof(UISprite));
        Resources.Put("UI/Prefabs/QuestItem", row);

        _window = Off("QuestWindow", typeof(QuestWindow));
        At(_window, "Side/Reward/Btn/Label - Empty", typeof(UILabel));
        _claim = _window.transform.Find("Side/Reward/Btn").gameObject;
        Set(_claim.AddComponent<QuestBtn>(), "_type", 4);
        Set(At(_window, "TopSlot/DayQuestBtn/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<QuestBtn>(), "_type", 2);
        Set(At(_window, "TopSlot/MainQuestBtn/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<QuestBtn>(), "_type", 3);
        At(_window, "1. Panel - Main/ItemTable", typeof(UITable));
        At(_window, "2. Panel - DayDay/ItemTable", typeof(UITable));
        for (int i = 1; i <= 2; i++)
        {
            var slot = At(_window, "Side/Reward/ItemSlot/Slot" + i, typeof(ToolTipObject));
            At(slot, "Sprite - Item", typeof(UISprite));
            At(slot, "Label - Cnt", typeof(UILabel));
        }
        At(_window, "SelectSquare");
        _window.SetActive(true);
        Ui.AddUI(_window, "QuestWindow");
        Click(Make("QuestBtn", null, typeof(QuestBtn)));
    }

    private QuestItem Row(string list, string key) { return Window.QuestDic[list].Find(q => q.KeyValue == key); }

    private void Claim(string list, string key)
    {
        Click(Row(list, key).gameObject);
        Click(_claim);
        Frames(2);
    }

    [Fact]
    public void MainQuestsFollowStageClearsAndPayOnceWhenClaimed()
    {
        Quests.StageClear(0, 1);
        Quests.StageClear(3, 4);
        Quests.StageClear(3, 1);

        Click(Row("Main", "M_2Stage").gameObject);
        Assert.False(_claim.activeSelf);
        Assert.Equal("0 / 3", Text(Row("Main", "M_2Stage").gameObject, "Main/ComplateBar/Label - Cnt"));

        Claim("Main", "M_1Stage");
        Claim("Main", "M_4Stage");

        Assert.Equal(1, Held(3));
        Assert.Equal(50, Data.MyGem);
        Assert.Null(Row("Main", "M_1Stage"));
        Assert.Null(Row("Main", "M_4Stage"));
        Assert.Equal(18, Window.QuestDic["Main"].Count);
        Assert.Same(Window.QuestDic["Main"][0], Window.CurrentItem);
        Assert.True(Quests.StageClearCheck[0] && Quests.StageClearCheck[3]);
        NoErrors();
    }

    [Fact]
    public void DailyQuestsCountStagesKillsAdsAndRaidsAndResetOnANewDay()
    {
        Quests.DayQuestList[(int)QuestManager.DayQuest.StageClear] += 10;
        Quests.DayQuestList[(int)QuestManager.DayQuest.MonsterKill] += 200;
        Quests.DayQuestList[(int)QuestManager.DayQuest.RaidBossKill] += 4;
        Quests.DayQuestList[(int)QuestManager.DayQuest.AdView] += 1;
        Click(_window.transform.Find("TopSlot/DayQuestBtn").gameObject);

        Assert.Equal("Complate", Text(Row("DayDay", "StageCnt").gameObject, "Main/ComplateBar/Label - Cnt"));
        Assert.Equal("1 / 5", Text(Row("DayDay", "AdCnt").gameObject, "Main/ComplateBar/Label - Cnt"));
        Click(Row("DayDay", "RaidCnt").gameObject);
        Assert.False(_claim.activeSelf);
        Claim("DayDay", "StageCnt");
        Claim("DayDay", "KillCnt");
        Assert.Equal(100, Held(2));
        Assert.Equal(50, Data.MyGem);
        Assert.Equal(2, Window.QuestDic["DayDay"].Count);

        Quests.InitDayQuest();
        Frames(1);

        Assert.Equal(new[] { 0, 0, 0, 0 }, Quests.DayQuestList);
        Assert.DoesNotContain(true, Quests.DayQuestClearCheck);
        Assert.Equal(4, Window.QuestDic["DayDay"].Count);
        Assert.Equal(4, _window.transform.Find("2. Panel - DayDay/ItemTable").childCount);
        Assert.Equal("0 / 10", Text(Row("DayDay", "StageCnt").gameObject, "Main/ComplateBar/Label - Cnt"));
        NoErrors();
    }

    [Fact]
    public void ClaimedQuestsAndProgressAreSavedAndLoaded()
    {
        Quests.StageClear(0, 1);
        Quests.StageClear(1, 2);
        Quests.DayQuestList[(int)QuestManager.DayQuest.MonsterKill] += 200;
        Claim("Main", "M_1Stage");
        Click(_window.transform.Find("TopSlot/DayQuestBtn").gameObject);
        Claim("DayDay", "KillCnt");
        Quests.SaveQuestInfo();
        PlayerPrefs.Save();

        EngineLoop.Restart();
        Scene();
        Build();
        Quests.LoadQuestInfo();
        Frames(1);

        Assert.Null(Row("Main", "M_1Stage"));
        Assert.Null(Row("DayDay", "KillCnt"));
        Assert.Equal(19, Window.QuestDic["Main"].Count);
        Assert.Equal(3, Window.QuestDic["DayDay"].Count);
        Assert.Equal(2, Quests.StageClearList[1]);
        Assert.Equal(200, Quests.DayQuestList[1]);
        Window.InitWindow();
        Assert.Equal("2 / 3", Text(Row("Main", "M_2Stage").gameObject, "Main/ComplateBar/Label - Cnt"));
        NoErrors();
    }
}

/*
 * Checks that game state written through PlayerData, the inventories, the tower manager and the
 * quest manager is loaded again after a restart. Each test starts the game, changes state, saves
 * (through explicit save calls, PlayerPrefs.Save, or what the quit/pause/restart path does), then
 * restarts and reads the values back. The first launch is also covered: it begins the tutorial
 * with a single starter unit. The static helpers find the unit and material inventories by their
 * UI names after each restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveLoadTests : MainSceneSetup
{
    /// <summary>
    /// Looked up again on every access, because a restart replaces the scene objects.
    /// </summary>
    private static UnitInventory Units { get { return UI.ExportUI("UnitInventory").GetComponent<UnitInventory>(); } }
    private static MaterialInventoryWindow Materials { get { return UI.ExportUI("MaterialInventoryWindow").GetComponent<MaterialInventoryWindow>(); } }
    private static TowerPlace Place(int i) { return Singleton<TowerManager>.Instance.GetTPList()[i]; }

    [Fact]
    public void FirstLaunchStartsTheTutorialWithOneUnitAndALaterLaunchLoadsAndRefillsHp()
    {
        StartGame();

        Assert.True(Singleton<TutorialManager>.Instance.Tutorialing);
        Assert.Equal("NormalTower", Units.ItemList.Single().BaseObj.GetClassName());
        // This flag is what makes the next start skip the tutorial.
        Assert.Equal(1, PlayerPrefs.GetInt("_startgame"));

        Data.MyPlusHp = 5;
        // The damage and the extra HP bonus are set before the quit; after restarting, the HP
        // label still reads full, which shows life is refilled on load rather than restored.
        UI.ExportUI("PlayerHp").GetComponent<PlayerHp>().SetDamage(20);
        Data.MyGold = 700;
        QuitAndRestart();

        Assert.False(Singleton<TutorialManager>.Instance.Tutorialing);
        Assert.Single(Units.ItemList);
        Assert.Equal(700UL, Data.MyGold);
        Assert.Equal("700", GameObject.Find("MyGold").transform.GetChild(2).GetComponent<UILabel>().text);
        Assert.Equal("30 / 30", GameObject.Find("MyHP").transform.Find("Label - Value").GetComponent<UILabel>().text);
        Assert.False(UI.ExportUI("Option Window").activeSelf);
        Assert.Empty(Errors());
    }

    [Fact]
    public void SavedPlayerDataIsWhatTheNextStartLoads()
    {
        StartGame();
        Data.MyGold = 12345;
        Data.MyGem = 67;
        Data.MyStatDmg = 4;
        Data.MyPlusInventoryCnt = 2;
        Data.MyStatEleWater = 3;
        // Places a MagicTower with number 5, enchant 2 and awaken 1 on place 3, then gives it a
        // potential (7) and a +3 "Rare_2" rune, so every saved tower field is exercised.
        Singleton<TowerManager>.Instance.AddTower(Place(3).gameObject, 5, 2, "MagicTower", 1);
        var placed = Place(3).MyTower.GetComponent<BaseTower>().Ability;
        placed.CreatePoten(7);
        placed.CreateRune();
        placed.SetRune("Rare_2", 3);
        Units.AddItem(9, 4, "RareTower", 2).Ability.CreatePoten(11, true);
        Materials.AddItem(3, 12, false);
        Materials.AddItem(5, 1, false);
        Singleton<QuestManager>.Instance.StageClear(2, 3);
        Singleton<QuestManager>.Instance.DayQuestList[1] = 17;
        Data.MyCurrentStageNumber = 6;

        // The game is paused before the restart, so the save is expected to come from the pause
        // path.
        EngineLoop.Pause(true);
        Restart();

        Assert.Equal(12345UL, Data.MyGold);
        Assert.Equal(67, Data.MyGem);
        Assert.Equal(new[] { 4, 2, 3 }, new[] { Data.MyStatDmg, Data.MyPlusInventoryCnt, Data.MyStatEleWater });
        var tower = Place(3).MyTower.GetComponent<BaseTower>();
        Assert.Equal(new object[] { 5, "MagicTower", 2, 1 }, new object[] { tower.TowerNumber, tower.GetClassName(), tower.Ability.EnchantCnt, tower.Ability.AwakenCnt });
        Assert.Equal(7, tower.Ability.GetPotenList().Single().SerialNumber);
        Assert.Equal(("Rare_2", 3), (tower.Ability.ItemList.Single().SpriteName, tower.Ability.ItemList.Single().EnchantCnt));
        var unit = Units.ItemList.Select(u => u.BaseObj).Single(u => u.TowerNumber == 9);
        Assert.Equal(new object[] { "RareTower", 4, 2, 11 }, new object[] { unit.GetClassName(), unit.Ability.EnchantCnt, unit.Ability.AwakenCnt, unit.Ability.GetPotenList().Single().SerialNumber });
        // Materials come back in the order they were added, each with its count.
        Assert.Equal(new[] { "3:12", "5:1" }, Materials.ItemList.Select(m => m.Item.SerialNumber + ":" + m.Item.ItemCnt));
        Assert.Equal(3, Singleton<QuestManager>.Instance.StageClearList[2]);
        Assert.Equal(17, Singleton<QuestManager>.Instance.DayQuestList[1]);
        Assert.Equal(6, Data.MyCurrentStageNumber);
        Assert.Empty(Errors());
    }

    [Fact]
    public void GoldAndGemsSetThroughTheirSettersAndWrittenByPlayerPrefsSaveAloneAreLoadedAtTheNextStart()
    {
        StartGame();
        Data.MyGold = 4321;
        Data.MyGem = 89;

        // Only PlayerPrefs.Save is called here, so gold and gems must already have been written to
        // PlayerPrefs by their setters.
        PlayerPrefs.Save();
        Restart();

        Assert.Equal(4321UL, Data.MyGold);
        Assert.Equal(89, Data.MyGem);
    }

    [Fact]
    public void ClaimedQuestsStayClaimedAndTheirRowsAreGoneAfterTheNextLoad()
    {
        StartGame();
        Singleton<QuestManager>.Instance.StageClearCheck[0] = true;
        Singleton<QuestManager>.Instance.DayQuestClearCheck[1] = true;
        // The claim flags reach PlayerPrefs only through SavePlayerData, so that call comes before
        // the flush.
        Data.SavePlayerData();
        PlayerPrefs.Save();
        Restart();
        // One frame is allowed for the quest window to build its rows after loading.
        Frames(1);

        var rows = UI.ExportUI("QuestWindow").GetComponent<QuestWindow>().QuestDic;
        // The two claimed quests are missing from their tables after loading, leaving 19 main rows
        // and 3 daily rows.
        Assert.Equal((19, 3), (rows["Main"].Count, rows["DayDay"].Count));
        Assert.True(Singleton<QuestManager>.Instance.StageClearCheck[0] && Singleton<QuestManager>.Instance.DayQuestClearCheck[1]);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AUnitWithoutPotentialsSavedInAReusedSlotLoadsWithoutTheOldOnes()
    {
        StartGame();
        // The potential is saved here into inventory slot 0.
        Units.ItemList[0].BaseObj.Ability.CreatePoten(4, true);
        Data.SaveUnitInventory();
        // Unit 2 is added and the first unit deleted, so unit 2 takes the slot that held the saved
        // potential. Loading must not give unit 2 that stale potential.
        Units.AddItem(2, 0, "NormalTower");
        Units.PickItem(Units.ItemList[0]);
        Units.DeleteItem();
        PlayerPrefs.Save();
        Restart();

        Assert.Equal(2, Units.ItemList.Single().BaseObj.TowerNumber);
        Assert.Empty(Units.ItemList.Single().BaseObj.Ability.GetPotenList());
    }
}

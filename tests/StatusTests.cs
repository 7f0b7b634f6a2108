/*
 * Covers the status window, where stats are bought with gold or gems at a price that grows with
 * level. It also covers the energy display, which reacts to the energy-cap upgrade. The
 * constructor builds the energy widget at 30 energy, registers TowerInfo, builds the status window
 * and clicks its open button, so every test starts with the window open. Entry finds an item's
 * row, switching to the second panel for types listed in EtcTypes.
 */
using BitBenderGames;
using UnityEngine;
using Xunit;

public class StatusTests : EconomyScene
{
    private readonly GameObject _window;
    private readonly GameObject _energy;

    public StatusTests()
    {
        // The widget is built inactive and its starting energy set before activation, so its first
        // update already sees 30.
        _energy = Off("MyEnergy", typeof(MyEnergy));
        At(_energy, "Label - Value", typeof(UILabel));
        At(_energy, "Label - Time", typeof(UILabel));
        Set(_energy.GetComponent<MyEnergy>(), "_currentEnergy", 30);
        _energy.SetActive(true);
        Ui.AddUI(Off("TowerInfo", typeof(TowerInfo)), "TowerInfo");

        _window = StatusWindowUi();
        Frames(1);
        Click(Make("StatusBtn", null, typeof(StatusBtn)));
    }

    private GameObject Entry(int type)
    {
        // A type found in EtcTypes sits on the second panel and is numbered by its position in
        // that array; any other type is numbered by its own value on the first panel.
        int etc = System.Array.IndexOf(EtcTypes, type);
        if (etc >= 0) Click(_window.transform.Find("BtnGroup/EtcBtn").gameObject);
        return _window.transform.Find(etc >= 0 ? "Panel2/ItemTable/StatusItem" + etc : "Panel/ItemTable/StatusItem" + type).gameObject;
    }

    [Fact]
    public void BuyingStatsChargesGoldOrGemsByLevelPushesThemIntoPlacedUnitsAndSaves()
    {
        // A placed unit is registered so that stat purchases must reach its AbilityStat.
        var tower = Make("Tower_1", null, typeof(AbilityStat), typeof(BaseTower));
        Singleton<TowerManager>.Instance.SettingTower.Add(tower);
        Data.MyGold = 12000;
        Data.MyGem = 80;

        var dmg = Entry(0);
        // The price rises 3% a level: 5000, then 5150, then 5304. 12000 gold pays the first two,
        // leaving 1850, so the third click is refused.
        Assert.Equal("5,000", Text(dmg, "Main/Btn/Label - Cost"));
        Click(dmg);
        Click(dmg);
        Click(dmg);
        Assert.Equal("골드가 부족합니다.", Said());
        var gemDmg = Entry(15);
        // The gem version costs 50 at level 0. That leaves 30, short of the 55 the next level
        // costs.
        Click(gemDmg);
        Click(gemDmg);
        Assert.Equal("잼이 부족합니다.", Said());

        Assert.Equal(12000UL - 5000 - 5150, Data.MyGold);
        Assert.Equal(30, Data.MyGem);
        Assert.Equal("5,304", Text(dmg, "Main/Btn/Label - Cost"));
        Assert.Contains("LV 2", Text(dmg, "Main/Label - Explan"));
        Assert.Equal("55", Text(gemDmg, "Main/Btn/Label - Cost"));
        Assert.Equal("+1%", Text(_window, "EtcStat/ATK/Label - Value"));
        Assert.Equal("1,850", Text(GameObject.Find("MyGold"), "Label - Value"));
        var ability = tower.GetComponent<AbilityStat>();
        // Each purchase line adds 0.01 to its multiplier on the placed unit: one level of the gem
        // stat, and one percent from the gold stat.
        Assert.Equal(0.01, ability.GetMultiStat("BaseDamage"), 6);
        Assert.Equal(0.01, ability.GetMultiStat("GemStatus"), 6);
        NoErrors();

        PlayerPrefs.Save();
        EngineLoop.Restart();
        // After the restart only LoadStatus is run, so the bought levels must have been written to
        // PlayerPrefs already.
        Singleton<PlayerData>.Instance.LoadStatus();
        Assert.Equal(2, Singleton<PlayerData>.Instance.MyStatDmg);
        Assert.Equal(1, Singleton<PlayerData>.Instance.MyGemDmg);
    }

    [Fact]
    public void TheEnergyUpgradeBoughtInTheStatusWindowRaisesTheEnergyCapShownAndCharges()
    {
        // Energy regeneration runs on the server clock stubbed here.
        ServerClock();
        Data.MyGem = 200;
        Assert.Equal("30 / 30", Text(_energy, "Label - Value"));

        // The first energy-cap level costs all 200 gems and raises the cap from 30 to 31, which
        // starts a refill timer at 3 : 00.
        Click(Entry(13));

        Assert.Equal(1, Data.MyPlusEnergy);
        Assert.Equal(0, Data.MyGem);
        Assert.Equal("30 / 31", Text(_energy, "Label - Value"));
        Assert.Equal("3 : 00", Text(_energy, "Label - Time"));
        // A 100-second frame brings the 180-second timer to 80 seconds, shown as 1 : 20. Two more
        // such frames refill the point, and the timer label is hidden at full energy.
        EngineLoop.Frames(1, 100f);
        Assert.Equal("1 : 20", Text(_energy, "Label - Time"));
        EngineLoop.Frames(2, 100f);
        Assert.Equal("31 / 31", Text(_energy, "Label - Value"));
        Assert.False(_energy.transform.Find("Label - Time").GetComponent<UILabel>().enabled);
        NoErrors();
    }

    [Theory]
    [InlineData(0, "MyStatDmg", "6,719", 600)]
    [InlineData(1, "MyStatSpd", "28,211", 300)]
    [InlineData(3, "MyStatCriPer", "74,012", 300)]
    [InlineData(5, "MyStatEleFire", "77,648", 300)]
    [InlineData(11, "MyPlusGold", "100", 100)]
    [InlineData(13, "MyPlusEnergy", "400", 70)]
    [InlineData(14, "MyPlusRepeatCnt", "300", 15)]
    [InlineData(17, "MyPlusInventoryCnt", "100", 90)]
    public void EachStatIsPricedByItsLevelChargesThePriceShownAndStopsAtItsCap(int type, string stat, string priceAt10, int cap)
    {
        var level = typeof(PlayerData).GetProperty(stat);
        // Funds are set large enough that no price in the table can be refused.
        Data.MyGold = 10000000000000;
        Data.MyGem = 1000000;
        var entry = Entry(type);
        // The level is set through reflection on the named PlayerData property, and UpdateItem
        // refreshes the row, so the price at level 10 can be read without buying ten times.
        level.SetValue(Data, 10);
        _window.GetComponent<StatusWindow>().UpdateItem();
        Assert.Equal(priceAt10, Text(entry, "Main/Btn/Label - Cost"));

        level.SetValue(Data, cap - 1);
        _window.GetComponent<StatusWindow>().UpdateItem();
        long shown = long.Parse(Text(entry, "Main/Btn/Label - Cost").Replace(",", ""));
        // Gold and gems are summed so that the same check holds whichever currency the entry
        // charges.
        long funds = (long)Data.MyGold + Data.MyGem;
        Click(entry);
        Assert.Equal(cap, level.GetValue(Data));
        Assert.Equal(funds - shown, (long)Data.MyGold + Data.MyGem);
        Assert.Contains("최대레벨 : " + cap, Text(entry, "Main/Label - Explan"));

        // A click at the cap is refused and spends nothing.
        Click(entry);
        Assert.Equal("최대레벨 입니다.", Said());
        Assert.Equal(cap, level.GetValue(Data));
        Assert.Equal(funds - shown, (long)Data.MyGold + Data.MyGem);
        NoErrors();
    }

    [Fact]
    public void AnHpUpgradeRefusedForWantOfGemsLeavesLifeAsItWas()
    {
        var hp = Off("MyHP", typeof(PlayerHp));
        At(hp, "Sprite - HP", typeof(UISprite));
        At(hp, "Label - Value", typeof(UILabel));
        hp.SetActive(true);
        // Life is lowered by 10 first, so a wrongly applied upgrade would show as a change from
        // 15.
        hp.GetComponent<PlayerHp>().SetDamage(10);
        var entry = Off("HpPlus", typeof(StatusItem));
        // Type 12 is the HP entry built here by hand, outside the status window.
        Set(entry.GetComponent<StatusItem>(), "_eleType", 12);
        At(entry, "Main/Label - Explan", typeof(UILabel));
        At(entry, "Main/Btn/Label - Cost", typeof(UILabel));
        entry.SetActive(true);
        Data.MyGem = 10;

        Click(entry);

        Assert.Equal("잼이 부족합니다.", Said());
        Assert.Equal(15, hp.GetComponent<PlayerHp>().CurrentLife);
        NoErrors();
    }
}

/*
 * Exercises the store window's three tabs (stone trades, gem-priced units and materials, and
 * rewarded ads) and the refusals when a trade cannot be paid or is over its daily limit. The
 * constructor builds each store row with its type, price and reward, wires the tab buttons,
 * registers the window and opens it. Tab and Buy then click by hierarchy path. Purchases are
 * checked on PlayerData, material counts and the unit inventory, and refusals on the message said.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StoreTests : EconomyScene
{
    private readonly GameObject _store;
    private readonly UnitInventory _units;

    public StoreTests()
    {
        // Material prefabs 100 to 189 exist so that any material a purchase hands out can be
        // created.
        for (int i = 100; i < 190; i++) MaterialPrefab(i);
        // The only unit that can be handed out is number 600.
        _units = Units(600);
        _store = Off("StoreWindow", typeof(StoreWindow));
        Stone(0, 0);
        Stone(1, 1);
        At(Stone(2, 5), "ToolTip", typeof(ToolTipObject));
        // The fourth stone-panel row is a gem item with a reward of 100.
        Configure(At(_store, "1. Panel - Stone/ItemTable/StoreItem3", typeof(GemStoreItem)), "_itemReward", 100);
        Unit(0, 0, 30, 1);
        Unit(1, 1, 50, 0);
        At(Unit(4, 2, 100, 0), "BuyBtn/Label - Cnt", typeof(UILabel));
        var ad = At(_store, "3. Panel - Ad/ItemTable/StoreItem0", typeof(AdStoreItem));
        Set(ad.GetComponent<AdStoreItem>(), "_type", 1);
        At(ad, "BuyBtn/Label", typeof(UILabel));
        // The three tab buttons get the types 2, 3 and 4, which switch the store to its stone,
        // unit and ad panels.
        foreach (var (tab, type) in new[] { ("GemBtn", 2), ("UnitBtn", 3), ("AdBtn", 4) })
            Set(At(_store, "Main/BtnGroup/" + tab + "/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<StoreWindowBtn>(), "_type", type);
        _store.SetActive(true);
        Ui.AddUI(_store, "StoreWindow");
        Click(Make("StoreBtn", null, typeof(StoreWindowBtn)));
    }

    private GameObject Stone(int slot, int type)
    {
        var item = At(_store, "1. Panel - Stone/ItemTable/StoreItem" + slot, typeof(StoneStoreItem));
        Set(item.GetComponent<StoneStoreItem>(), "_type", type);
        return item;
    }

    private GameObject Unit(int slot, int type, int price, int reward)
    {
        var item = At(_store, "2. Panel - Unit/ItemTable/StoreItem" + slot, typeof(UnitStoreItem));
        Set(item.GetComponent<UnitStoreItem>(), "_type", type);
        Configure(item, "_itemPrice", price);
        Configure(item, "_itemReward", reward);
        return item;
    }

    /// <summary>
    /// Prices and rewards are set on the BaseUI component that every store row carries.
    /// </summary>
    private static void Configure(GameObject item, string field, int value)
    {
        Set(item.GetComponent<BaseUI>(), field, value);
    }

    private void Tab(string tab) { Click(_store.transform.Find("Main/BtnGroup/" + tab).gameObject); }
    private void Buy(string item) { Click(_store.transform.Find(item).gameObject); }

    [Fact]
    public void EachTabTradesStonesUnitsTicketsRunesMaterialsGemsAndAds()
    {
        ServerClock();
        // These stocks of materials 2 and 4 are fully spent by the four stone trades; the repeated
        // first trade in between is refused for want of materials.
        Materials.AddItem(2, 200, false);
        Materials.AddItem(4, 3000, false);
        Data.MyGem = 200;

        Tab("GemBtn");
        Buy("1. Panel - Stone/ItemTable/StoreItem0");
        Buy("1. Panel - Stone/ItemTable/StoreItem1");
        Buy("1. Panel - Stone/ItemTable/StoreItem0");
        Assert.Equal("재료가 부족합니다.", Said());
        Buy("1. Panel - Stone/ItemTable/StoreItem2");
        Buy("1. Panel - Stone/ItemTable/StoreItem3");
        Assert.Equal(100000UL, Data.MyGold);
        Assert.Equal(0, Held(2) + Held(4));
        Assert.Equal(600, _units.ItemList.Single().BaseObj.TowerNumber);
        // Gems rise by 25 and by the 100 reward of the fourth row. The gold reaches 100000 and the
        // unit 600 arrives from the same tab.
        Assert.Equal(200 + 25 + 100, Data.MyGem);

        Tab("UnitBtn");
        Assert.False(_store.transform.Find("1. Panel - Stone").gameObject.activeSelf);
        Assert.Equal("10 / 10", Text(_store, "2. Panel - Unit/ItemTable/StoreItem4/BuyBtn/Label - Cnt"));
        Buy("2. Panel - Unit/ItemTable/StoreItem0");
        Buy("2. Panel - Unit/ItemTable/StoreItem1");
        // The three rows cost 30, 50 and 100 gems, so 325 drops to 145. Only the last row counts
        // against the daily limit of 10.
        Buy("2. Panel - Unit/ItemTable/StoreItem4");
        Assert.Equal(1, Held(3));
        Assert.Single(Materials.ItemList, c => c.Item.SerialNumber >= 100 && c.Item.ItemCnt == 1);
        Assert.Equal(15, Held(4));
        Assert.Equal(1, Data.MyDayGemCnt);
        Assert.Equal("9 / 10", Text(_store, "2. Panel - Unit/ItemTable/StoreItem4/BuyBtn/Label - Cnt"));
        Assert.Equal(325 - 30 - 50 - 100, Data.MyGem);

        Tab("AdBtn");
        // Each ad tap needs a prepared finished ad. Together the two taps add 30 gems and count
        // toward daily quest entry 2.
        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Finished);
        Buy("3. Panel - Ad/ItemTable/StoreItem0");
        Advertisement.ReadyForTest("rewardedVideo", ShowResult.Finished);
        Buy("3. Panel - Ad/ItemTable/StoreItem0");
        Assert.Equal(145 + 30, Data.MyGem);
        Assert.Equal(1, Singleton<QuestManager>.Instance.DayQuestList[2]);
        Assert.Equal("1 : 00", Text(_store, "3. Panel - Ad/ItemTable/StoreItem0/BuyBtn/Label"));
        // Two 31-second frames outlast the one-minute cooldown, so the button shows its watch
        // label again.
        EngineLoop.Frames(2, 31f);
        Assert.Equal("시청하기", Text(_store, "3. Panel - Ad/ItemTable/StoreItem0/BuyBtn/Label"));
        NoErrors();
    }

    [Theory]
    [InlineData("GemBtn", "1. Panel - Stone/ItemTable/StoreItem1", 0, 0, "재료가 부족합니다.")]
    [InlineData("GemBtn", "1. Panel - Stone/ItemTable/StoreItem2", 0, 0, "재료가 부족합니다.")]
    [InlineData("UnitBtn", "2. Panel - Unit/ItemTable/StoreItem0", 29, 0, "잼이 부족합니다.")]
    [InlineData("UnitBtn", "2. Panel - Unit/ItemTable/StoreItem1", 49, 0, "재료가 부족합니다.")]
    [InlineData("UnitBtn", "2. Panel - Unit/ItemTable/StoreItem4", 99, 0, "재료가 부족합니다.")]
    [InlineData("UnitBtn", "2. Panel - Unit/ItemTable/StoreItem4", 1000, 10, "일일 횟수 초과")]
    [InlineData("AdBtn", "3. Panel - Ad/ItemTable/StoreItem0", 0, 0, "아직 광고가 준비되지 않았습니다.")]
    public void ATradeShortOfItsPriceRefusesAndTakesNothing(string tab, string item, int gems, int boughtToday, string refusal)
    {
        Materials.AddItem(2, 99, false);
        Materials.AddItem(4, 2999, false);
        Data.MyGem = gems;
        Data.MyDayGemCnt = boughtToday;

        Tab(tab);
        Buy(item);

        Assert.Equal(refusal, Said());
        Assert.Equal(gems, Data.MyGem);
        Assert.Equal(boughtToday, Data.MyDayGemCnt);
        Assert.Equal(new[] { 99, 2999 }, new[] { Held(2), Held(4) });
        // No material was added and no unit was handed out, so a refused trade leaves both
        // inventories untouched.
        Assert.Equal(2, Materials.ItemList.Count);
        Assert.Empty(_units.ItemList);
        NoErrors();
    }
}

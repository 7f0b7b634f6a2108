using System.Linq;
using UnityEngine;
using Xunit;

public class SummonTests : FieldScene
{
    [Fact]
    public void ButtonAndTicketEachPutAUnitInTheInventoryButNotUnderAPopUp()
    {
        var button = Window("TowerSettingButton", typeof(TowerSettingButton), go => Leaves(go, "Label - Cnt"));
        Click(button);
        Click(button);
        Assert.Equal(2, Inventory.ItemList.Count);

        Materials.AddItem(3, 2);
        var ticket = Materials.ItemList[0];
        Ui.ActivePopUp("MaterialInventoryWindow");
        Click(ticket.gameObject);
        Click(Button(typeof(MaterialInventoryWindowBtn), "_type", 2));

        Assert.Equal(3, Inventory.ItemList.Count);
        Assert.Equal(1, ticket.Item.ItemCnt);
        Assert.Equal(3, PlayerPrefs.GetInt("UnitInventoryCnt"));
        for (int i = 0; i < 3; i++)
            Assert.Equal(Inventory.ItemList[i].BaseObj.TowerNumber + "_0_NormalTower_0", Pref("UnitInvSlot" + i));

        Click(button);
        Assert.Equal(3, Inventory.ItemList.Count);
        Assert.Empty(Errors());
    }
}

public class PlaceTests : FieldScene
{
    [Fact]
    public void InventoryUnitsStandOnFreeSlotsSavedUntilTheFieldLimitOrADuplicateRefuses()
    {
        Inventory.AddItem(5, 3, "NormalTower");
        Inventory.AddItem(600, 0, "MagicTower");
        Inventory.AddItem(600, 0, "MagicTower");
        var open = Button(typeof(InventoryBtn), "_type", 0);
        var addTeam = Button(typeof(InventoryBtn), "_type", 5);

        for (int slot = 0; slot < 2; slot++)
        {
            Click(open);
            Click(addTeam);
            Click(Slot(slot));
        }

        var first = Unit(0);
        Assert.Equal(5, first.TowerNumber);
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal("IDLE", first.GetCurrentState());
        Assert.Equal("5_3_NormalTower_0", Pref("TowerPlace0"));
        Assert.Equal("600_0_MagicTower_0", Pref("TowerPlace1"));
        Assert.Single(Inventory.ItemList);
        Assert.Equal(1, PlayerPrefs.GetInt("UnitInventoryCnt"));

        Click(open);
        Click(addTeam);
        Assert.Contains("해당 유닛은 중복설치 할 수 없습니다.", Notices());
        Assert.Equal("IDLE", Towers.GetTowerState());

        for (int slot = 2; slot < 10; slot++) Place(slot, slot);
        Inventory.AddItem(8, 0, "NormalTower");
        Click(Inventory.ItemList[1].gameObject);
        Click(addTeam);
        Assert.Contains("자리없다", Notices());
        Assert.Equal("IDLE", Towers.GetTowerState());
        Assert.Equal(2, Inventory.ItemList.Count);
        Assert.Empty(Errors());
    }
}

public class SelectReturnTests : FieldScene
{
    [Fact]
    public void APlacedUnitShowsItsInfoAndRangeAndGoesBackToTheInventorySaved()
    {
        Place(0, 4);
        var unit = Place(1, 7, 2);
        Click(Slot(1));
        Frames(40);

        var circle = Get<GameObject>(Towers, "_rangeCircle");
        Assert.True(circle.activeSelf);
        Assert.Equal((float)unit.Ability.FixedAtkRange, circle.transform.localScale.x);
        Assert.Equal(unit, Info.SelectedTower);
        Assert.Equal("Unit7", Text(Info.gameObject, "MainInfo/Bottom/Label - TowerName"));
        Assert.Equal("+2", Text(Info.gameObject, "MainInfo/Bottom/Enchant/Label - EnchantCnt"));
        Assert.Equal("121", Text(Info.gameObject, "StatInfo/Stat/ATK/Label - Value"));

        var toInventory = Button(typeof(TowerInfoBtn), "_state", 1);
        Inventory.MaxBoxCnt = 0;
        Click(toInventory);
        Assert.Contains("유닛 인벤토리가 가득 찼습니다.", Notices());
        Assert.Equal(unit, Unit(1));

        Inventory.MaxBoxCnt = 10;
        Click(toInventory);
        Assert.Null(Unit(1));
        Assert.False(unit.gameObject.activeSelf || circle.activeSelf);
        Assert.Equal(7, Inventory.ItemList.Single().BaseObj.TowerNumber);
        Assert.Equal("7_2_NormalTower_0", Pref("UnitInvSlot0"));
        Assert.False(PlayerPrefs.HasKey("TowerPlace1"));
        Assert.Equal("4_0_NormalTower_0", Pref("TowerPlace0"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TappingAnotherUnitMovesTheHighlightToIt()
    {
        var first = Place(0, 4);
        var second = Place(1, 7);
        Click(Slot(0));
        Click(Slot(1));

        Assert.Equal((8, 9), (first.gameObject.layer, second.gameObject.layer));
        Assert.Equal(second, Info.SelectedTower);
    }

    [Fact]
    public void AReturnedUnitKeepsTheStatsItsClassAndAwakeningGive()
    {
        Place(0, 7, 3, "MagicTower", 1);
        Click(Slot(0));
        var stats = new[] { "ATK", "ATK Speed" };
        var shown = stats.Select(s => Text(Info.gameObject, "StatInfo/Stat/" + s + "/Label - Value")).ToArray();

        Inventory.MaxBoxCnt = 10;
        Click(Button(typeof(TowerInfoBtn), "_state", 1));
        Click(Button(typeof(InventoryBtn), "_type", 0));
        Click(Inventory.ItemList.Single().gameObject);

        Assert.Equal(shown, stats.Select(s => Text(Inventory.gameObject, "SelectTowerInfo/StatInfo/Stat/" + s + "/Label - Value")));
        Assert.Empty(Errors());
    }
}

public class SellTests : FieldScene
{
    [Fact]
    public void SellingRemovesTheUnitAndPaysMaterialAndAnEmptyInventoryOpensNoSellWindow()
    {
        Inventory.AddItem(5, 0, "NormalTower");
        Inventory.AddItem(9, 4, "NormalTower");
        PlayerData.Instance.SaveUnitInventory();
        var open = Button(typeof(InventoryBtn), "_type", 0);
        var sell = Button(typeof(InventoryBtn), "_type", 4);
        var yes = Button(typeof(SellBtn), "_type", 0);
        var sellWindow = Ui.ExportUI("SellWindow");

        Click(open);
        for (int sold = 1; sold <= 2; sold++)
        {
            Click(sell);
            Assert.True(sellWindow.activeSelf);
            Click(yes);
            Frames(2);
            Assert.False(sellWindow.activeSelf);
            Assert.Equal(2 - sold, Inventory.ItemList.Count);
            Assert.Equal(40 * sold, Materials.FindItem(2).Item.ItemCnt);
            Assert.Equal(2 - sold, PlayerPrefs.GetInt("UnitInventoryCnt"));
            if (sold == 1) Assert.Equal("9_4_NormalTower_0", Pref("UnitInvSlot0"));
        }

        Click(sell);
        Assert.False(sellWindow.activeSelf);
        Assert.Equal(80, Materials.FindItem(2).Item.ItemCnt);
        Assert.Empty(Errors());
    }
}

public class EnchantTests : FieldScene
{
    private GameObject Window => Ui.ExportUI("EnchantWindow");

    [Fact]
    public void EnchantCostsGoldByClassAndRaisesAttackOnSuccessOnly()
    {
        Data.MyGold = 10000;
        var normal = Place(0, 3);
        var unique = Place(1, 6, 0, "UniqueTower");
        var enchant = Button(typeof(TowerInfoBtn), "_state", 0);
        var yes = Button(typeof(EnchantBtn), "_type", 0);
        var no = Button(typeof(EnchantBtn), "_type", 1);

        Click(Slot(0));
        Click(enchant);
        Assert.Equal("2,400 Gold", Text(Window, "Content/Label - Cost/Detail/Label"));
        Assert.Equal("100 %", Text(Window, "Content/Label - SuccessPer/Detail/Label"));
        Assert.Equal("110(+10)", Text(Window, "Content/Label - Atk/Detail/Label - Next"));
        Click(yes);
        Assert.Equal(7600UL, Data.MyGold);
        Assert.Equal("7600", Pref("_myGold"));
        Assert.Equal(1, normal.Ability.EnchantCnt);
        Assert.Equal(110d, normal.Ability.OriAtkDmg);
        Assert.Equal("110", Text(Info.gameObject, "StatInfo/Stat/ATK/Label - Value"));
        Assert.Contains("[00FF00]+1 강화 성공!!", Notices());
        Click(no);

        Click(Slot(1));
        Click(enchant);
        Assert.Equal("72,000 Gold", Text(Window, "Content/Label - Cost/Detail/Label"));
        Assert.Equal("40 %", Text(Window, "Content/Label - SuccessPer/Detail/Label"));
        double attack = unique.Ability.OriAtkDmg;
        Click(yes);
        Assert.Contains("강화에 필요한 골드가 부족합니다.", Notices());
        Assert.Equal(7600UL, Data.MyGold);

        Data.MyGold = 1000000;
        Click(yes);
        Assert.Equal(928000UL, Data.MyGold);
        Assert.Equal(attack + 102, unique.Ability.OriAtkDmg);
        Assert.Equal("80,000 Gold", Text(Window, "Content/Label - Cost/Detail/Label"));
        Click(yes);
        Assert.Equal(848000UL, Data.MyGold);
        Assert.Equal(1, unique.Ability.EnchantCnt);
        Assert.Equal(attack + 102, unique.Ability.OriAtkDmg);
        Assert.Contains("[FF0000]+2 강화 실패 ㅠㅠ", Notices());
        Assert.Empty(Errors());
    }
}

public class UpgradeTests : FieldScene
{
    [Fact]
    public void UpgradeAtMaxEnchantPaysMaterialRaisesTheClassAddsAPotentialAndSaves()
    {
        var normal = Place(0, 3, 10);
        Place(1, 8, 9, "MagicTower");
        Materials.AddItem(2, 29);
        var upgrade = Button(typeof(TowerInfoBtn), "_state", 2);
        var yes = Button(typeof(UpgradeBtn), "_type", 0);
        var window = Ui.ExportUI("UpgradeWindow");

        Click(Slot(1));
        Click(upgrade);
        Assert.False(window.activeSelf);
        Assert.Contains("[FBFF00]레어[FFFFFF]등급으로 업그레이드는 [0076FF]매직[FFFFFF]등급 [FF8400]10[FFFFFF]강화 달성 시 가능합니다", Notices());

        Click(Slot(0));
        Click(upgrade);
        Assert.True(window.activeSelf);
        Assert.Equal("30", Text(window, "Content/Label - Cost/Detail/Label"));
        Click(yes);
        Assert.Contains("재료가 부족합니다.", Notices());
        Assert.Equal(0, normal.GetClass());

        Materials.AddItem(2, 1);
        Click(upgrade);
        Click(yes);
        Assert.Equal("MagicTower", normal.GetClassName());
        Assert.Equal(0, normal.Ability.EnchantCnt);
        Assert.Single(normal.Ability.GetPotenList());
        Assert.Null(Materials.FindItem(2));
        Assert.Equal("[ 매직 ]", Text(Info.gameObject, "MainInfo/Bottom/Label - TowerClass"));
        Assert.Equal("3_0_MagicTower_0", Pref("TowerPlace0"));
        Assert.Equal(normal.Ability.GetPotenList()[0].SerialNumber + "_", Pref("TowerPlace0Poten"));
        Assert.Equal("8_9_MagicTower_0", Pref("TowerPlace1"));

        var unique = Place(2, 10, 15, "UniqueTower");
        Data.MyGem = 500;
        Click(Slot(2));
        Click(upgrade);
        Assert.Equal("500", Text(window, "Content/Label - Cost/Detail/Label"));
        Assert.Equal("status_gem", window.transform.Find("Content/Label - Cost/Detail/Sprite").GetComponent<UISprite>().spriteName);
        Click(yes);
        Assert.Equal(0, Data.MyGem);
        Assert.Equal("EpicTower", unique.GetClassName());
        Assert.Equal("10_0_EpicTower_0", Pref("TowerPlace2"));
        Assert.Empty(Errors());
    }
}

/*
 * Drives the rune flow end to end through UI clicks on a placed unit: opening item slots,
 * equipping runes from the material bag, enchanting, selling, and the refusals at each limit. The
 * constructor registers the popup windows and the two rune materials and captures each button
 * once, so each test only places a unit, stocks materials and clicks. Costs are read from the open
 * window's cost label. Results are checked on the unit's ability data, on material counts and on
 * the notices shown.
 */
using UnityEngine;
using Xunit;

public class RuneTests : UnitWindowsPlay
{
    /// <summary>
    /// Button objects captured once in the constructor and reused by every test and by Equip.
    /// </summary>
    private readonly GameObject _panel, _openSlot, _slotYes, _use, _setYes, _enchant, _enchantYes, _sell, _sellYes;

    public RuneTests()
    {
        // Each window is registered with the child paths it reads; the ready/go intro also gets a
        // tween on its main "Go" sprite.
        Window<ReadyGoUI>("ReadyGo", r => At(r, "Go/Sprite - Main", typeof(TweenAlpha)), "Ready/Sprite - Main", "Ready/Sprite - Deco1", "Ready/Sprite - Deco2");
        Window<RuneSlotOpenWindow>("RuneSlotOpenWindow", null, "Content/Label - Class/Detail/Label - Current", "Content/Label - Class/Detail/Label - Next",
            "Content/Label - Cost/Detail/Label", "Content/Label - Cost/Detail/Sprite");
        Window<SetItemWindow>("SetItemWindow", null, "Content/Unit/Sprite - Unit", "Content/Unit/Label", "Content/Rune/Sprite - Rune", "Content/Rune/Label");
        Window<RuneEnchantWindow>("RuneEnchantWindow", null, "Content/Label - EnchantCnt/Detail/Label - Current", "Content/Label - EnchantCnt/Detail/Label - Next",
            "Content/Label - Class/Detail/Label - Current", "Content/Label - Class/Detail/Label - Next", "Content/Label - Cost/Detail/Label",
            "Content/Label - Cost/Detail/Sprite", "Content/Sprite - Rune", "Content/Sprite - Rune/Label");
        Window<RuneSellWindow>("RuneSellWindow", null, "Content/Label - Cost/Detail/Label", "Content/Label - Cost/Detail/Sprite", "Content/Sprite - Rune", "Content/Sprite - Rune/Label");
        // Serials 100 and 121 become bag runes with the sprite names "Normal_0" and "Magic_3"; the
        // first test equips both.
        Material(100, false, "Normal_0", true);
        Material(121, false, "Magic_3", true);
        Field();
        _panel = Button<TowerInfoBtn>("ItemSlot", "_state");
        _openSlot = Button<ItemWindowBtn>("OpenSlot", "_type");
        _slotYes = Button<RuneSlotOpenWindowBtn>("Yes");
        _use = Button<MaterialInventoryWindowBtn>("UseItem", "_type");
        _setYes = Button<SetItemWindowBtn>("Yes", "_type");
        _enchant = Button<ItemWindowBtn>("Enchant", "_type");
        _enchantYes = Button<RuneEnchantWindowBtn>("Yes");
        _sell = Button<ItemWindowBtn>("Delete", "_type");
        _sellYes = Button<RuneSellWindowBtn>("Yes", "_btnType", "_type", "info");
    }

    /// <summary>
    /// Reads the cost label shared by the slot-open, enchant and sell windows, so one helper serves
    /// all three.
    /// </summary>
    private static string Cost(string window) { return Text(Ui.ExportUI(window), "Content/Label - Cost/Detail/Label"); }

    /// <summary>The bag's rune picked and used, then the unit's field slot tapped and the fitting confirmed.</summary>
    private void Equip(int serial)
    {
        Click(Ui.ExportUI("MaterialInventoryBtn"));
        Click(Materials.FindItem(serial).gameObject);
        Click(_use);
        // Taps the first tower place, which is where PlaceAndSelect puts the unit, so the rune
        // goes to the selected unit.
        Click(Singleton<TowerManager>.Instance.GetTPList()[0].gameObject);
        Click(_setYes);
    }

    [Fact]
    public void OpeningTwoSlotsAndEquippingTwoRunesFromTheBag()
    {
        var tower = PlaceAndSelect();
        // Material 4 pays for slots. 600 covers both openings (250 then 300), which leaves the 50
        // checked below.
        Materials.AddItem(4, 600, false);
        Materials.AddItem(100, 1, false);
        Materials.AddItem(121, 1, false);
        Click(_panel);

        Click(_openSlot);
        // The price rises with each slot already open: 250 for the second slot, 300 for the third.
        Assert.Equal("250", Cost("RuneSlotOpenWindow"));
        Click(_slotYes);
        Click(_openSlot);
        Assert.Equal("300", Cost("RuneSlotOpenWindow"));
        Click(_slotYes);
        Assert.Equal(2, tower.Ability.ItemSlotCnt);
        Assert.Equal(50, Count(4));

        Equip(100);
        Equip(121);

        Assert.Equal("공격력 룬", tower.Ability.ItemList[0].TitleStr);
        Assert.Equal("치명타 룬", tower.Ability.ItemList[1].TitleStr);
        tower.Ability.UpdateFixedStat();
        Assert.Equal(110d, tower.Ability.FixedAtkDmg, 6);
        Assert.Equal(14d, tower.Ability.FixedCriPer, 6);
        Assert.Null(Materials.FindItem(100));
        Assert.Null(Materials.FindItem(121));
        // Saved as sprite name plus enchant count, so the unequipped "Magic_3" rune at +0 is
        // stored under its slot key as "Magic_3_0".
        Assert.Equal("Magic_3_0", PlayerPrefs.GetString("TowerPlace0ItemSlot1"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void EnchantingChargesTwoHundredPlusFiftyALevelAndSellingReturnsTwoPerGrade()
    {
        // The unit starts with a +0 "Normal_0" rune in its first slot and an empty second slot.
        var tower = PlaceAndSelect("NormalTower", 0, "", "Normal_0_0", "Empty_0_0");
        // Material 6 pays for enchanting. 500 covers +1 (200) and +2 (250), leaving 50. That is
        // short of the 300 a third enchant needs, so it is refused.
        Materials.AddItem(6, 500, false);
        Click(_panel);

        Click(_enchant);
        Assert.Equal("200", Cost("RuneEnchantWindow"));
        Click(_enchantYes);
        Assert.Equal(300, Count(6));
        Assert.Contains("[00FF00]+1 룬 강화 성공!!", Notices());
        // One level adds 0.5 to the fixed attack the rune gives; selling it drops the value back
        // to 100.
        Assert.Equal(110.5d, tower.Ability.FixedAtkDmg, 6);
        Assert.Equal("250", Cost("RuneEnchantWindow"));
        Click(_enchantYes);
        Assert.Equal(50, Count(6));
        Click(_enchantYes);
        Assert.Contains("룬 강화에 필요한 재료가 부족합니다.", Notices());
        Assert.Equal(2, tower.Ability.ItemList[0].EnchantCnt);
        // The enchant window is closed by hand before the sell button is used.
        Ui.DeActivePopUp("RuneEnchantWindow");

        Click(_sell);
        Assert.Equal("2", Cost("RuneSellWindow"));
        Click(_sellYes);
        // Selling returns 2 of material 6, so 50 becomes 52. The slot then reads rune class -1,
        // which is the empty state that the second sell is refused on.
        Assert.Equal(52, Count(6));
        Assert.Equal(-1, tower.Ability.ItemList[0].RuneClass);
        Assert.Equal(100d, tower.Ability.FixedAtkDmg, 6);

        Click(_sell);
        Assert.Contains("강화 하실수 없습니다.", Notices());
        Assert.False(Ui.ExportUI("RuneSellWindow").activeSelf);
    }

    [Fact]
    public void ARuneAtPlusTwentyTakesNoMoreEnchant()
    {
        // The rune starts at +19, one enchant short of the +20 ceiling.
        var tower = PlaceAndSelect("NormalTower", 0, "", "Normal_0_19");
        Materials.AddItem(6, 5000, false);
        Click(_panel);

        Click(_enchant);
        Click(_enchantYes);
        Assert.Equal(20, tower.Ability.ItemList[0].EnchantCnt);
        Assert.False(Ui.ExportUI("RuneEnchantWindow").activeSelf);
        Click(_enchant);

        Assert.Contains("강화 하실수 없습니다.", Notices());
        Assert.False(Ui.ExportUI("RuneEnchantWindow").activeSelf);
        // The one enchant cost 5000 - 3850 = 1150, which matches 200 + 50 × 19. Reaching +20
        // closes the window, and a later enchant tap charges nothing.
        Assert.Equal(3850, Count(6));
    }

    [Fact]
    public void TooFewMaterialsRefuseASlotAndAFullUnitRefusesARune()
    {
        // The unit's only slot is already filled, so the bag rune has nowhere to go.
        var tower = PlaceAndSelect("NormalTower", 0, "", "Normal_0_0");
        // 299 is one short of the 300 a second slot costs on a unit with one slot open.
        Materials.AddItem(4, 299, false);
        Materials.AddItem(100, 1, false);
        Click(_panel);

        Click(_openSlot);
        Assert.Equal("300", Cost("RuneSlotOpenWindow"));
        Click(_slotYes);
        Assert.Contains("재료가 부족합니다.", Notices());
        Equip(100);
        Assert.Contains("아이템을 착용할 수 없습니다.", Notices());

        Assert.Equal(1, tower.Ability.ItemSlotCnt);
        Assert.Equal(299, Count(4));
        Assert.Equal(1, Count(100));
    }

    [Fact]
    public void SixSlotsAreTheMost()
    {
        // Six filled slot entries mean six open slots, and the open-slot tap is refused without
        // showing its window.
        var tower = PlaceAndSelect("NormalTower", 0, "", "Empty_0_0", "Empty_0_0", "Empty_0_0", "Empty_0_0", "Empty_0_0", "Empty_0_0");
        Click(_panel);

        Click(_openSlot);

        Assert.Contains("슬롯을 더이상 개방 할 수 없습니다.", Notices());
        Assert.False(Ui.ExportUI("RuneSlotOpenWindow").activeSelf);
        Assert.Equal(6, tower.Ability.ItemSlotCnt);
    }
}

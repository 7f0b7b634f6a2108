/*
 * Checks the fixed stats an AbilityStat computes from a unit's class, enchant and awakening, from
 * the player's stats and gems, and from potentials, runes and team buffs, and that save strings
 * rebuild placed and inventory units. Several checks read a stat, change one input, then read
 * again and compare. Every reading goes through Stat, which recomputes the fixed stats first. The
 * last test writes PlayerPrefs, saves, restarts the engine loop and loads, so it covers the whole
 * round trip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AbilityStatRulesTests : FieldScene
{
    private static double Stat(AbilityStat a, string stat)
    {
        // Recomputing before each read makes the value reflect inputs changed since the last call;
        // a stat name not matched below, such as "Atk", falls to the attack value.
        a.UpdateFixedStat();
        switch (stat)
        {
            case "Spd": return a.FixedAtkSpd;
            case "Range": return a.FixedAtkRange;
            case "CriPer": return a.FixedCriPer;
            default: return a.FixedAtkDmg;
        }
    }

    [Theory]
    [InlineData("NormalTower", 3, 133, 1.0)]
    [InlineData("MagicTower", 2, 358.75, 1.1)]
    [InlineData("RareTower", 0, 856, 1.25)]
    [InlineData("EpicTower", 21, 31986.9, 1.7)]
    public void ClassAndEnchantSetAttackAndSpeed(string towerClass, int enchant, double attack, double speed)
    {
        var a = Place(0, 3, enchant, towerClass).Ability;
        Assert.Equal(attack, Stat(a, "Atk"), 0.001);
        Assert.Equal(speed, Stat(a, "Spd"), 0.001);
    }

    [Fact]
    public void AwakeningAndGemStatusShareOneMultiplier()
    {
        var a = Place(0, 3, 0, "NormalTower", 2).Ability;
        Assert.Equal(180, Stat(a, "Atk"), 0.001);

        // Going from 180 to 190 with a gem value of 10 means the gem percentage joins the same sum
        // as awakening; multiplying 180 by 1.1 would have given 198.
        Data.MyGemDmg = 10;
        Ui.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
        Assert.Equal(190, Stat(a, "Atk"), 0.001);
    }

    [Fact]
    public void PlayersStatsReachEveryPlacedUnitAndElementBonusOnlyItsElement()
    {
        var fire = Place(0, 3).Ability;
        var water = Place(1, 4).Ability;
        water.SetElement("Water");
        Data.MyStatDmg = 20;
        Data.MyStatRange = 100;
        Data.MyStatCriPer = 50;
        Data.MyStatEleFire = 10;

        Ui.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();

        // Fire's 121 is water's 110 times 1.1, so the fire element bonus multiplies the attack the
        // other stats give, and the water unit gets none of it.
        Assert.Equal(121, Stat(fire, "Atk"), 0.001);
        Assert.Equal(110, Stat(water, "Atk"), 0.001);
        foreach (var a in new[] { fire, water })
        {
            Assert.Equal(11, Stat(a, "Range"), 0.001);
            Assert.Equal(15, Stat(a, "CriPer"), 0.001);
        }
    }

    [Theory]
    [InlineData(0, 0.5f, "Atk", 150)]
    [InlineData(1, 0.5f, "Spd", 1.5)]
    [InlineData(2, 0.2f, "Range", 12)]
    [InlineData(3, 0.5f, "CriPer", 15)]
    [InlineData(14, 5f, "Range", 15)]
    public void APotentialRaisesItsStatUntilItIsDeleted(int statType, float value, string stat, double raised)
    {
        Poten(1, statType, value);
        var a = Place(0, 3).Ability;
        double before = Stat(a, stat);

        a.CreatePoten(1);
        Assert.Equal(raised, Stat(a, stat), 0.001);

        a.DeletePoten();
        Assert.Equal(before, Stat(a, stat), 0.001);
    }

    [Fact]
    public void APotentialTakesBackAllItGaveAndACardsPotentialTakesBackNothing()
    {
        Poten(1, 2, 0.2f);
        // The prefab's second stat is set before placing, so the potential carries both raises,
        // attack 100 to 150 and range 10 to 12, and DeletePoten must take back both.
        Set(((GameObject)Resources.Load("Poten/Poten_1")).GetComponent<StatPoten>(), "_statValue2", 50f);
        var a = Place(0, 3).Ability;
        a.CreatePoten(1);
        Assert.Equal(150, Stat(a, "Atk"), 0.001);
        Assert.Equal(12, Stat(a, "Range"), 0.001);
        a.DeletePoten();
        Assert.Equal(100, Stat(a, "Atk"), 0.001);
        Assert.Equal(10, Stat(a, "Range"), 0.001);

        Poten(2, 17, 30f);
        var card = Inventory.AddItem(9, 1, "RareTower").Ability;
        card.CreatePoten(2, true);
        card.PotenDice();
        // For a potential on an inventory card, made with the true flag, the test expects
        // PotenDice to leave FixedPlusAtkDmg at 0.
        Assert.Equal(0, card.FixedPlusAtkDmg);
    }

    [Fact]
    public void RunesInOpenSlotsRaiseAttackAndSpeedUntilRemoved()
    {
        var a = Place(0, 3).Ability;
        a.CreateRune();
        a.CreateRune();
        a.SetRune("Rare_0", 2);
        a.SetRune("Normal_1", 0);
        Assert.Equal(122, Stat(a, "Atk"), 0.001);
        Assert.Equal(1.12, Stat(a, "Spd"), 0.001);

        a.SetRune("Epic_0", 0);
        // The test expects this SetRune to be refused with the notice; the later return to 100 and
        // 1 shows it added nothing.
        Assert.Contains("슬롯이 부족합니다.", Notices());

        a.DeleteRune();
        Assert.Equal(100, Stat(a, "Atk"), 0.001);
        Assert.Equal(1, Stat(a, "Spd"), 0.001);
    }

    [Fact]
    public void TeamBuffsReachEveryPlacedUnitAndMultiplyWithARune()
    {
        var a = Place(0, 3).Ability;
        var b = Place(1, 4).Ability;
        a.CreateRune();
        a.SetRune("Rare_0", 0);
        var buffs = Singleton<BuffManager>.Instance;

        buffs.AddBuff("AtkDmg", "Rune", 0.1f);
        buffs.AddBuff("AtkSpd", "Rune", 0.5f);
        // Rune and buff multiply: a's 120 with its rune times 1.1 gives 132, where adding 10% of
        // the base would give 130; b has no rune, so 100 becomes 110.
        Assert.Equal(132, Stat(a, "Atk"), 0.001);
        Assert.Equal(110, Stat(b, "Atk"), 0.001);
        Assert.Equal(1.5, Stat(b, "Spd"), 0.001);

        buffs.DeleteBuff("AtkDmg", "Rune", 0.1f);
        buffs.DeleteBuff("AtkSpd", "Rune", 0.5f);
        Assert.Equal(120, Stat(a, "Atk"), 0.001);
        Assert.Equal(1, Stat(b, "Spd"), 0.001);
    }

    [Fact]
    public void PlacedAndInventoryUnitsComeBackFromTheirSaveStrings()
    {
        var unit = Place(0, 3, 4, "MagicTower", 2).Ability;
        unit.CreatePoten(1);
        unit.CreatePoten(4);
        unit.CreateRune();
        unit.SetRune("Rare_0", 2);
        var card = Inventory.AddItem(9, 1, "RareTower").Ability;
        card.CreatePoten(3, true);
        card.CreateRune();
        card.SetRune("Normal_1", 0, true);
        double attack = Stat(unit, "Atk");

        Data.SaveTower(Towers.GetTPList());
        Data.SaveUnitInventory();
        // The values read back below as TowerNumber, EnchantCnt, class and AwakenCnt appear here
        // in that order; each potential's serial number is followed by an underscore, so 1 and 4
        // give "1_4_".
        Assert.Equal("3_4_MagicTower_2", Pref("TowerPlace0"));
        Assert.Equal("1_4_", Pref("TowerPlace0Poten"));
        Assert.Equal("Rare_0_2", Pref("TowerPlace0ItemSlot0"));
        Assert.Equal("9_1_RareTower_0", Pref("UnitInvSlot0"));
        Assert.Equal("3_", Pref("UnitInvSlotPoten0"));
        Assert.Equal("Normal_1_0", Pref("UnitInvSlot0ItemSlot0"));

        // Save writes the in-memory PlayerPrefs store to its file, so the strings checked above
        // are there for the loads after the restart and rebuild.
        PlayerPrefs.Save();
        EngineLoop.Restart();
        Build();
        Data.LoadTower(Towers.GetTPList());
        Data.LoadUnitInventory();

        var placed = Unit(0);
        Assert.Equal(new[] { 3, 4, 2 }, new[] { placed.TowerNumber, placed.Ability.EnchantCnt, placed.Ability.AwakenCnt });
        Assert.Equal("MagicTower", placed.GetClassName());
        Assert.Equal(new[] { 1, 4 }, placed.Ability.GetPotenList().Select(p => p.SerialNumber));
        Assert.Equal(attack, Stat(placed.Ability, "Atk"), 0.001);
        var back = Inventory.ItemList.Single().BaseObj;
        Assert.Equal(new[] { 9, 1 }, new[] { back.TowerNumber, back.Ability.EnchantCnt });
        Assert.Equal("RareTower", back.GetClassName());
        Assert.Equal(3, back.Ability.GetPotenList().Single().SerialNumber);
        Assert.Equal("Normal_1", back.Ability.ItemList.Single().SpriteName);
        Assert.Empty(Errors());
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class MaterialInventoryTests : UnitWindowsPlay
{
    private readonly GameObject _use, _sell;

    public MaterialInventoryTests()
    {
        AllTowers();
        Material(100, false, "Normal_0", true);
        _use = Button<MaterialInventoryWindowBtn>("UseItem", "_type");
        _sell = Button<MaterialInventoryWindowBtn>("SellItem", "_type");
    }

    private static string Label(int serial) { return Text(Materials.FindItem(serial).gameObject, "Label - Cnt"); }

    [Fact]
    public void ItemsAreListedWithTheirCountsAndASummonTicketGivesAUnit()
    {
        Materials.AddItem(3, 2);
        Materials.AddItem(4, 5);
        Materials.AddItem(4, 2);
        var badge = Ui.ExportUI("MaterialInventoryBtn").GetComponent<MaterialInventoryWindowBtn>().NewCnt;
        Assert.True(badge.activeSelf);

        Click(Ui.ExportUI("MaterialInventoryBtn"));
        Assert.False(badge.activeSelf);
        Assert.Equal(new[] { 3, 4 }, Materials.ItemList.Select(i => i.Item.SerialNumber));
        Assert.Equal("2", Label(3));
        Assert.Equal("7", Label(4));

        Click(Materials.FindItem(3).gameObject);
        Assert.Equal("About\n3", Text(Ui.ExportUI("MaterialInventoryWindow"), "ItemExplan/Label - Explan"));
        Click(_use);
        Assert.Equal("1", Label(3));
        Click(_use);

        Assert.Null(Materials.FindItem(3));
        Assert.Equal(2, Units.ItemList.Count);
        Assert.Equal(2, PlayerPrefs.GetInt("UnitInventoryCnt"));
        Assert.Equal("2", GameObject.Find("Unit Inventory Button").transform.Find("NewCnt/Label").GetComponent<UILabel>().text);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ARuneSellsForMaterialSixButOtherMaterialsCannotBeSold()
    {
        Materials.AddItem(100, 2, false);
        Materials.AddItem(4, 5, false);
        Click(Ui.ExportUI("MaterialInventoryBtn"));

        Click(Materials.FindItem(100).gameObject);
        Click(_sell);
        Click(Materials.FindItem(4).gameObject);
        Click(_sell);

        Assert.Equal(1, Count(100));
        Assert.Equal(2, Count(6));
        Assert.Contains("판매 할 수 없는 아이템 입니다.", Notices());
        Assert.Equal(5, Count(4));
    }

    [Fact]
    public void AStackUsedUpOrSoldLeavesNoGapInTheBag()
    {
        foreach (var serial in new[] { 3, 100, 4, 6 }) Materials.AddItem(serial, 1, false);
        Click(Ui.ExportUI("MaterialInventoryBtn"));
        float[] rows() => Materials.ItemList.Select(i => i.transform.localPosition.y).ToArray();

        Click(Materials.FindItem(3).gameObject);
        Click(_use);
        Assert.Equal(new[] { 0f, -100f, -200f }, rows());
        Click(Materials.FindItem(100).gameObject);
        Click(_sell);
        Assert.Equal(new[] { 0f, -100f }, rows());
        Materials.UseItem(4, 1);
        Assert.Equal(new[] { 0f }, rows());
    }
}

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
        Assert.Equal(3, Inventory.ItemList.Select(u => u.BaseObj.TowerNumber).Distinct().Count());

        Click(button);
        Assert.Equal(3, Inventory.ItemList.Count);
    }
}

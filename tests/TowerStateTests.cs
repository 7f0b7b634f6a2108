/*
 * Checks that a tower begins in the DISABLED state and that ActiveTower moves it to IDLE within
 * two frames.
 */
using UnityEngine;
using Xunit;

public class TowerStateTests : Play
{
    [Fact]
    public void PlacedTowerLeavesTheDisabledStateItStartsIn()
    {
        var prefab = Prefab("NormalTower", typeof(Animator), typeof(AbilityStat), typeof(NormalTower));
        var tower = ((GameObject)Object.Instantiate(prefab)).GetComponent<NormalTower>();
        Assert.Equal("DISABLED", tower.GetCurrentState());

        tower.ActiveTower();
        Frames(2);

        Assert.Equal("IDLE", tower.GetCurrentState());
    }
}

/*
 * Tallies the item counts collected during play in one dictionary keyed by item number, where the
 * getters read key 1 as gems and key 0 as gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemManager : Singleton<DropItemManager>
{

    private int _lastGold = 0;
    
    private Dictionary<int,int> _currentGetItemDic = new Dictionary<int,int>();
    public Dictionary<int,int> CurrentGetItemDic{
        get{
            return _currentGetItemDic;
        }
    }

    /// <summary>
    /// Counts accumulate, so AddItem(0, 5) called twice leaves 10 under key 0.
    /// </summary>
    public void AddItem(int number, int cnt)
    {
        if(_currentGetItemDic.ContainsKey(number))
            _currentGetItemDic[number] += cnt;
        else
            _currentGetItemDic.Add(number,cnt);
    }

    public int GetGem()
    {
        int gem = 0;
        // A missing key yields 0 instead of throwing.
        if(_currentGetItemDic.ContainsKey(1))
            gem = _currentGetItemDic[1];

        return gem;
    }

    public ulong GetGold()
    {
        ulong gold = 0;
        if(_currentGetItemDic.ContainsKey(0))
            gold = (ulong)_currentGetItemDic[0];
        return gold;
    }

    public void ClearDic()
    {
        _currentGetItemDic.Clear();
        // Clearing the tally also clears the RewardWindow list.
        Singleton<UIManager>.Instance.ExportUI("RewardWindow").GetComponent<RewardWindow>().ClearList(true);
    }
}

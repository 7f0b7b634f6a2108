/*
 * Global registry of tower buffs. Each stat type maps source keys to amounts, AddBuff and
 * DeleteBuff change one entry, and SetBuff sums each type and pushes the totals into every tower
 * in the setting list. FixedUpdate asks each tower to check its awaken buff and then pushes the
 * totals again on every physics step. InitBuffManager must run first, because it creates the five
 * stat tables, takes the tower list from TowerManager and pools the awaken effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffManager : Singleton<BuffManager>
{
    private Dictionary<string, Dictionary<string, float>> _buffdic = new Dictionary<string, Dictionary<string, float>>();
    private GameObject _awaken;
    private List<GameObject> _settingtower = new List<GameObject>();
    private GameObject _awakenfull;

    public void InitBuffManager()
    {
        // Calling this twice throws, since Dictionary.Add rejects keys that already exist; only
        // these five names are valid types afterwards.
        _buffdic.Add("AtkDmg", new Dictionary<string, float>());
        _buffdic.Add("AtkSpd", new Dictionary<string, float>());
        _buffdic.Add("AtkRange", new Dictionary<string, float>());
        _buffdic.Add("CriPer", new Dictionary<string, float>());
        _buffdic.Add("CriDmg", new Dictionary<string, float>());

        _settingtower = Singleton<TowerManager>.Instance.SettingTower;

        _awaken = Resources.Load("Particle/Prefabs/AwakenEff") as GameObject;
        _awakenfull = Resources.Load("Particle/Prefabs/AwakenEffectFull") as GameObject;

        // Both awaken prefabs are pooled under "NormalEffect" with a count of 10.
        Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", "Awaken", _awaken, 10);
        Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", "AwakenFull", _awakenfull, 10);
    }

    public void AddBuff(string type, string key, float value)
    {
        // A type outside the five tables throws KeyNotFoundException, and a repeated key stacks:
        // adding 0.1 twice under one key stores 0.2.
        if (!_buffdic[type].ContainsKey(key))
        {
            _buffdic[type].Add(key, value);
        }
        else
        {
            _buffdic[type][key] += value;
        }
        SetBuff();
    }

    public void DeleteBuff(string type, string key, float value)
    {
        if (_buffdic[type].ContainsKey(key))
        {
            // An entry is removed once it drops to 0 or below, for example 0.2 minus 0.2; an
            // unknown key is ignored, but the totals are still pushed.
            _buffdic[type][key] -= value;
            if (_buffdic[type][key] <= 0)
            {
                _buffdic[type].Remove(key);
            }
        }
        SetBuff();
    }

    void FixedUpdate()
    {
        // Runs on every physics step, so each tower's awaken check and the full stat push repeat
        // at the fixed timestep.
        for (int i = 0; i <_settingtower.Count;++i)
        {
            _settingtower[i].GetComponent<BaseTower>().Ability.CheckAwakenBuff();
        }
        SetBuff();
    }

    private void SetBuff()
    {
        float temp = 0;
        // Sums every source of one type: AtkDmg entries of 0.1 and 0.3 give 0.4.
        foreach (KeyValuePair<string,float> k in _buffdic["AtkDmg"])
        {
            temp += k.Value;
        }
        for (int j = 0; j < _settingtower.Count; ++j)
        {
            // Damage goes in as a multiplier on BaseDamage, while the other four types go in as
            // plus values; all of them use the source key "BuffManager".
            _settingtower[j].GetComponent<BaseTower>().Ability.AddMultiStat("BaseDamage", "BuffManager", temp);
        }

        temp = 0;
        foreach (KeyValuePair<string, float> k in _buffdic["AtkSpd"])
        {
            temp += k.Value;
        }
        for (int j = 0; j < _settingtower.Count; ++j)
        {
            _settingtower[j].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", "BuffManager", temp);
        }

        temp = 0;
        foreach (KeyValuePair<string, float> k in _buffdic["AtkRange"])
        {
            temp += k.Value;
        }
        for (int j = 0; j < _settingtower.Count; ++j)
        {
            _settingtower[j].GetComponent<BaseTower>().Ability.AddPlusStat("AtkRange", "BuffManager", temp);
        }

        temp = 0;
        foreach (KeyValuePair<string, float> k in _buffdic["CriPer"])
        {
            temp += k.Value;
        }
        for (int j = 0; j < _settingtower.Count; ++j)
        {
            _settingtower[j].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", "BuffManager", temp);
        }

        temp = 0;
        foreach (KeyValuePair<string, float> k in _buffdic["CriDmg"])
        {
            temp += k.Value;
        }
        for (int j = 0; j < _settingtower.Count; ++j)
        {
            _settingtower[j].GetComponent<BaseTower>().Ability.AddPlusStat("CriDmg", "BuffManager", temp);
        }

        for (int j = 0; j < _settingtower.Count; ++j)
        {
            // Fixed stats are recomputed once per tower, after all five totals are in.
            _settingtower[j].GetComponent<BaseTower>().Ability.UpdateFixedStat();
        }
    }
}

/*
 * Keeps pools of inactive effect objects in a two-level dictionary, first by category
 * (NormalEffect, SkillEffect or 2DEffect) and then by effect key, with each category parented
 * under its own container object. InitEffectManager must run first, because it creates the
 * dictionary, the three containers and the preloaded pools. AddEffectDic grows a pool by
 * instantiating copies, and ExportEffect hands out the first inactive copy, cloning a new one when
 * every copy is in use. An object counts as free whenever it is inactive, so deactivating it
 * returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectPoolManager : Singleton<EffectPoolManager>
{
    GameObject _normalEffects;
    GameObject _skillEffects;
    GameObject _2DEffects;
    
    /// <summary>
    /// Maps category name to effect key to pooled objects; categories are added only in
    /// InitEffectManager, so any other typestr makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary <string , Dictionary < string , List<GameObject> > > _effectDic;
    
    [SerializeField]
    GameObject[] _effectPool;
    
    public void AddEffectDic(string typestr,string effKey, GameObject gEffect, int addCnt)
    {
        GameObject addobj = null;
        // Looks for an existing pool under effKey; when found, addCnt more copies are appended and
        // named from the running count, so a pool of 10 grows with the names effKey10, effKey11
        // and so on.
        foreach(KeyValuePair<string, List<GameObject>> keypair in _effectDic[typestr])
        {
            if(keypair.Key == effKey)
            {
                for(int i = 0 ; i < addCnt ; i++)
                {
                    addobj = GameObject.Instantiate<GameObject>(gEffect);
                    addobj.name = effKey + _effectDic[typestr][effKey].Count;
                    addobj.SetActive(false);
                    switch(typestr)
                    {
                    case "NormalEffect" :
                        addobj.transform.parent = _normalEffects.transform;
                        break;
                    case "SkillEffect" :
                        addobj.transform.parent = _skillEffects.transform;
                        break;
                    case "2DEffect" :
                        addobj.transform.parent = _2DEffects.transform;
                        break;
                    }
                    _effectDic[typestr][keypair.Key].Add(addobj);
                }
                // Returning here skips the new-pool path below, where Dictionary.Add would throw
                // on the duplicate key.
                return;
            }
        }
        // First registration for this key: the list starts empty, so the naming count starts at 0.
        _effectDic[typestr].Add(effKey, new List<GameObject>());
        for(int i = 0 ; i < addCnt ; i++)
        {
            addobj = GameObject.Instantiate<GameObject>(gEffect);
            addobj.name = effKey + _effectDic[typestr][effKey].Count;
            addobj.SetActive(false);
            switch(typestr)
            {
            case "NormalEffect" :
                addobj.transform.parent = _normalEffects.transform;
                break;
            case "SkillEffect" :
                addobj.transform.parent = _skillEffects.transform;
                break;
            case "2DEffect" :
                addobj.transform.parent = _2DEffects.transform;
                break;
            }
            _effectDic[typestr][effKey].Add(addobj);
        }
    }
    
    public GameObject ExportEffect(string typestr, string effKey)
    {
        // An unregistered effKey throws KeyNotFoundException here, so every key must be added
        // through AddEffectDic first.
        if(_effectDic[typestr][effKey] != null)
        {
            // An empty pool falls through to return null.
            if(_effectDic[typestr][effKey].Count > 0)
            {
                for(int i = 0 ; i < _effectDic[typestr][effKey].Count ; i++)
                {
                    // The first inactive copy is activated before it is returned, so the caller
                    // receives it already enabled.
                    if(!_effectDic[typestr][effKey][i].activeSelf)
                    {
                        _effectDic[typestr][effKey][i].SetActive(true);
                        return _effectDic[typestr][effKey][i].gameObject;
                    }
                }
                // Every copy is busy, so element 0 is cloned, appended and named by its index;
                // with 50 busy DamageFont copies, the new one is DamageFont50.
                GameObject addobj = GameObject.Instantiate<GameObject>(_effectDic[typestr][effKey][0]);
                _effectDic[typestr][effKey].Add(addobj);
                addobj.name = effKey + (_effectDic[typestr][effKey].Count - 1);
                switch(typestr)
                {
                case "NormalEffect" :
                    addobj.transform.parent = _normalEffects.transform;
                    break;
                case "SkillEffect" :
                    addobj.transform.parent = _skillEffects.transform;
                    break;
                case "2DEffect" :
                    addobj.transform.parent = _2DEffects.transform;
                    break;
                }
                addobj.SetActive(true);
                return addobj;
            }
        }
        return null;
    }
    
    
    public void InitEffectManager()
    {
        _effectDic = new Dictionary<string, Dictionary<string, List<GameObject>>>();
        
        _effectDic.Add("NormalEffect", new Dictionary<string, List<GameObject>>());
        _effectDic.Add("SkillEffect", new Dictionary<string, List<GameObject>>());
        _effectDic.Add("2DEffect", new Dictionary<string, List<GameObject>>());
        
        // The normal and skill containers sit under this manager, while the 2D container goes
        // under a UI panel found by name, so 'UI Root' and its '1. InGameEffect - Panel' child
        // must exist when this runs.
        _normalEffects = new GameObject();
        _normalEffects.name = "NormalEffects";
        _normalEffects.transform.parent = this.gameObject.transform;
        
        _skillEffects = new GameObject();
        _skillEffects.name = "SkillEffect";
        _skillEffects.transform.parent = this.gameObject.transform;
        
        _2DEffects = new GameObject();
        _2DEffects.name = "2DEffects";
        _2DEffects.layer = 5;
        _2DEffects.transform.parent = GameObject.Find("UI Root").transform.Find("1. InGameEffect - Panel").transform;
        _2DEffects.transform.localScale = new Vector3(1,1,1);
        
        AddEffectDic("NormalEffect", "KnockbackSmoke", Resources.Load("Particle/Prefabs/KnockbackSmoke") as GameObject, 10);
        // 2D entries use the loaded prefab's name as their key, so callers look them up by that
        // asset name; the last argument sets the initial pool size (50 damage fonts, 15 HP bars,
        // 10 of each other effect).
        AddEffectDic("2DEffect", Resources.Load("Particle/Prefabs/DamageFont").name, Resources.Load("Particle/Prefabs/DamageFont") as GameObject, 50);
        AddEffectDic("2DEffect", Resources.Load("Particle/Prefabs/GoldFont").name, Resources.Load("Particle/Prefabs/GoldFont") as GameObject, 10);
        AddEffectDic("2DEffect", Resources.Load("Particle/Prefabs/CCFont").name, Resources.Load("Particle/Prefabs/CCFont") as GameObject, 10);
        AddEffectDic("2DEffect", Resources.Load("UI/MonsterHpBar").name, Resources.Load("UI/MonsterHpBar") as GameObject, 15);
        AddEffectDic("NormalEffect", Resources.Load("Particle/Prefabs/GoldBoom").name, Resources.Load("Particle/Prefabs/GoldBoom") as GameObject, 10);
    }
}

/*
 * Tower unit driven by BaseFsm states. Item data such as number, name, class and texts arrives
 * through ItemInit or SettingAbilty, and SettingAbilty also writes enchant and awaken counts into
 * Ability. ActiveTower spawns the tower's buff once, shows or creates a class-specific base prefab
 * under the tower and enters the IDLE state. DeActiveTower destroys the base, label and buff and
 * clears the buffs held in Ability. Awake registers the tower's effect prefabs in the effect pool
 * so that skills can export them by name.
 */
using UnityEngine;
using System;

public class BaseTower : BaseFsm
{
    private bool _notAtk;
    private AbilityStat _oriabil;
    [SerializeField] protected GameObject _eff;
    [SerializeField] protected GameObject _hiteff;
    [SerializeField] protected GameObject _shoteff;
    protected GameObject _tpb;
    [SerializeField] protected GameObject _myTowerPlace;
    [SerializeField] private GameObject _bottom;
    private GameObject _classLabel;
    [SerializeField] private GameObject _buff;
    private GameObject _activeBuff;
    [SerializeField] private string _buffExplan;
    [SerializeField] private string _towerExplan;
    [SerializeField] private float _skillPer;
    public enum AttackType { Non, Dragon, Undead, Magician, Angel, Devil, Snake, Warrior, Animal, Plant }
    [SerializeField] protected AttackType _atkType;
    enum TowerClass { NormalTower, MagicTower, RareTower, UniqueTower, EpicTower }
    [SerializeField] private TowerClass _twClass;
    [SerializeField] protected string _towerName;
    /// <summary>
    /// Defaults to 1 and is exposed read-only through HitCnt.
    /// </summary>
    [SerializeField] private int _hitCnt =1;
    protected bool _attackable;
    [SerializeField] protected float _attTime;
    [SerializeField] private int _towerNumber;

    /// <summary>
    /// Defaults to 1; here it is only stored and exposed through SkillPer2.
    /// </summary>
    [SerializeField]private float _skillPer2 = 1;

    public int HitCnt { get { return _hitCnt; } }
    public bool NotAtk { get { return _notAtk; } set { _notAtk = value; } }

    public GameObject GetEff()
    {
        return _eff;
    }

    public GameObject MyTowerPlace { get { return _myTowerPlace; } set { _myTowerPlace = value; } }

    public string BuffExplan { get { return _buffExplan; } set { _buffExplan = value; } }

    public string TowerExplan { get { return _towerExplan; } set { _towerExplan = value; } }

    public float SkillPer { get { return _skillPer; } set { _skillPer = value; } }
    public float SkillPer2 { get { return _skillPer2; } set { _skillPer2 = value; } }

    public string GetAtkType()
    {
        return _atkType.ToString();
    }

    public void SetAtkType(string str)
    {
        // Enum.Parse matches AttackType names exactly, such as "Dragon", and throws for any string
        // that is not one of them.
        _atkType = (AttackType)Enum.Parse(typeof(AttackType), str);
    }

    public string TowerName { get { return _towerName; } set { _towerName = value; } }

    public void ItemInit(int towerNumber, string towerName, int classNumber, string towerExplan, string buffExplan)
    {
        _towerNumber = towerNumber;
        _towerName = towerName;
        _towerExplan = towerExplan;
        _buffExplan = buffExplan;
        // classNumber goes through SetClass, so values outside 0 to 4 leave the current class
        // unchanged.
        SetClass(classNumber);
    }

    public Vector3 GetAP()
    {
        // Falls back to the tower's own position when no attack point is assigned, so callers get
        // a start point either way.
        if(_AttackPoint != null)
        {
            return _AttackPoint.position;
        }
        else
        {
            return transform.position;
        }
        
    }

    public GameObject GetTPB()
    {
        return _tpb;
    }

    public int TowerNumber { get { return _towerNumber; } set { _towerNumber = value; } }

    public int GetClass()
    {
        return (int)_twClass;
    }

    public string GetClassName()
    {
        return _twClass.ToString();
    }

    public void SetClass(int classNumber)
    {

        // Numbers map to TowerClass in declaration order, 0 for NormalTower up to 4 for EpicTower;
        // any other number is ignored.
        switch (classNumber)
        {
            case 0:
                _twClass = TowerClass.NormalTower;
                break;
            case 1:
                _twClass = TowerClass.MagicTower;
                break;
            case 2:
                _twClass = TowerClass.RareTower;
                break;
            case 3:
                _twClass = TowerClass.UniqueTower;
                break;
            case 4:
                _twClass = TowerClass.EpicTower;
                break;
        }
    }

    public void SettingAbilty(string tc, int enchant, bool createBottom = true, int awakenCnt = 0)
    {
        // The string must match a TowerClass name; an unknown string keeps the old class but is
        // still passed on to AdjustAbility.
        switch (tc)
        {
            case "NormalTower": _twClass = TowerClass.NormalTower; break;
            case "MagicTower": _twClass = TowerClass.MagicTower; break;
            case "RareTower": _twClass = TowerClass.RareTower; break;
            case "UniqueTower": _twClass = TowerClass.UniqueTower; break;
            case "EpicTower": _twClass = TowerClass.EpicTower; break;
        }

        // CreateBottom reads _twClass, so it runs only after the class has been set.
        if (createBottom) CreateBottom();

        Ability.EnchantCnt = enchant;
        Ability.AdjustAbility(tc);
        // AwakenCnt is stored before the multiplier is computed from it: each awakening adds 0.4,
        // so 2 awakenings register 0.8 as the "Awaken" entry of the "GemStatus" multiplier.
        Ability.AwakenCnt = awakenCnt;
        Ability.AddMultiStat("GemStatus", "Awaken", 0.4 * Ability.AwakenCnt);
    }

    public string GetTowerName()
    {
        return _towerName;
    }

    public void InitData()
    {
        // Resets the class to NormalTower and clears the target, and Ability is reset through
        // InitAbility.
        _twClass = TowerClass.NormalTower;
        Ability.InitAbility();
        _attackTarget = null;
    }

    public void CreateBottom()
    {
        // Any existing base is destroyed first, so repeated calls never leave two bases under one
        // tower.
        if (_bottom != null)
        {
            Destroy(_bottom);
            _bottom = null;
        }

        string path = "Texture/Prefabs/";
        switch(_twClass)
        {
            case TowerClass.NormalTower:
                path += "TB-Normal";
                break;
            case TowerClass.MagicTower:
                path += "TB-Magic";
                break;
            case TowerClass.RareTower:
                path += "TB-Rare";
                break;
            case TowerClass.UniqueTower:
                path += "TB-Unique";
                break;
            case TowerClass.EpicTower:
                path += "TB-Epic";
                break;
        }

        // Resources.Load returns null when no prefab exists at the path. The new base is placed
        // 0.2 units above the tower's position.
        _bottom = (GameObject)Instantiate(Resources.Load(path));
        _bottom.transform.position = transform.position + Vector3.up * 0.2f;
    }

    public void ActiveTower()
    {

        // _activeBuff stops a second buff instance from spawning when ActiveTower runs again
        // without DeActiveTower in between.
        if (_buff != null && _activeBuff == null)
        {
            _activeBuff = Instantiate(_buff);
            _activeBuff.GetComponent<BuffSkill>().InitBuffSkill(gameObject, 0f);
            _activeBuff.transform.position = transform.position;
        }

        // An existing base is re-shown rather than rebuilt, so it keeps the prefab of the class it
        // was created for.
        if (_bottom == null)
        {
            CreateBottom();
        }
        else
        {
            _bottom.SetActive(true);
        }


        // The FSM is switched to IDLE and entered before the stats are refreshed with
        // UpdateFixedStat.
        SetCurrentState("IDLE");
        TransToCurrentState();
        Ability.UpdateFixedStat();
    }

    public void DeActiveTower()
    {
        if (_bottom != null)
        {
            Destroy(_bottom);
            _bottom = null;
        }
        if (_classLabel != null)
        {
            Destroy(_classLabel);
            _classLabel = null;
        }
        AttackTarget = null;
        _myTowerPlace = null;

        // The buff is told to deactivate before it is destroyed, and _activeBuff is cleared so the
        // next ActiveTower spawns a fresh one.
        if(_buff != null && _activeBuff != null)
        {
            _activeBuff.GetComponent<BuffSkill>().DeActiveBuff();
            Destroy(_activeBuff);
            _activeBuff = null;
        }

        Ability.ClearBuff();
    }

    void CheckBuff()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        // Each effect prefab is registered under its own name with a count argument of 1: the main
        // effect goes in the "SkillEffect" group, the hit and shot effects in "NormalEffect".
        if (_eff != null)
        {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect", _eff.name, _eff, 1);
        }

        if (_hiteff != null)
        {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _hiteff.name, _hiteff, 1);
        }

        if(_shoteff != null)
        {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _shoteff.name, _shoteff, 1);
        }

        // _oriabil takes the value of _ability as it stands after base.Awake.
        _oriabil = _ability;

        if(_towerExplan != null)
        {
            // A "^" in the serialized text marks a line break, so "Fast^Strong" is shown as two
            // lines.
            if (_towerExplan.Contains("^"))
            {
                _towerExplan = _towerExplan.Replace("^", "\n");
            }
        }
       
    }
}

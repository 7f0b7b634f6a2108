/*
 * Applies one configured stat bonus to a tower and later takes it back. InitPoten binds the
 * component to the BaseTower on the given object and records its number and inventory flag. Unless
 * it is an inventory copy, InitPoten then adds the effect chosen by _statType to the tower's
 * Ability, the player's gold bonuses or the party buffs. DeActivePoten removes that same effect.
 * Most effects are stored under the key _titleStr followed by _potenNumber, so removal rebuilds
 * that key and must run after InitPoten, which sets _parent and _inven.
 */
using UnityEngine;

public class StatPoten : BasePoten {

    /// <summary>
    /// Selects the stat or effect this potential changes. Every member has a case in both InitPoten
    /// and DeActivePoten, so a new member needs both an add branch and a matching remove branch.
    /// </summary>
    enum StatType
    {
        // stat
        AtkDmg,
        AtkSpd,
        AtkRange,
        CriPer,
        CriDmg,
        AllStat,
        FireDmg,WaterDmg,LeafDmg,LightDmg,DarkDmg,NonDmg,
        AtkPlus, SpdPlus, RangePlus, CriPerPlus, CriDmgPlus,
        AtkPlusDmg, AtkMultiDmg,
        AtkUpSpdDown,        
        GoldAmount,
        PartyDmgUp,PartySpdUp,PartyRangeUp,PartyCriPerUp,PartyCriDmgUp,
        FireTrans,WaterTrans,LeafTrans,LightTrans,DarkTrans,NonTrans
    }

    [SerializeField]
    private float _statValue;
    [SerializeField]
    private float _statValue2;
    /// <summary>
    /// Set by InitPoten. When true, InitPoten adds nothing, and DeActivePoten skips the unkeyed
    /// fixed totals, gold and party buffs.
    /// </summary>
    private bool _inven;
    
    [SerializeField]
    private StatType _statType;

    [SerializeField]
    private GameObject _buff;
    /// <summary>
    /// Never read or written.
    /// </summary>
    private GameObject _activeBuff;

    protected override void Awake()
    {
        base.Awake();

        // Assigned after base.Awake, so this is the type in place once Awake returns.
        _potenType = PotenType.STAT;
    }

    /// <summary>
    /// Undoes what InitPoten applied for the current _statType. It reads _parent, so it must not
    /// run before InitPoten. Unlike InitPoten, it does not call UpdateFixedStat afterwards.
    /// </summary>
    public void DeActivePoten()
    {
        

        switch (_statType)
        {
            // stat
            case StatType.AtkDmg:
                // AtkDmg is stored under "BaseDamage", not its enum name, so removal must use the
                // same literal.
                _parent.Ability.DeleteMultiStat("BaseDamage", _titleStr + _potenNumber);
                break;
            case StatType.AtkSpd:
                // For AtkSpd, AtkRange, CriPer and CriDmg, the stat key is the enum name, so
                // ToString() gives "AtkSpd" and so on.
                _parent.Ability.DeleteMultiStat(_statType.ToString(), _titleStr + _potenNumber);
                break;
            case StatType.AtkRange:
                 _parent.Ability.DeleteMultiStat(_statType.ToString(), _titleStr + _potenNumber);
                // AtkRange also added a plus attack entry from _statValue2 under the same key, so
                // both entries are removed.
                _parent.Ability.DeletePlusStat("AtkDmg", _titleStr + _potenNumber);
                break;
            case StatType.CriPer:
                 _parent.Ability.DeleteMultiStat(_statType.ToString(), _titleStr + _potenNumber);
                break;
            case StatType.CriDmg:
                 _parent.Ability.DeleteMultiStat(_statType.ToString(), _titleStr + _potenNumber);
                break;
            case StatType.AllStat:
                // Mirrors the five entries AllStat adds, one multi damage entry and four plus
                // entries, all under one key.
                _parent.Ability.DeleteMultiStat("BaseDamage", _titleStr + _potenNumber);
                _parent.Ability.DeletePlusStat("AtkSpd", _titleStr + _potenNumber);
                _parent.Ability.DeletePlusStat("AtkRange", _titleStr + _potenNumber);                
                _parent.Ability.DeletePlusStat("CriPer", _titleStr + _potenNumber);
                _parent.Ability.DeletePlusStat("CriDmg", _titleStr + _potenNumber);
                break;
            case StatType.FireDmg:
                // Removal is by key alone and does not check the tower's current element.
                _parent.Ability.DeleteMultiStat("FireDamage", _titleStr + _potenNumber); 
                break;
            case StatType.WaterDmg:
                _parent.Ability.DeleteMultiStat("WaterDamage", _titleStr + _potenNumber);
                break;
            case StatType.LeafDmg:
                _parent.Ability.DeleteMultiStat("LeafDamage", _titleStr + _potenNumber);
                break;
            case StatType.LightDmg:
                _parent.Ability.DeleteMultiStat("LightDamage", _titleStr + _potenNumber);
                break;
            case StatType.DarkDmg:
                _parent.Ability.DeleteMultiStat("DarkDamage", _titleStr + _potenNumber);
                break;
            case StatType.NonDmg:
                _parent.Ability.DeleteMultiStat("NonDamage", _titleStr + _potenNumber);
                break;
            case StatType.AtkPlus:
                _parent.Ability.DeletePlusStat("AtkDmg", _titleStr + _potenNumber);
                break;
            case StatType.SpdPlus:
                _parent.Ability.DeletePlusStat("AtkSpd", _titleStr + _potenNumber);
                break;
            case StatType.RangePlus:
                _parent.Ability.DeletePlusStat("AtkRange", _titleStr + _potenNumber);
                break;
            case StatType.CriPerPlus:
                _parent.Ability.DeletePlusStat("CriPer", _titleStr + _potenNumber);
                break;
            case StatType.CriDmgPlus:
                _parent.Ability.DeletePlusStat("CriDmg", _titleStr + _potenNumber);
                break;
            case StatType.AtkPlusDmg:
                // Fixed bonuses are plain running totals with no key. Subtracting the same
                // _statValue cancels the earlier addition, as long as the value has not changed in
                // between; an inventory item never added it.
                if (!_inven)
                    _parent.Ability.FixedPlusAtkDmg -= _statValue;
                break;
            case StatType.AtkMultiDmg:
                // Same running-total removal as AtkPlusDmg, applied to the multiplier total.
                if (!_inven)
                    _parent.Ability.FixedMultiAtkDmg -= _statValue;
                break;
            case StatType.AtkUpSpdDown:
                // Removes both halves of AtkUpSpdDown: the multi damage entry and the plus
                // attack-speed entry.
                _parent.Ability.DeleteMultiStat("BaseDamage", _titleStr + _potenNumber);
                _parent.Ability.DeletePlusStat("AtkSpd", _titleStr + _potenNumber);
                break;
            case StatType.GoldAmount:
                if (!_inven)
                Singleton<PlayerData>.Instance.DeleteAmountGold(_titleStr + _potenNumber, _statValue, false);
                break;
            case StatType.PartyDmgUp:
                if (!_inven)
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkDmg", _titleStr, _statValue);
                break;
            case StatType.PartySpdUp:
                if (!_inven)
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkSpd", _titleStr, _statValue);
                break;
            case StatType.PartyRangeUp:
                if (!_inven)
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkRange", _titleStr, _statValue);
                break;
            case StatType.PartyCriPerUp:
                if (!_inven)
                    Singleton<BuffManager>.Instance.DeleteBuff("CriPer", _titleStr, _statValue);
                break;
            case StatType.PartyCriDmgUp:
                if (!_inven)
                    Singleton<BuffManager>.Instance.DeleteBuff("CriDmg", _titleStr, _statValue);
                break;
            case StatType.FireTrans:
                // Calls ReturnElement on the tower's Ability, then refreshes the status window so
                // it shows the element as it now stands.
                _parent.Ability.ReturnElement();
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                break;
            case StatType.WaterTrans:
                _parent.Ability.ReturnElement();
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                break;
            case StatType.LeafTrans:
                _parent.Ability.ReturnElement();
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                break;
            case StatType.LightTrans:
                _parent.Ability.ReturnElement();
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                break;
            case StatType.DarkTrans:
                _parent.Ability.ReturnElement();
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                break;
            case StatType.NonTrans:
                _parent.Ability.ReturnElement();
                Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                break;
                
        }
    }

    /// <summary>
    /// Binds this potential to a tower and applies its effect. par must carry a BaseTower;
    /// otherwise _parent is null and the first use of _parent.Ability throws. Keys are _titleStr
    /// with potenNumber appended as text, so two potentials with the same title but different
    /// numbers keep separate entries.
    /// </summary>
    public void InitPoten(GameObject par, int potenNumber, bool inven = false)
    {
        _parent = par.GetComponent<BaseTower>();
        _potenNumber = potenNumber;
        // Stored before the early return, so DeActivePoten can see the flag even when nothing was
        // applied.
        _inven = inven;

        // Inventory copies only record their tower and number; they add no bonus and never reach
        // UpdateFixedStat.
        if (inven)
            return;

                switch (_statType)
                {
                    // stat
                    case StatType.AtkDmg:
                        _parent.Ability.AddMultiStat("BaseDamage", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.AtkSpd:
                        _parent.Ability.AddMultiStat(_statType.ToString(), _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.AtkRange:
                         _parent.Ability.AddMultiStat(_statType.ToString(), _titleStr + _potenNumber, _statValue);
                        // AtkRange raises range by a multiplier from _statValue and adds
                        // _statValue2 as a flat attack bonus, both under one key.
                        _parent.Ability.AddPlusStat("AtkDmg", _titleStr + _potenNumber, _statValue2);
                        break;
                    case StatType.CriPer:
                         _parent.Ability.AddMultiStat(_statType.ToString(), _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.CriDmg:
                         _parent.Ability.AddMultiStat(_statType.ToString(), _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.AllStat:
                        // AllStat spreads one value over five stats, with range and crit rate
                        // scaled by 100. With _statValue 0.1, the tower gets multi BaseDamage 0.1,
                        // plus AtkSpd 0.1, plus AtkRange 10, plus CriPer 10 and plus CriDmg 0.1.
                        _parent.Ability.AddMultiStat("BaseDamage", _titleStr + _potenNumber, _statValue);
                        _parent.Ability.AddPlusStat("AtkSpd", _titleStr + _potenNumber, _statValue);
                        _parent.Ability.AddPlusStat("AtkRange", _titleStr + _potenNumber, _statValue * 100);
                        _parent.Ability.AddPlusStat("CriPer", _titleStr + _potenNumber, _statValue * 100);
                        _parent.Ability.AddPlusStat("CriDmg", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.FireDmg:
                        // The element is checked once, here. A tower whose GetElement returns
                        // another name gets nothing from this case.
                        if(_parent.Ability.GetElement() == "Fire")
                            _parent.Ability.AddMultiStat("FireDamage", _titleStr + _potenNumber, _statValue); 
                        break;
                    case StatType.WaterDmg:
                        if (_parent.Ability.GetElement() == "Water")
                            _parent.Ability.AddMultiStat("WaterDamage", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.LeafDmg:
                        if (_parent.Ability.GetElement() == "Leaf")
                            _parent.Ability.AddMultiStat("LeafDamage", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.LightDmg:
                        if (_parent.Ability.GetElement() == "Light")
                            _parent.Ability.AddMultiStat("LightDamage", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.DarkDmg:
                        if (_parent.Ability.GetElement() == "Dark")
                            _parent.Ability.AddMultiStat("DarkDamage", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.NonDmg:
                        if (_parent.Ability.GetElement() == "Non")
                            _parent.Ability.AddMultiStat("NonDamage", _titleStr + _potenNumber, _statValue);
                        break;

                    case StatType.AtkPlus:
                        _parent.Ability.AddPlusStat("AtkDmg", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.SpdPlus:
                        _parent.Ability.AddPlusStat("AtkSpd", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.RangePlus:
                        _parent.Ability.AddPlusStat("AtkRange", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.CriPerPlus:
                        _parent.Ability.AddPlusStat("CriPer", _titleStr + _potenNumber, _statValue); 
                        break;
                    case StatType.CriDmgPlus:
                        _parent.Ability.AddPlusStat("CriDmg", _titleStr + _potenNumber, _statValue);
                        break;
                    case StatType.AtkPlusDmg:
                        // Unkeyed: the amount goes straight into the tower's running total.
                        _parent.Ability.FixedPlusAtkDmg += _statValue;                        
                        break;
                    case StatType.AtkMultiDmg:
                        _parent.Ability.FixedMultiAtkDmg += _statValue;
                        break;
                    case StatType.AtkUpSpdDown:
                        _parent.Ability.AddMultiStat("BaseDamage", _titleStr + _potenNumber, _statValue);
                        // _statValue2 is added as a flat attack-speed amount, so any decrease
                        // comes from its sign.
                        _parent.Ability.AddPlusStat("AtkSpd", _titleStr + _potenNumber, _statValue2);
                        break;
                    case StatType.GoldAmount:
                        // Registers a gold bonus under the keyed name, passing false through to
                        // PlayerData unchanged.
                        Singleton<PlayerData>.Instance.SetAmountGold(_titleStr + _potenNumber, _statValue, false);
                        break;
                    case StatType.PartyDmgUp:
                        // Goes to the shared BuffManager under _titleStr only, so potentials that
                        // share a title also share this name there.
                        Singleton<BuffManager>.Instance.AddBuff("AtkDmg", _titleStr,  _statValue);
                        break;
                    case StatType.PartySpdUp:
                        Singleton<BuffManager>.Instance.AddBuff("AtkSpd", _titleStr, _statValue);
                        break;
                    case StatType.PartyRangeUp:
                        Singleton<BuffManager>.Instance.AddBuff("AtkRange", _titleStr, _statValue);
                        break;
                    case StatType.PartyCriPerUp:
                        Singleton<BuffManager>.Instance.AddBuff("CriPer", _titleStr, _statValue);
                        break;
                    case StatType.PartyCriDmgUp:
                        Singleton<BuffManager>.Instance.AddBuff("CriDmg", _titleStr, _statValue);
                        break;
                    case StatType.FireTrans:
                        // UIManager must be able to export "StatusWindow" with a StatusWindow
                        // component, or the refresh after SetElement throws.
                        _parent.Ability.SetElement("Fire");
                        Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                        break;
                    case StatType.WaterTrans:
                        _parent.Ability.SetElement("Water");
                        Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                        break;
                    case StatType.LeafTrans:
                        _parent.Ability.SetElement("Leaf");
                        Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                        break;
                    case StatType.LightTrans:
                        _parent.Ability.SetElement("Light");
                        Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                        break;
                    case StatType.DarkTrans:
                        _parent.Ability.SetElement("Dark");
                        Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                        break;
                    case StatType.NonTrans:
                        _parent.Ability.SetElement("Non");
                        Singleton<UIManager>.Instance.ExportUI("StatusWindow").GetComponent<StatusWindow>().UpdateStatusWindow();
                        break;
                }

        // Runs once after whichever case was taken, so the tower's Ability updates its fixed stats
        // from what was just added.
        _parent.Ability.UpdateFixedStat();
    }
}

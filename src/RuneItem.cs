/*
 * Holds one rune slot: InitRune records the rune's class, type and slot, derives its base value
 * from the class, applies its bonus and builds the rich-text description. ReSettingRune recomputes
 * and reapplies the bonus after the enchant count changes, DeleteRune withdraws the bonus, and
 * RuneSell clears the slot back to its empty state. Depending on type, a bonus goes to the
 * AbilityStat passed to InitRune (keyed per slot as "RuneSlot" plus the slot number), to the
 * global BuffManager, to PlayerData's gold amount, or straight onto FixedMultiAtkDmg. Each effect
 * is the base value raised by 5% per enchant.
 */
using UnityEngine;

public class RuneItem : BaseUI
{
    /// <summary>
    /// Slot index. It forms the per-slot key "RuneSlot"+number used to add and remove this rune's
    /// AbilityStat entries. RuneSell leaves it untouched, so a caller can still reselect the
    /// emptied slot.
    /// </summary>
    private int _slotNumber;
    /// <summary>
    /// Enchant level; each level adds 5% of the base value, e.g. base 0.2 at 3 enchants gives 0.2 +
    /// 0.2*0.15 = 0.23. InitRune reads it but never sets it, so it must be assigned before InitRune
    /// for the first application to include enchants; RuneSell resets it to 0.
    /// </summary>
    private int _enchantCnt;

    /// <summary>
    /// Base value derived from the class alone, without the enchant bonus.
    /// </summary>
    public double RuneValue
    {
        get { return _value; }
    }
    public int SlotNumber
    {
        get { return _slotNumber; }
        set { _slotNumber = value; }
    }
    public int EnchantCnt
    {
        get { return _enchantCnt; }
        set { _enchantCnt = value; }
    }

    /// <summary>
    /// Class and type of -1 mark an empty slot: InitRune returns early for class -1, and no type
    /// case matches -1, so nothing is applied or removed for it.
    /// </summary>
    private int _runeClass = -1;
    private int _runeType = -1;
    /// <summary>
    /// Empty-slot defaults; RuneSell restores these same two values.
    /// </summary>
    private string _explan = "빈슬롯";
    private string _spriteName = "Empty_0";
    /// <summary>
    /// Stat block of the tower the rune writes into. InitRune sets it and RuneSell sets it to null,
    /// so DeleteRune must run before RuneSell.
    /// </summary>
    private AbilityStat _stat;

    /// <summary>
    /// Base magnitude from the class, in its type's unit: fractions such as 0.15 for multiplier
    /// stats, flat amounts such as 6 for range.
    /// </summary>
    private double _value;

    /// <summary>
    /// Short name, set by InitRune for each known type; RuneSell does not clear it.
    /// </summary>
    private string _titleStr;
    /// <summary>
    /// When true, the global BuffManager buffs (types 5-9) and the gold bonus (type 17) are neither
    /// added nor removed, while the AbilityStat and FixedMultiAtkDmg effects still are.
    /// </summary>
    private bool _inven;

    /// <summary>
    /// Type id 0-17 choosing which stat the rune affects; -1 when the slot is empty.
    /// </summary>
    public int RuneType { get { return _runeType; } }

    public int RuneClass { get { return _runeClass; } }

    public string SpriteName { get { return _spriteName; } }

    public string TitleStr { get { return _titleStr; } }

    public string Explan { get { return _explan; } }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Withdraws the bonus this rune applied, routing by type as InitRune does. AbilityStat entries
    /// are removed by their per-slot key. BuffManager buffs, the gold bonus and FixedMultiAtkDmg
    /// are removed by recomputing the amount from the current _value and EnchantCnt, which cancels
    /// only if these match what was last added. It needs _stat and EnchantCnt, so call it before
    /// RuneSell clears them.
    /// </summary>
    public void DeleteRune()
    {

        // Each removal uses the same Multi or Plus kind and stat name that the add used: Multi for
        // 0 and 10-15, Plus for 1-4.
        switch (_runeType)
        {
            case 0:
                _stat.DeleteMultiStat("AtkBuff", "RuneSlot" + _slotNumber);
                break;
            case 1:
                _stat.DeletePlusStat("AtkSpd", "RuneSlot" + _slotNumber);
                break;
            case 2:
                _stat.DeletePlusStat("AtkRange", "RuneSlot" + _slotNumber);
                break;
            case 3:
                _stat.DeletePlusStat("CriPer", "RuneSlot" + _slotNumber);
                break;
            case 4:
                _stat.DeletePlusStat("CriDmg", "RuneSlot" + _slotNumber);
                break;
            case 5:
                // Skipped for inventory runes, matching InitRune, which never added the buff for
                // them.
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkDmg", "Rune", (float)(_value+(_value*(EnchantCnt * 0.05))));
                }
                break;
            case 6:
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkSpd", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                break;
            case 7:
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkRange", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                break;
            case 8:
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("CriPer", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                break;
            case 9:
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("CriDmg", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                break;
            case 10:
                _stat.DeleteMultiStat("FireDamage", "RuneSlot" + _slotNumber);
                break;
            case 11:
                _stat.DeleteMultiStat("WaterDamage", "RuneSlot" + _slotNumber);
                break;
            case 12:
                _stat.DeleteMultiStat("LeafDamage", "RuneSlot" + _slotNumber);
                break;
            case 13:
                _stat.DeleteMultiStat("LightDamage", "RuneSlot" + _slotNumber);
                break;
            case 14:
                _stat.DeleteMultiStat("DarkDamage", "RuneSlot" + _slotNumber);
                break;
            case 15:
                _stat.DeleteMultiStat("NonDamage", "RuneSlot" + _slotNumber);
                break;
            case 16:
                // Subtracts the full enchanted amount, e.g. base 0.06 at 2 enchants removes 0.06 +
                // 0.006 = 0.066.
                _stat.FixedMultiAtkDmg -= _value + (_value * (EnchantCnt * 0.05));
                break;
            case 17:
                if (!_inven)
                {
                    // Removes the same amount SetAmountGold registered under "Rune".
                    Singleton<PlayerData>.Instance.DeleteAmountGold("Rune", (float)(_value + (_value * (EnchantCnt * 0.05))), false);
                }
                break;
        }
        // Refreshes the tower info panel so the removed bonus shows at once; this also runs for an
        // empty slot and is skipped when no tower is selected.
        if (Singleton<TowerManager>.Instance.SelectedTower != null)
        {
            Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateInfo(Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>());
        }
    }

    /// <summary>
    /// Recomputes _value from the class and reapplies the rune after its enchant count changes.
    /// AbilityStat types call the Add method again under the same per-slot key. Amount-based types
    /// (5-9, 16, 17) first remove the amount for EnchantCnt-1 and then add the one for EnchantCnt,
    /// so each call assumes EnchantCnt rose by exactly one since the last application. The
    /// description is rebuilt without the rank prefix that InitRune puts in front, and the tower
    /// info panel is not refreshed here.
    /// </summary>
    public void ReSettingRune()
    {
        switch (_runeType)
        {
            case 0:
                // Example: class 1 with EnchantCnt 2 gives _value 0.15 and a multiplier of 0.15 +
                // 0.015 = 0.165.
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("AtkBuff", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "공격력 룬\n\n데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 1:
                // Plus-stat types 1-4 reapply as a float under the same key as in InitRune.
                _value = 0.12 + (0.02 * _runeClass);
                _stat.AddPlusStat("AtkSpd", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan = "공격속도 룬\n\n공격속도 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                break;
            case 2:
                _value = 3 + (3 * _runeClass);
                _stat.AddPlusStat("AtkRange", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan = "사거리 룬\n\n사거리 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                break;
            case 3:
                _value = 2 + (2 * _runeClass);
                _stat.AddPlusStat("CriPer", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan = "치명타 룬\n\n치명타 확률 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF]% 증가";
                break;
            case 4:
                _value = 0.04 + (0.04 * _runeClass);
                _stat.AddPlusStat("CriDmg", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan = "치명타피해 룬\n\n치명타 피해 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 5:
                _value = 0.01 + (0.01 * _runeClass);
                // Example for class 0 going from 1 to 2 enchants: _value 0.01, removes 0.01 +
                // 0.0005 = 0.0105 and adds 0.01 + 0.001 = 0.011. Both steps are skipped for
                // inventory runes.
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkDmg", "Rune", (float)(_value + (_value * ((EnchantCnt-1) * 0.05))));
                    Singleton<BuffManager>.Instance.AddBuff("AtkDmg", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan = "모든 유닛 공격력 룬\n\n모든 유닛 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 6:
                // Types 6-9 repeat type 5's remove-then-add swap, each with its own curve and buff
                // name.
                _value = 0.015 + (0.005 * _runeClass);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkSpd", "Rune", (float)(_value + (_value * ((EnchantCnt-1) * 0.05))));
                    Singleton<BuffManager>.Instance.AddBuff("AtkSpd", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                    _explan = "모든 유닛 공격속도 룬\n\n모든 유닛 공격속도 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                break;
            case 7:
                _value = 0.5 + (0.25 * _runeClass);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("AtkRange", "Rune", (float)(_value + (_value * ((EnchantCnt-1) * 0.05))));
                    Singleton<BuffManager>.Instance.AddBuff("AtkRange", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan = "모든 유닛 사거리 룬\n\n모든 유닛 사거리 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                break;
            case 8:
                _value = 0.5 + (0.25 * _runeClass);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("CriPer", "Rune", (float)(_value + (_value * ((EnchantCnt-1) * 0.05))));
                    Singleton<BuffManager>.Instance.AddBuff("CriPer", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan = "모든 유닛 치명타 룬\n\n모든 유닛 치명타 확률 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF]% 증가";
                break;
            case 9:
                _value = 0.01 + (0.005 * _runeClass);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.DeleteBuff("CriDmg", "Rune", (float)(_value + (_value * ((EnchantCnt - 1) * 0.05))));
                    Singleton<BuffManager>.Instance.AddBuff("CriDmg", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan = "모든 유닛 치명타피해 룬\n\n모든 유닛 치명타 피해 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 10:
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("FireDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "불의 룬\n\n불속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 11:
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("WaterDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "물의 룬\n\n물속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 12:
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("LeafDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "풀의 룬\n\n풀속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 13:
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("LightDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "빛의 룬\n\n빛속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 14:
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("DarkDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "어둠의 룬\n\n어둠속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 15:
                _value = 0.1 + (0.05 * _runeClass);
                _stat.AddMultiStat("NonDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan = "무의 룬\n\n무속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                break;
            case 16:
                _value = 0.03 + (0.03 * _runeClass);
                // Only the enchant part moves here: the base amount added by InitRune stays, and
                // each call changes FixedMultiAtkDmg by _value*0.05, e.g. 0.0015 for class 0.
                _stat.FixedMultiAtkDmg -= _value*((EnchantCnt-1)*0.05);
                _stat.FixedMultiAtkDmg += _value * (EnchantCnt * 0.05);
                _explan = "연타의 룬\n\n공격 적중시 추가데미지 + [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]%";
                break;
            case 17:
                _value = 2 + (2 * _runeClass);
                // Gold is swapped the same way, e.g. class 1 (_value 4) going from 1 to 2 enchants
                // removes 4.2 and sets 4.4.
                if (!_inven)
                {
                    Singleton<PlayerData>.Instance.DeleteAmountGold("Rune", (float)(_value + (_value * ((EnchantCnt-1) * 0.05))), false);
                    Singleton<PlayerData>.Instance.SetAmountGold("Rune", (float)(_value + (_value * (EnchantCnt * 0.05))), false);
                }
                _explan = "수확의 룬\n\n골드 획득량 + [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF]% 증가";
                break;
        }

    }

    /// <summary>
    /// Returns the slot to its empty state without withdrawing any bonus, so DeleteRune must be
    /// called first, while _stat and EnchantCnt are still set. _slotNumber, _value, _titleStr and
    /// _inven keep their values.
    /// </summary>
    public void RuneSell()
    {
        _runeClass = -1;
        _runeType = -1;
        _stat = null;
        _explan = "빈슬롯";
        _spriteName = "Empty_0";
        _enchantCnt = 0;
    }

    /// <summary>
    /// Fills the slot and applies the rune's bonus at once. sn is the slot number, rc the class (-1
    /// empty, 0-4 ranked), number the type (0-17) and sprite the icon name; inven marks an
    /// inventory rune whose global buff and gold effects are skipped. The bonus uses whatever
    /// EnchantCnt is already set on this object.
    /// </summary>
    public void InitRune(AbilityStat stat, int sn, int rc, int number, string sprite, bool inven = false)
    {
        _runeClass = rc;
        _runeType = number;
        _spriteName = sprite;
        _slotNumber = sn;
        _stat = stat;
        _inven = inven;
        // The class picks the coloured rank prefix of the description; the bracketed hex tags are
        // NGUI label colour codes, each ended by a switch back to white. Class -1 sets the
        // empty-slot text and returns before any bonus is applied or _titleStr is set.
        switch (_runeClass)
        {
            case -1:
                _explan = "[FFFFFF]빈슬롯[FFFFFF]";
                return;
            case 0:
                _explan = "[FFFFFF][노말] [FFFFFF]";
                break;
            case 1:
                _explan = "[00D5FF][매직] [FFFFFF]";
                break;
            case 2:
                _explan = "[FBFF00][레어] [FFFFFF]";
                break;
            case 3:
                _explan = "[FF7900][유니크] [FFFFFF]";
                break;
            case 4:
                _explan = "[72FF00][에픽] [FFFFFF]";
                break;
        }
        // Each type derives _value from rc and applies it. Its text is appended after the rank
        // prefix, with fractional stats shown times 100 as percentages and flat stats shown as
        // they are.
        switch (_runeType)
        {
            case 0:
                // Example: rc 2 gives 0.1 + 0.05*2 = 0.2; with EnchantCnt 3 the added multiplier
                // is 0.2 + 0.2*0.15 = 0.23, shown as about 23%.
                _value = 0.1 + (0.05*rc);
                stat.AddMultiStat("AtkBuff", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt*0.05)));
                _explan += "공격력 룬\n\n데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05)))*100).ToString()+"[FFFFFF]% 증가";
                _titleStr = "공격력 룬";
                break;
            case 1:
                // Attack speed is a flat plus stat: rc 0 gives 0.12.
                _value = 0.12 + (0.02 * rc);
                stat.AddPlusStat("AtkSpd", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan += "공격속도 룬\n\n공격속도 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                _titleStr = "공격속도 룬";
                break;
            case 2:
                // Flat range bonus: rc 1 gives 6, or 6.3 with one enchant.
                _value = 3 + (3 * rc);
                stat.AddPlusStat("AtkRange", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan += "사거리 룬\n\n사거리 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                _titleStr = "사거리 룬";
                break;
            case 3:
                // Crit chance in percentage points: rc 4 gives 10.
                _value = 2 + (2 * rc);
                stat.AddPlusStat("CriPer", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan += "치명타 룬\n\n치명타 확률 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF]% 증가";
                _titleStr = "치명타 룬";
                break;
            case 4:
                // Crit damage is stored as a fraction and shown times 100: rc 1 gives 0.08, shown
                // as 8%.
                _value = 0.04 + (0.04 * rc);
                stat.AddPlusStat("CriDmg", "RuneSlot" + _slotNumber, (float)(_value + (_value * (EnchantCnt * 0.05))));
                _explan += "치명타피해 룬\n\n치명타 피해 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "치명타피해 룬";
                break;
            // Global buff for all units under the source name "Rune"; it is not added for
            // inventory runes, and DeleteRune removes the same amount.
            case 5:
                _value = 0.01 + (0.01 * rc);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.AddBuff("AtkDmg", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan += "모든 유닛 공격력 룬\n\n모든 유닛 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "모든 유닛 공격력 룬";
                break;
            case 6:
                // Types 6-9 follow type 5 with their own curves; e.g. type 7 at rc 2 adds 1.0
                // range to all units.
                _value = 0.015 + (0.005 * rc);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.AddBuff("AtkSpd", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan += "모든 유닛 공격속도 룬\n\n모든 유닛 공격속도 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                _titleStr = "모든 유닛 공격속도 룬";
                break;
            case 7:
                _value = 0.5 + (0.25 * rc);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.AddBuff("AtkRange", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan += "모든 유닛 사거리 룬\n\n모든 유닛 사거리 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF] 증가";
                _titleStr = "모든 유닛 사거리 룬";
                break;
            case 8:
                _value = 0.5 + (0.25 * rc);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.AddBuff("CriPer", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan += "모든 유닛 치명타 룬\n\n모든 유닛 치명타 확률 [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF]% 증가";
                _titleStr = "모든 유닛 치명타 룬";
                break;
            case 9:
                _value = 0.01 + (0.005 * rc);
                if (!_inven)
                {
                    Singleton<BuffManager>.Instance.AddBuff("CriDmg", "Rune", (float)(_value + (_value * (EnchantCnt * 0.05))));
                }
                _explan += "모든 유닛 치명타피해 룬\n\n모든 유닛 치명타 피해 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "모든 유닛 치명타피해 룬";
                break;
            // Types 10-15 use type 0's curve 0.1 + 0.05*rc, each on its own element damage stat.
            case 10:
                _value = 0.1 + (0.05 * rc);
                stat.AddMultiStat("FireDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan += "불의 룬\n\n불속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "불의 룬";
                break;
            case 11:
                _value = 0.1 + (0.05 * rc);
                stat.AddMultiStat("WaterDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan += "물의 룬\n\n물속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "물의 룬";
                break;
            case 12:
                _value = 0.1 + (0.05 * rc);
                stat.AddMultiStat("LeafDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan += "풀의 룬\n\n풀속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "풀의 룬";
                break;
            case 13:
                _value = 0.1 + (0.05 * rc);
                stat.AddMultiStat("LightDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan += "빛의 룬\n\n빛속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "빛의 룬";
                break;
            case 14:
                _value = 0.1 + (0.05 * rc);
                stat.AddMultiStat("DarkDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan += "어둠의 룬\n\n어둠속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "어둠의 룬";
                break;
            case 15:
                _value = 0.1 + (0.05 * rc);
                stat.AddMultiStat("NonDamage", "RuneSlot" + _slotNumber, _value + (_value * (EnchantCnt * 0.05)));
                _explan += "무의 룬\n\n무속성 데미지 [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]% 증가";
                _titleStr = "무의 룬";
                break;
            case 16:
                _value = 0.03 + (0.03 * rc);
                // Added straight onto FixedMultiAtkDmg rather than through a keyed entry, so only
                // DeleteRune's matching subtraction takes it back.
                stat.FixedMultiAtkDmg += _value + (_value * (EnchantCnt * 0.05));
                _explan += "연타의 룬\n\n공격 적중시 추가데미지 + [FA5882]" + ((_value + (_value * (EnchantCnt * 0.05))) * 100).ToString() + "[FFFFFF]%";
                _titleStr = "연타의 룬";
                break;
            case 17:
                _value = 2 + (2 * rc);
                if (!_inven)
                {
                    // Gold bonus, e.g. rc 0 gives 2; skipped for inventory runes.
                    Singleton<PlayerData>.Instance.SetAmountGold("Rune", (float)(_value + (_value * (EnchantCnt *0.05))), false);
                }
                _explan += "수확의 룬\n\n골드 획득량 + [FA5882]" + (_value + (_value * (EnchantCnt * 0.05))).ToString() + "[FFFFFF]% 증가";
                _titleStr = "수확의 룬";
                break;
        }
    }
}

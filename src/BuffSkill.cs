/*
 * Applies one configured tower buff to the towers placed on the field and keeps those buffs
 * current while the skill object is active. InitBuffSkill stores the owner tower and starts the
 * GiveBuff coroutine. GiveBuff calls SetBuff once at once and then about every 0.3 seconds.
 * SetBuff reads TowerManager's SettingTower list, adds qualifying towers to _targetList, writes
 * stat entries keyed by _buffName, and grants synergy bonuses based on which tower numbers are
 * present. CheckBuff runs on every FixedUpdate and drops towers that went inactive or no longer
 * match the element filter. DeActiveBuff strips every stat category this class writes from all
 * targets, empties the list and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ECM.Effects;
using Element = AbilityStat.Element;
using AtkType = BaseTower.AttackType;

/// <summary>
/// A single component handles every buff kind: the serialized _type picks which towers qualify and
/// which stat they get, and _buffName tags every entry it writes so the entries can later be found
/// and removed.
/// </summary>
public class BuffSkill : BaseSkill
{
    /// <summary>
    /// Kinds fall into groups: the first five buff every placed tower; element kinds filter on
    /// Ability.GetElement(); attack-type kinds filter on GetAtkType(); synergy kinds also test
    /// TowerNumber values before granting anything.
    /// </summary>
    private enum BuffType
    {
        DmgUp,
        SpdUp,
        RangeUp,
        CriPerUp,
        CriDmgUp,
        FireUp,
        WaterUp,
        LeafUp,
        LightUp,
        DarkUp,
        NonUp,
        Skeleton,
        PotenDmgUp,
        PotenSpdUp,
        PotenRangeUp,
        PotenCriPerUp,
        PotenCriDmgUp,
        MerryChristmas,
        Auriarre,
        BlackMamba,
        BlueMamba,
        DragonDmgUp,
        DragonSpdUp,
        FireSpdUp,
        WaterSpdUp,
        LeafSpdUp,
        LightSpdUp,
        DarkSpdUp,
        NonSpdUp,
        UndeadKing,
        UndeadCriPer,
        GoldUp,
        WarCriDmgUp,
        Pettric,
        FireCriUp,
        Fireboar,
        Princess,
        Griffin,
        Yggdrasill,
    }

    /// <summary>
    /// Set in the inspector and read by the switches in SetBuff, CheckBuff and DeActiveBuff, so a
    /// kind added here needs a case in each switch that should handle it.
    /// </summary>
    [SerializeField] private BuffType _type;
    /// <summary>
    /// Key passed to every Add/Delete stat call, to the gold calls and to the effect pool in Awake;
    /// two buffs sharing a name would write to the same stat entries.
    /// </summary>
    [SerializeField] private string _buffName;
    /// <summary>
    /// Towers this buff currently covers. SetBuff adds to it, CheckBuff removes entries one at a
    /// time, and DeActiveBuff clears it. The Contains check in SetBuff keeps each tower in it at
    /// most once.
    /// </summary>
    private List<GameObject> _targetList = new List<GameObject>();
    /// <summary>
    /// Multiplies _skillPer only when a tower is first added for the general and element damage
    /// kinds. No shown code changes it, so the product equals _skillPer; for example 0.2 × 1 = 0.2.
    /// </summary>
    private float _coefficient = 1;

    /// <summary>
    /// Awake reads this value as the pool key, so a name set after Awake does not change that
    /// registration.
    /// </summary>
    public string BuffName
    {
        get { return _buffName; }
        set { _buffName = value; }
    }

    // 특정 타워에게 버프를 꺼주는 함수.
    public void DeActiveBuff()
    {
        // 일반 스킬이 비활성화 될 시 해당 스킬로 인해 증가된 값을 원상태로 만든다.
        switch (_type)
        {
            // GoldUp is the only kind with a player-wide effect. This call undoes the gold amount
            // that SetBuff registers under the same name.
            case BuffType.GoldUp:
                Singleton<PlayerData>.Instance.DeleteAmountGold(BuffName, SkillPer, true);
                break;
        }

        // Removes all the categories this class can write (AtkBuff, AtkSpd, AtkRange, CriPer,
        // CriDmg) whatever _type is, so one teardown path serves every kind.
        for (int i = _targetList.Count - 1; i >= 0; i--)
        {
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
            _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
            _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkRange", _buffName);
            _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("CriPer", _buffName);
            _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("CriDmg", _buffName);
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuffStat("AtkDmg", _buffName, _skillPer);
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuffStat("AtkSpd", _buffName, _skillPer);
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuffStat("AtkRange", _buffName, _skillPer);
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuffStat("CriPer", _buffName, _skillPer);
            _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuffStat("CriDmg", _buffName, _skillPer);
        }

        // Clearing before deactivating lets the next InitBuffSkill start with no targets.
        // SetActive(false) also fires OnDisable, which resets the position.
        _targetList.Clear();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called on every FixedUpdate. It prunes targets between SetBuff passes. Pruning a tower lets
    /// SetBuff re-test it on its next pass, because Contains no longer finds it.
    /// </summary>
    public void CheckBuff()
    {
        // Runs backwards because RemoveAt happens inside the loop; removing at index i leaves the
        // unvisited lower indices in place.
        for (int i = _targetList.Count - 1; i >= 0; i--)
        {
            // An inactive tower is removed whatever the kind. After `continue` no element test
            // runs against it.
            if (!_targetList[i].activeSelf)
            {
                _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                _targetList.RemoveAt(i);
                continue;
            }
            // Only element-filtered kinds are re-checked here. General, attack-type and
            // tower-number kinds lose a target only when that target goes inactive.
            switch (_type)
            {
                // If a tower's element has changed away from Fire, the AtkBuff entry this kind
                // gave is removed along with the tower. The next five cases do the same for their
                // own elements.
                case BuffType.FireUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Fire))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.WaterUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Water))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.LeafUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Leaf))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.LightUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Light))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.DarkUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Dark))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.NonUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Non))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;

                // Speed kinds grant AtkSpd, so removal deletes that plus-stat instead of AtkBuff.
                case BuffType.FireSpdUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Fire))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.WaterSpdUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Water))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.LeafSpdUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Leaf))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.LightSpdUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Light))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.DarkSpdUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Dark))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
                case BuffType.NonSpdUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Non))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("AtkSpd", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;

                // FireCriUp granted CriPer to fire towers, so a tower that stops being Fire loses
                // that entry.
                case BuffType.FireCriUp:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Fire))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("CriPer", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;

                // Fireboar targets are selected as Fire towers in SetBuff, and this case drops a
                // target that is no longer Fire.
                case BuffType.Fireboar:
                    if(_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Fire))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;

                // Princess targets are Light towers; one that stops being Light loses its CriPer
                // entry.
                case BuffType.Princess:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Light))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeletePlusStat("CriPer", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;

                // Yggdrasill targets are Leaf towers. Dropping one also lowers the Plant count
                // that sets the shared bonus on SetBuff's next pass.
                case BuffType.Yggdrasill:
                    if (_targetList[i].GetComponent<BaseTower>().Ability.GetElement() != nameof(Element.Leaf))
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteBuff(_buffName);
                        _targetList[i].GetComponent<BaseTower>().Ability.DeleteMultiStat("AtkBuff", _buffName);
                        _targetList.RemoveAt(i);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Started by name from InitBuffSkill. Unity stops it when the GameObject is deactivated, so it
    /// ends with DeActiveBuff or any other disable.
    /// </summary>
    IEnumerator GiveBuff()
    {
        float cooltime = 0.0f;
        // Applies the buff on the first frame rather than waiting out the first interval.
        SetBuff();

        while (true)
        {
            cooltime += Time.deltaTime;

            // The timer resets to zero instead of subtracting 0.3, so leftover time is dropped. At
            // 60 fps (about 0.0167 s per frame) the threshold is first passed after about 19
            // frames, roughly 0.317 s.
            if (cooltime > 0.3f)
            {
                cooltime = 0.0f;
                SetBuff();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Runs in three phases. First it collects newly qualifying towers, then it writes per-target
    /// stats and records synergy flags, then it applies bonuses that depend on the whole target
    /// set.
    /// </summary>
    private void SetBuff()
    {
        List<GameObject> _tempList = Singleton<TowerManager>.Instance.SettingTower;

        // 거북이들끼리의 시너지를 위한 변수
        int turtleCount = 0;
        // These flags are local and reset on every call. Their meaning depends on the kind:
        // princessOn and griffinOn mark towers 39/40 for MerryChristmas but towers 26/27 for
        // DragonDmgUp.
        bool princessOn = false;
        bool griffinOn = false;
        bool catFlowerOn = false;
        bool catYarnOn = false;
        bool dragonKnightOn = false;
        bool dragonBlueEyeOn = false;

        for (int i = 0; i < _tempList.Count; i++)
        {
            // Only towers not yet covered are tested. A covered tower keeps its place until
            // CheckBuff or DeActiveBuff removes it.
            if (!_targetList.Contains(_tempList[i]))
            {
                switch (_type)
                {
                    // The first five kinds accept every placed tower with no filter and write
                    // their stat as soon as the tower is added.
                    case BuffType.DmgUp:
                        _targetList.Add(_tempList[i]);
                        _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        break;
                    case BuffType.SpdUp:
                        _targetList.Add(_tempList[i]);
                        _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer * _coefficient);
                        break;
                    case BuffType.RangeUp:
                        _targetList.Add(_tempList[i]);
                        _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkRange", _buffName, _skillPer * _coefficient);
                        break;
                    case BuffType.CriPerUp:
                        _targetList.Add(_tempList[i]);
                        _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, _skillPer * _coefficient);
                        break;
                    case BuffType.CriDmgUp:
                        _targetList.Add(_tempList[i]);
                        _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriDmg", _buffName, _skillPer * _coefficient);
                        break;

                    // Each element kind adds only towers whose GetElement() string matches the
                    // enum name through nameof, so a spelling mismatch would stop the match.
                    case BuffType.FireUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Fire))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        }
                        break;
                    case BuffType.LeafUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Leaf))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        }
                        break;
                    case BuffType.WaterUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Water))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        }
                        break;
                    case BuffType.LightUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Light))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        }
                        break;
                    case BuffType.DarkUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Dark))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        }
                        break;
                    case BuffType.NonUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Non))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * _coefficient);
                        }
                        break;

                    // Skeleton collects Undead attack-type towers other than tower 37 and gives
                    // them nothing. Their count sets the owner tower's bonus in phase three.
                    case BuffType.Skeleton:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Undead)
                            && _tempList[i].GetComponent<BaseTower>().TowerNumber != 37)
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    // MerryChristmas collects only towers 39 and 40. Their presence decides the
                    // owner's bonus.
                    case BuffType.MerryChristmas:
                        if (_tempList[i].GetComponent<BaseTower>().TowerNumber == 39
                            || _tempList[i].GetComponent<BaseTower>().TowerNumber == 40)
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    // Auriarre, BlackMamba and BlueMamba all collect Snake attack-type towers.
                    // Their stats come in phase two or three.
                    case BuffType.Auriarre:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Snake))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    case BuffType.BlackMamba:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Snake))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    case BuffType.BlueMamba:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Snake))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    // Both dragon kinds collect Dragon attack-type towers. DragonSpdUp gives speed
                    // directly, while DragonDmgUp waits for the four-tower set.
                    case BuffType.DragonDmgUp:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Dragon))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    case BuffType.DragonSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Dragon))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    // Both undead kinds collect Undead towers with no tower-number exclusion,
                    // unlike Skeleton.
                    case BuffType.UndeadKing:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Undead))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    case BuffType.UndeadCriPer:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Undead))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    // Element speed kinds add _skillPer without _coefficient, unlike the damage
                    // kinds above.
                    case BuffType.FireSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Fire))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                        }
                        break;
                    case BuffType.WaterSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Water))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                        }
                        break;
                    case BuffType.LeafSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Leaf))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                        }
                        break;
                    case BuffType.LightSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Light))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                        }
                        break;
                    case BuffType.DarkSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Dark))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                        }
                        break;
                    case BuffType.NonSpdUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Non))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                        }
                        break;

                    // WarCriDmgUp and Pettric both collect Warrior attack-type towers and differ
                    // only in the stats phase two writes.
                    case BuffType.WarCriDmgUp:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Warrior))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;

                    case BuffType.Pettric:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Warrior))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;

                    // FireCriUp writes its CriPer entry on first add and again in phase two.
                    case BuffType.FireCriUp:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Fire))
                        {
                            _targetList.Add(_tempList[i]);
                            _tempList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, _skillPer);
                        }
                        break;

                    // Fireboar collects Fire towers but gives them nothing. Their count scales the
                    // owner's AtkBuff in phase three.
                    case BuffType.Fireboar:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Fire))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;

                    // Princess collects Light towers. Whether they get CriPer depends on towers 50
                    // and 53 both being among them.
                    case BuffType.Princess:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Light))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;

                    // Griffin collects Angel attack-type towers and gives each the AtkBuff in
                    // phase two.
                    case BuffType.Griffin:
                        if (_tempList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Angel))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                    // Yggdrasill collects Leaf towers. The shared bonus is computed in phase three
                    // from how many of them are Plant type.
                    case BuffType.Yggdrasill:
                        if (_tempList[i].GetComponent<BaseTower>().Ability.GetElement()
                            == nameof(Element.Leaf))
                        {
                            _targetList.Add(_tempList[i]);
                        }
                        break;
                }
            }
        }

        // Strange 버프는 끄고 다시 버프 스탯을 제공해준다.
        for (int i = 0; i < _targetList.Count; i++)
        {
            // 스트레인지 버프를 받는 타워면 체크해준다.
            if (_eff != null)
            {
                // When an effect prefab is set, each target's Ability is handed this skill
                // component on every pass.
                _targetList[i].GetComponent<BaseTower>().Ability.CheckBuff(gameObject.GetComponent<BuffSkill>());
            }

            // Phase two writes each target's stat again on every pass under the same _buffName
            // key, so a change to _skillPer shows up on the next tick.
            switch (_type)
            {
                case BuffType.DmgUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.SpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.RangeUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkRange", _buffName, _skillPer);
                    break;
                case BuffType.CriPerUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, _skillPer);
                    break;
                case BuffType.CriDmgUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriDmg", _buffName, _skillPer);
                    break;
                case BuffType.FireUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.WaterUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.LeafUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.LightUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.DarkUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.NonUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.FireSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.WaterSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.LeafSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.LightSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.DarkSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.NonSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.MerryChristmas:
                    // Only flags are set here. The owner's bonus is decided after the loop, once
                    // all targets have been seen.
                    if (_targetList[i].GetComponent<BaseTower>().TowerNumber == 39)
                    {
                        princessOn = true;
                    }
                    else if (_targetList[i].GetComponent<BaseTower>().TowerNumber == 40)
                    {
                        griffinOn = true;
                    }
                    break;
                case BuffType.Auriarre:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.BlackMamba:
                    // Among Snake targets, every tower numbered 44 or 45 counts, duplicates
                    // included. For example, 44, 44 and 45 give a count of 3, which meets the
                    // threshold in phase three.
                    if (_targetList[i].GetComponent<BaseTower>().TowerNumber == 44
                        || _targetList[i].GetComponent<BaseTower>().TowerNumber == 45)
                    {
                        turtleCount++;
                    }
                    break;
                case BuffType.BlueMamba:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.DragonDmgUp:
                    // Records which of towers 26, 27, 29 and 30 are among the Dragon targets. All
                    // four are required for the damage bonus.
                    switch (_targetList[i].GetComponent<BaseTower>().TowerNumber)
                    {
                        case 26:
                            princessOn = true;
                            break;
                        case 27:
                            griffinOn = true;
                            break;
                        case 29:
                            dragonKnightOn = true;
                            break;
                        case 30:
                            dragonBlueEyeOn = true;
                            break;
                    }
                    break;
                case BuffType.DragonSpdUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, _skillPer);
                    break;
                case BuffType.UndeadKing:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
                case BuffType.UndeadCriPer:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, _skillPer);
                    break;
                case BuffType.WarCriDmgUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriDmg", _buffName, _skillPer);
                    break;
                case BuffType.Pettric:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    // Pettric gives AtkBuff from _skillPer and also a fixed 0.15 AtkSpd that does
                    // not scale with the skill.
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("AtkSpd", _buffName, 0.15f);
                    break;

                case BuffType.FireCriUp:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, _skillPer);
                    break;

                case BuffType.Princess:
                    // Records whether towers 50 and 53 are both among the Light targets. Both are
                    // needed for the CriPer bonus below.
                    switch (_targetList[i].GetComponent<BaseTower>().TowerNumber)
                    {
                        case 50:
                            catFlowerOn = true;
                            break;
                        case 53:
                            catYarnOn = true;
                            break;
                    }
                    break;
                case BuffType.Griffin:
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    break;
            }
        }

        // 시너지 시스템을 위해 타워 컨트롤러에서 타워 구성을 체크한다.
        switch (_type)
        {
            // The bonus goes to the owner tower (_baseObj), not to targets. When the pair is
            // incomplete the entry is written as 0 rather than deleted, so it drops back to
            // neutral while staying under the same key.
            case BuffType.MerryChristmas:
                if (princessOn && griffinOn)
                {
                    _baseObj.GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, SkillPer);
                }
                else
                {
                    _baseObj.GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, 0);
                }
                break;

            // The owner gets SkillPer times the number of collected undead towers. For example,
            // 0.05 × 4 gives 0.2, and with no undead towers the value is 0.
            case BuffType.Skeleton:
                _baseObj.GetComponent<BaseTower>().Ability.AddMultiStat(
                    "AtkBuff", _buffName, SkillPer * _targetList.Count);
                break;

            case BuffType.BlackMamba:
                // Every Snake target gets AtkBuff only when at least three 44/45 towers were
                // counted. Otherwise each target's entry is set to 0.
                if (turtleCount >= 3)
                {
                    for (int i = 0; i < _targetList.Count; i++)
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    }
                }
                else
                {
                    for (int i = 0; i < _targetList.Count; i++)
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, 0);
                    }
                }

                break;
            case BuffType.GoldUp:
                // The gold amount is written under _buffName on every pass. DeActiveBuff removes
                // it under the same name, and _targetList plays no part.
                Singleton<PlayerData>.Instance.SetAmountGold(_buffName, SkillPer, true);
                break;

            case BuffType.DragonDmgUp:
                // All four dragon flags must be true. If any one is missing, every Dragon target's
                // AtkBuff entry is set to 0 instead.
                if (princessOn && griffinOn && dragonKnightOn && dragonBlueEyeOn)
                {
                    for (int i = 0; i < _targetList.Count; i++)
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer);
                    }
                }
                else
                {
                    for (int i = 0; i < _targetList.Count; i++)
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, 0);
                    }
                }

                break;

            case BuffType.Fireboar:
                // Works like Skeleton but counts Fire towers. For example, SkillPer 0.1 with three
                // fire towers gives the owner 0.3.
                _baseObj.GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, SkillPer * _targetList.Count);
                break;

            case BuffType.Princess:
                // Light targets get CriPer only while towers 50 and 53 are both present. Otherwise
                // their entries are set to 0.
                if (catFlowerOn && catYarnOn)
                {
                    for (int i = 0; i < _targetList.Count; i++)
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, _skillPer);
                    }
                }
                else
                {
                    for (int i = 0; i < _targetList.Count; i++)
                    {
                        _targetList[i].GetComponent<BaseTower>().Ability.AddPlusStat("CriPer", _buffName, 0);
                    }
                }
                break;

            case BuffType.Yggdrasill:
                // turtleCount is still 0 here, because phase two only raises it for BlackMamba. It
                // now counts Plant-type towers among the Leaf targets.
                for (int i = 0; i < _targetList.Count; i++)
                {
                    if (_targetList[i].GetComponent<BaseTower>().GetAtkType() == nameof(AtkType.Plant))
                    {
                        turtleCount++;
                    }
                }

                // Caps the multiplier at 6. For example, _skillPer 0.03 with 8 Plant towers gives
                // 0.03 × 6 = 0.18 to each Leaf target, and with no Plant towers every target gets
                // 0.
                if (turtleCount > 6)
                {
                    turtleCount = 6;
                }
                for (int i = 0; i < _targetList.Count; i++)
                {
                    _targetList[i].GetComponent<BaseTower>().Ability.AddMultiStat("AtkBuff", _buffName, _skillPer * turtleCount);
                }

                break;
        }
    }

    private void OnEnable()
    {

    }

    /// <summary>
    /// Runs the base-class disable handling and moves the object back to the origin before it is
    /// reused.
    /// </summary>
    private void OnDisable()
    {
        OnDisableChild();
        transform.position = Vector3.zero;
    }

    /// <summary>
    /// Runs BaseSkill's setup first, then registers _eff with the effect pool in the NormalEffect
    /// group under BuffName when an effect is assigned.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // 풀링
        if (_eff != null)
        {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", BuffName, _eff, 2);
        }
    }

    /// <summary>
    /// An empty override that does not call base.Update, so BaseSkill's per-frame logic does not
    /// run for buffs. The timing comes from GiveBuff and FixedUpdate instead.
    /// </summary>
    protected override void Update()
    {

    }

    /// <summary>
    /// Pruning runs on every physics step, independent of GiveBuff's 0.3-second timer.
    /// </summary>
    private void FixedUpdate()
    {
        CheckBuff();
    }

    /// <summary>
    /// The skillPer parameter is never used, so the _skillPer field keeps its current value.
    /// </summary>
    public void InitBuffSkill(GameObject par, float skillPer = 0.0f)
    {
        _baseObj = par;
        StartCoroutine("GiveBuff");
    }
}

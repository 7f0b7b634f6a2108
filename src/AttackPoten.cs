/*
 * Tower potential that reacts to each attack through SetAttack in one of three modes: fire a
 * pooled skill every _maxAttackCnt attacks, fire it by percent chance, or stack an attack-damage
 * bonus that is removed after _delayTime seconds without attacks. ActivePoten exports the skill
 * effect, initialises whichever skill component it carries, then starts the cooldown that blocks
 * the first two modes. InitPoten must run first, since _parent and _potenNumber feed the targets
 * and the bonus key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackPoten : BasePoten
{
    enum AttackType
    {
        AttackCnt,
        AttackPer,
        AttackStackStat
    }
    [SerializeField]
    private AttackType _atkType;

    private int _currentAttackCnt;

    [SerializeField]
    private int _maxAttackCnt;
    [SerializeField]
    private float _attackPer;
    [SerializeField]
    private float _skillPer;
    [SerializeField]
    private string _element;

    [SerializeField]
    private GameObject _eff;

    [SerializeField]
    private float _coolTime;
    [SerializeField]
    private float _delayTime;
    private bool _readySkill = true;

    /// <summary>
    /// Stack-mode timer: SetAttack resets _coolTime to _delayTime on each attack, so the bonus
    /// lasts until _delayTime seconds pass with no attack.
    /// </summary>
    IEnumerator ActiveDelayTime()
    {
        _readySkill = false;

        _coolTime = _delayTime;

        while (true)
        {
            _coolTime -= Time.deltaTime;

            if (_coolTime < 0f)
            {
                break;
            }

            yield return null;
        }

        _coolTime = _delayTime;
        _readySkill = true;

        _currentAttackCnt = 0;

        // Removing the bonus by the key used in SetAttack and resetting the count lets the stack
        // rebuild from zero.
        _parent.Ability.DeletePlusStat("AtkDmg", _titleStr + _potenNumber.ToString());

        // The tower info panel is refreshed only when it is showing this tower.
        if (_parent == Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().SelectedTower)
        {
            Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateStatInfo(_parent);
        }
    }

    IEnumerator ActiveCoolTime()
    {
        // Counts the current _coolTime down and then restores it, so the same cooldown is reused
        // next time.
        float tempCoolTime = _coolTime;
        _readySkill = false;

        while (true)
        {
            _coolTime -= Time.deltaTime;

            if (_coolTime < 0f)
            {
                break;
            }

            yield return null;
        }
        
        _coolTime = tempCoolTime;
        _readySkill = true;
    }

    protected override void Awake()
    {
        base.Awake();

        if (_eff != null)
        {
            // Registers the effect in the pool under SkillEffect so ActivePoten can export it by
            // name.
            Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect", _eff.name, _eff, 1);
        }
    }

    public void ActivePoten()
    {
        GameObject eff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _eff.name);

        if (_eff.GetComponent<ArrowSkill>() != null)
        {
            // Random.Range with ints excludes the upper bound, so each axis offset is -1, 0 or 1.
            eff.GetComponent<ArrowSkill>().InitArrowSkill(_parent.gameObject, _parent.transform.position + new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2)), _parent.AttackTarget, null, _skillPer, _element);
            eff.transform.rotation = _parent.transform.rotation;
        }
        else if (_eff.GetComponent<LightningSkill>() != null)
        {
            eff.GetComponent<LightningSkill>().InitLightningSkill(_parent.gameObject, _parent.AttackTarget, _parent.transform.position + new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2)), _skillPer, _element);
        }
        else if (_eff.GetComponent<DropSkill>() != null)
        {
            eff.GetComponent<DropSkill>().InitDropSkill(_parent.gameObject, _parent.AttackTarget, _skillPer, _element);
        }
        else if (_eff.GetComponent<MultiShotSkill>() != null)
        {
            // MultiShot gets the unit direction from the tower toward its target instead of a
            // target object.
            eff.GetComponent<MultiShotSkill>().InitMultiShotSkill(_parent.gameObject, (_parent.AttackTarget.transform.position - _parent.transform.position).normalized, _skillPer, _element);
        }

        // Starts a cooldown only when none is running.
        if (_readySkill)
        {
            StartCoroutine("ActiveCoolTime");
        }        
    }

    public void SetAttack()
    {
        switch (_atkType)
        {
            case AttackType.AttackCnt:
                {
                    if (_readySkill == false)
                    {
                        return;
                    }
                    // Example: with _maxAttackCnt 5 the skill fires on the fifth ready attack and
                    // the count starts over.
                    _currentAttackCnt++;
                    if (_currentAttackCnt == _maxAttackCnt)
                    {
                        _currentAttackCnt = 0;
                        ActivePoten();
                    }
                }
                break;
            case AttackType.AttackPer:
                {
                    if (_readySkill == false)
                    {
                        return;
                    }
                    // Range(0, 100) gives 0-99, so _attackPer acts as a percentage, e.g. 30 fires
                    // when the roll is 0-29.
                    if (_attackPer > UnityEngine.Random.Range(0, 100))
                    {
                        ActivePoten();
                    }
                }
                break;
            case AttackType.AttackStackStat:
                {
                    // Each attack raises the bonus to _skillPer times the count under one key,
                    // e.g. _skillPer 5 and a max of 3 give 5, 10, then 15.
                    if (_currentAttackCnt < _maxAttackCnt)
                    {
                        _currentAttackCnt++;
                        _parent.Ability.AddPlusStat("AtkDmg", _titleStr + _potenNumber.ToString(),_skillPer * _currentAttackCnt);
                        if (Singleton<TowerManager>.Instance.SelectedTower != null)
                        {
                            Singleton<UIManager>.Instance.ExportUI("TowerInfo").GetComponent<TowerInfo>().UpdateStatInfo(Singleton<TowerManager>.Instance.SelectedTower.GetComponent<BaseTower>());
                        }
                    }
                    // Every attack, even at the cap, pushes the reset back to a full _delayTime.
                    _coolTime = _delayTime;


                    // The timer coroutine starts only once per stack; later attacks just refresh
                    // _coolTime.
                    if (_readySkill)
                    {
                        StartCoroutine("ActiveDelayTime");
                    }              
                }
                break;
            default:
                break;
        }
    }
    
    public void InitPoten(BaseTower par, int potenNumber)
    {
        _parent = par;
        _potenNumber = potenNumber;
    }
}

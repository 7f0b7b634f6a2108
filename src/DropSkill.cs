/*
 * Drives a skill that falls onto a target. InitDropSkill picks a start point high above the target
 * and a landing point near it, Update moves the object along _skillDir each frame, and Drop
 * resolves the hit once the object sinks below y = 0. On impact it either damages the target
 * directly or spawns a pooled RangeSkill, then deactivates itself so it can be reused.
 */
using UnityEngine;

public class DropSkill : BaseSkill
{
    private Vector3 _drPoint;
    private Vector3 _topPoint;

    private void OnEnable()
    {
        OnEnableChild();
    }

    private void OnDisable()
    {
        OnDisableChild();
        // Position is reset on disable, and InitDropSkill then moves the object to its new start
        // point.
        transform.position = Vector3.zero;
    }

    protected override void Awake()
    {
        base.Awake();

        // Registers one pooled copy of each effect so that the ExportEffect calls in Drop can find
        // their keys.
        if(_eff != null)
            Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect",_eff.name,_eff,1);
        if(_hiteff != null)
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect",_hiteff.name,_hiteff,1);

    }

    private void Drop()
    {

        // Hides itself when the target is gone, and skips the ground check below.
        if(_attackTarget == null || !_attackTarget.activeSelf)
        {
            gameObject.SetActive(false);
            return;
        }

        // Dropping below y = 0 counts as impact; without a skill effect, the hit effect is placed
        // at the target, damage is applied and CheckCC runs on the target.
        if(transform.position.y < 0)
        {
            if (_eff == null)
            {

                if (_hiteff != null)
                {
                    GameObject gbEff = Singleton<EffectPoolManager>.Instance.ExportEffect ("NormalEffect", _hiteff.name);
                    gbEff.transform.position = _attackTarget.transform.position;
                }

                _attackTarget.GetComponent<BaseMonster>().SetDamage(_baseObj, _element);
                CheckCC(_attackTarget);
            } else
            {
                // With a skill effect the damage comes from the spawned RangeSkill at the current
                // position, using SkillPer, instead of a direct hit.
                GameObject gbEff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect",_eff.name);
                if(gbEff.GetComponent<RangeSkill>() != null)
                    gbEff.GetComponent<RangeSkill>().InitRangeSkill(_baseObj,transform.position,transform.rotation,1,SkillPer);
            }
            gameObject.SetActive(false);
        }
    }

    protected override void Update()
    {
        base.Update();

        transform.position += _skillDir * _skillSpeed * Time.deltaTime;
        Drop();
    }

    public void InitDropSkill(GameObject par,GameObject tar, float skillper, string element= "")
    {
        if(par == null || tar == null)
            return;
        _baseObj = par;
        _attackTarget = tar;
        _skillPer = skillper;
        // Integer Random.Range excludes its upper bound, so the landing point is offset by -1, 0
        // or 1 on x and z, and the start point by -10 to 10 on x and z and 20 upward.
        _drPoint = _attackTarget.transform.position + new Vector3(Random.Range(-1,2),0, Random.Range(-1,2));
        _topPoint = _attackTarget.transform.position + new Vector3(Random.Range(-10,11),20, Random.Range(-10,11));
        if(_attackTarget != null)
        {
            _skillDir = Singleton<AlgorithmMgr>.Instance.DirVecCalc(_drPoint,_topPoint);
           
        }

        transform.position = _topPoint;
        _element = element;
        Singleton<SoundManager>.Instance.PlaySound(_sfx);
    }
}

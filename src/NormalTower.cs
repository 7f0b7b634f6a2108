/*
 * Runs a tower's targeting and attack cycle. IDLE_Update acts only while MonsterManager reports
 * the WAVE stage: it keeps or replaces _attackTarget with the nearest monster and, unless NotAtk
 * is set, refreshes stats, sets the animator's attack-speed multiplier and enters ATTACK. In the
 * IDLE stage it drops the target. ATTACK_Update turns the tower toward the target each frame and
 * returns to IDLE once the target is gone or inactive. Animation events call HitEvent to spawn
 * pooled shot and skill effects and EndMotion to go back to IDLE.
 */
using UnityEngine;
using System.Collections;

public class NormalTower : BaseTower {

    protected override void Awake()
    {
        base.Awake();
    }

    IEnumerator IDLE_Update()
    {
        while (_currentState == ObjectState.IDLE)
        {
            if (Singleton<MonsterManager>.Instance.GetStageState() == "WAVE")
            {
                // A missing or deactivated target is replaced. A live one is kept unless its
                // Ability reports Life false.
                if (_attackTarget == null
                    || (_attackTarget != null
                    && !_attackTarget.activeSelf))
                {
                    // Half of FixedAtkRange is passed as the search distance, so a range stat of
                    // 10 searches within 5.
                    _attackTarget = Singleton<MonsterManager>.Instance.GetNearMonster(gameObject,
                            (float)Ability.FixedAtkRange / 2.0f);
                    if (_attackTarget != null
                        && NotAtk == false)
                    {
                        // UpdateFixedStat runs before FixedAtkSpd is read, so the animator's Multi
                        // parameter gets the refreshed speed.
                        Ability.UpdateFixedStat();
                        _ani.SetFloat("Multi", (float)Ability.FixedAtkSpd);
                        SetCurrentState("ATTACK", "Attack");
                    }
                }
                else if (_attackTarget != null
                    && _attackTarget.activeSelf)
                {
                    if (_attackTarget.GetComponent<BaseMonster>().Ability.Life == false)
                    {
                        _attackTarget = Singleton<MonsterManager>.Instance.GetNearMonster(gameObject,
                            (float)Ability.FixedAtkRange / 2.0f);
                        if (_attackTarget != null
                            && NotAtk == false)
                        {
                            Ability.UpdateFixedStat();
                            _ani.SetFloat("Multi", (float)Ability.FixedAtkSpd);
                            SetCurrentState("ATTACK", "Attack");
                        }
                    }
                    else
                    {
                        if (NotAtk == false)
                        {
                            Ability.UpdateFixedStat();
                            _ani.SetFloat("Multi", (float)Ability.FixedAtkSpd);
                            SetCurrentState("ATTACK", "Attack");
                        }
                    }
                }
            }
            else if (Singleton<MonsterManager>.Instance.GetStageState() == "IDLE")
            {
                // Between waves the target is cleared, so the first frame of the next wave
                // searches afresh.
                if (_attackTarget != null)
                {
                    _attackTarget = null;
                }
            }
            yield return null;
        }
        TransToCurrentState();
    }

    IEnumerator ATTACK_Update()
    {
        while (_currentState == ObjectState.ATTACK)
        {
            if (AttackTarget != null && AttackTarget.activeSelf)
            {
                // The _moveDir that RotationDir turns toward here is the same direction HitEvent
                // later passes to a multi-shot skill.
                MoveDirCalc();
                RotationDir(_moveDir);
            }
            else
            {
                SetCurrentState("IDLE", "Idle");
            }
            yield return null;
        }
        TransToCurrentState();
    }

    IEnumerator DEFEAT_Update()
    {
        while (_currentState == ObjectState.DEFEAT)
        {
            yield return null;
        }
        TransToCurrentState();
    }

    void StartMotion()
    {
    }
    /// <summary>
    /// 애니메이션 이벤트로 넣어질 함수 (공격시)
    /// </summary>
    void HitEvent()
    {
        if (_attackTarget != null)
        {
            Ability.CheckAttack();
            if (_shoteff != null)
            {
                // The muzzle effect is optional and is only placed at _AttackPoint with the
                // tower's rotation. The skill effect below is always taken from the pool under
                // _eff's name.
                GameObject shoteff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _shoteff.name);
                shoteff.transform.position = _AttackPoint.transform.position;
                shoteff.transform.rotation = transform.rotation;
            }
            GameObject eff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _eff.name);
            // The pooled object is set up by the first skill component found, checked in this
            // fixed order. If it has none of them, it is only rotated.
            if (eff.GetComponent<ArrowSkill>() != null)
            {
                eff.GetComponent<ArrowSkill>().InitArrowSkill(gameObject, _AttackPoint.transform.position, _attackTarget, _hiteff, SkillPer, string.Empty);
            }
            else if (eff.GetComponent<DropSkill>() != null)
            {
                eff.GetComponent<DropSkill>().InitDropSkill(gameObject, _attackTarget, SkillPer, string.Empty);
            }
            else if (eff.GetComponent<ChainSkill>() != null)
            {
                eff.GetComponent<ChainSkill>().InitChainSkill(gameObject, _attackTarget);
            }
            else if (eff.GetComponent<MultiShotSkill>() != null)
            {
                eff.GetComponent<MultiShotSkill>().InitMultiShotSkill(gameObject, _moveDir, SkillPer, string.Empty);
            }
            else if (eff.GetComponent<LightningSkill>() != null)
            {
                eff.GetComponent<LightningSkill>().InitLightningSkill(gameObject, _attackTarget, gameObject.transform.position, SkillPer, string.Empty);
            }
            else if (eff.GetComponent<MeleeSkill>() != null)
            {
                eff.GetComponent<MeleeSkill>().InitMeleeSkill(gameObject, _attackTarget, SkillPer, string.Empty);
            }
            else if (eff.GetComponent<RangeSkill>() != null)
            {
                eff.GetComponent<RangeSkill>().InitRangeSkill(gameObject, _attackTarget.transform.position, transform.rotation, 1.0f,1.0f);
            }
            else if (eff.GetComponent<RapidSkill>() != null)
            {
                eff.GetComponent<RapidSkill>().InitRapidSkill(gameObject, transform.position, transform.rotation, AttackTarget);
            }
            // Rotation is copied after initialisation, so it overrides any rotation an Init call
            // set on this transform.
            eff.transform.rotation = transform.rotation;
        }
    }

    /// <summary>
    /// 애니메이션 이벤트로 넣어질 함수 (공격종료시)
    /// </summary>
    void EndMotion()
    {
        SetCurrentState("IDLE", "Idle");
    }
}

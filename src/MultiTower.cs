/*
 * Runs a tower that hits several monsters per shot through coroutine states. IDLE_Update polls
 * every frame during a wave, fills _monList through MonsterManager with _targetCnt as the count,
 * turns toward the first entry and switches to ATTACK. HitEvent then exports one pooled effect per
 * live entry, and EndMotion sets IDLE again. ATTACK_Update and DEFEAT_Update only wait for the
 * state to change, and TransToCurrentState then moves on. _monList is shared between the search
 * and HitEvent, so a shot uses whatever the latest search wrote.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*********************관통 가능 타워 컴포넌트입니다**********************/
public class MultiTower : BaseTower
{
	[SerializeField]
	private int _targetCnt;
	public int TargetCnt
	{
		get
		{
			return _targetCnt;
		}
		set
		{
			_targetCnt = value;
		}
	}

	/// <summary>
	/// Reused between frames. HitEvent reads it without searching again.
	/// </summary>
	private List<BaseFsm> _monList = new List<BaseFsm>();

	protected override void Awake()
	{
		base.Awake();

	}

	// Update is called once per frame
	private void Update()
	{

	}

	// IDLE 상태의 업데이트문
	private IEnumerator IDLE_Update()
	{
		while(_currentState == BaseFsm.ObjectState.IDLE)
		{
			if(Singleton<MonsterManager>.Instance.GetStageState() == "WAVE")
			{
				// A missing or deactivated single target triggers a fresh search. Otherwise the
				// else branch only refreshes the multi-target list.
				if(_attackTarget == null || (_attackTarget != null && _attackTarget.activeSelf == false))
				{
					// The search radius is half of FixedAtkRange, so a range of 10 searches within
					// 5 units.
					_attackTarget = Singleton<MonsterManager>.Instance.GetNearMonster(this.gameObject, (float)this.Ability.FixedAtkRange / 2);
					if(_attackTarget != null && NotAtk == false)
					{
                        this.Ability.UpdateFixedStat();
                        // Drives the attack animation speed from the attack speed that
                        // UpdateFixedStat just recalculated.
                        _ani.SetFloat("Multi", (float) Ability.FixedAtkSpd);
                        Singleton<MonsterManager>.Instance.GetNearMonster(this.gameObject, (float)this.Ability.FixedAtkRange / 2 , _targetCnt, _monList);

						// Having a single target is not enough to attack: the state changes only
						// if the list search also returned monsters.
						if(_monList.Count > 0)
						{
							_moveDir = Singleton<AlgorithmMgr>.Instance.DirVecCalc(_monList[0].transform.position, this.transform.position);
							this.transform.rotation = Quaternion.LookRotation(_moveDir);
							SetCurrentState("ATTACK", "Attack");
						}
					}
				}
				else
				{
					if(NotAtk == false)
					{
                        Singleton<MonsterManager>.Instance.GetNearMonster(this.gameObject, (float)this.Ability.FixedAtkRange / 2, _targetCnt, _monList);

                        if(_monList.Count > 0)
						{
							_moveDir = Singleton<AlgorithmMgr>.Instance.DirVecCalc(_monList[0].transform.position, this.transform.position);
							this.transform.rotation = Quaternion.LookRotation(_moveDir);
							SetCurrentState("ATTACK", "Attack");
                            // In this branch the stats and animation speed are updated after the
                            // state switch, not before it.
                            Ability.UpdateFixedStat();
                            _ani.SetFloat("Multi", (float)Ability.FixedAtkSpd);
                        }
                    }
				}
			}
			else
			{
				// Once the stage returns to IDLE, the old target is dropped, so the next wave
				// starts with a fresh search.
				if(Singleton<MonsterManager>.Instance.GetStageState() == "IDLE" && _attackTarget != null)
				{
					_attackTarget = null;
				}
			}
			yield return null;
		}

		// Reached only after another call has changed _currentState. It starts the routine for the
		// new state.
		TransToCurrentState();
	}

	// ATTACK 상태의 업데이트문
	private IEnumerator ATTACK_Update()
	{
		while(_currentState == ObjectState.ATTACK)
		{
			yield return null;
		}

		TransToCurrentState();
	}

	private IEnumerator DEFEAT_Update()
	{
		while(_currentState == ObjectState.DEFEAT)
		{
			yield return null;
		}

		TransToCurrentState();
	}

	private void StartMotion()
	{
	}

	// 이벤트를 발생시켜 테이블화된 데이터를 기반으로 화살을 생성한다
	private void HitEvent()
	{
        Ability.CheckAttack();
		if(_shoteff != null)
		{
			GameObject shotEff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", this._shoteff.name);
			shotEff.transform.position = _AttackPoint.transform.position;
		}
		// Fires one effect per listed target, so three entries give three projectiles from a
		// single animation hit.
		for(int i = 0; i < _monList.Count; ++i)
		{
			// Skips a dead or missing target; the later targets in the list are still shot.
			if(_monList[i] == null || _monList[i].gameObject.activeSelf == false)
			{
				continue;
			}

			// The exported prefab decides the attack kind. The first matching component among
			// Arrow, Lightning, Drop and Melee is initialized, and the rest are skipped.
			GameObject eff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", this._eff.name);

			if(eff.GetComponent<ArrowSkill>() != null)
			{
				// Arrows start at the attack point with a fixed multiplier of 1 and no element,
				// and only arrows copy the tower's rotation.
				eff.GetComponent<ArrowSkill>().InitArrowSkill(this.gameObject, _AttackPoint.transform.position, _monList[i].gameObject, _hiteff, 1f, string.Empty);
				eff.transform.rotation = this.transform.rotation;
			}
			else if(eff.GetComponent<LightningSkill>() != null)
			{
				// Lightning, unlike the other kinds, carries the tower's element and starts from
				// the attack point.
				eff.GetComponent<LightningSkill>().InitLightningSkill(this.gameObject, _monList[i].gameObject, _AttackPoint.position, SkillPer, Ability.GetElement());
			}
			else if(eff.GetComponent<DropSkill>() != null)
			{
				eff.GetComponent<DropSkill>().InitDropSkill(this.gameObject, _monList[i].gameObject, SkillPer, string.Empty);
			}
			else if(eff.GetComponent<MeleeSkill>() != null)
			{
				eff.GetComponent<MeleeSkill>().InitMeleeSkill(this.gameObject, _monList[i].gameObject, SkillPer, string.Empty);
			}
		}
	}

	// 모션이 끝나면 Idle 상태로 전환하는 이벤트
	private void EndMotion()
	{
		// Returning to IDLE ends ATTACK_Update's wait loop, which hands control back to
		// IDLE_Update.
		SetCurrentState("IDLE", "Idle");
	}
}

/*
 * Tower state coroutines that turn to face a target and then hold a timed channeling attack.
 * IDLE_Update looks for a target and switches to ATTACK. ATTACK_Update turns toward the stored
 * point and starts ChannelingAttack once the tower is aligned. ChannelingAttack runs for
 * _channelingTime, then sets IDLE and clears the target. _attacking is shared between them, so the
 * channel starts only once per attack, and HitEvent spawns its effects along the locked rotation
 * _firstRot.
 */
using UnityEngine;
using System.Collections;

public class ChannelingTower : BaseTower {
	private Quaternion _firstRot;				// 공격 시작 시 첫번째 각도
	private Vector3 _destPoint;
	private Vector3 _skillDir;
	private bool _attacking;
	
	[SerializeField] private float _channelingTime = 2f;

	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private IEnumerator ChannelingAttack() {
		float _tempTime = 0f;
		_attacking = true;
		_ani.SetTrigger("Attack");
		
		// 스킬 시간 체크
		while(true) {
			
			_tempTime += Time.deltaTime;
			
			if(_tempTime > _channelingTime)
				break;
			
			// Stops early once MonsterList is empty, without waiting out _channelingTime.
			if(Singleton<MonsterManager>.Instance.MonsterList.Count == 0)
				break;
			
			yield return null;
		}
		
		SetCurrentState ("IDLE", "Idle");
		
		_attacking = false;
		AttackTarget = null;
	}
	
	private IEnumerator IDLE_Update() {
		_attTime = 0f;
		while(_currentState == ObjectState.IDLE) {
			// _attTime counts up from 0 and stops growing at or just past 1 second.
			if(_attTime < 1f) {
				_attTime += Time.deltaTime;
			}
			
			if(Singleton<MonsterManager>.Instance.GetStageState() == "WAVE") {
				if(_attackTarget == null || !_attackTarget.activeSelf) {
					// Targets are searched for within half of OriAtkRange, and only while the
					// stage state is "WAVE".
					_attackTarget = Singleton<MonsterManager>.Instance.GetNearMonster (gameObject, (float)Ability.OriAtkRange/2f);
				} else if(_attackTarget != null && _attackTarget.GetComponent<BaseMonster>().Ability.Life && !NotAtk) {
					SetCurrentState("ATTACK");
				}
			}
			
			yield return null;
		}
		
		TransToCurrentState();
	}
	
	private IEnumerator ATTACK_Update() {
		if (AttackTarget != null) {
			// Mon Dir 계산 함수
			MoveDirCalc ();

			// _firstRot and _destPoint are captured once on entry, so the aim stays fixed even if
			// the target moves.
			_firstRot = Quaternion.LookRotation (_moveDir);
			_destPoint = AttackTarget.transform.position;
		}
		
		float rottime = 0f;
		
		while (_currentState == ObjectState.ATTACK) {
			if(_firstRot != transform.rotation) {
				rottime += Time.deltaTime;
				_moveDir = Singleton<AlgorithmMgr>.Instance.DirVecCalc(_destPoint, transform.position);
				RotationDir(_moveDir, 6f);
				
				// Snaps to the final rotation after 0.35 seconds, so the equality check above
				// eventually holds and the channel can start.
				if (rottime > 0.35f) {
					transform.rotation = _firstRot;
				}
				
			} else if (_firstRot == transform.rotation && !_attacking) {
				StartCoroutine("ChannelingAttack");
			}
				
			yield return null;
		}
		
		// 공격 시간이 다 되면 IDLE 상태로 전환됨
		TransToCurrentState();
	}

	private IEnumerator DEFEAT_Update() {
		while(_currentState == ObjectState.DEFEAT) {
			yield return null;
		}
		
		TransToCurrentState();
	}
	
	void StartMotion() {
	}
	
	void HitEvent() {
		Ability.CheckAttack();

		if (_shoteff != null) {
			GameObject _shot = Singleton<EffectPoolManager>.Instance.ExportEffect ("NormalEffect", _shoteff.name);
			_shot.transform.position = _AttackPoint.transform.position;
			_shot.transform.rotation = _firstRot;
		}

		GameObject _skill = Singleton<EffectPoolManager>.Instance.ExportEffect ("SkillEffect", _eff.name);

		if(_skill.GetComponent<RangeSkill>() != null) {
			_skill.GetComponent<RangeSkill>().InitRangeSkill(gameObject, _AttackPoint.position, _firstRot, (float)Ability.FixedAtkSpd, SkillPer);
		} else if (_skill.GetComponent<BeamSkill>() != null) {
			_skill.GetComponent<BeamSkill>().InitBeamSkill(gameObject, _attackTarget, SkillPer, (float)Ability.FixedAtkSpd);
		}
	}
	
	void EndMotion() {
	}
}

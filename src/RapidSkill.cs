/*
 * Places a skill at a given position and rotation for an owner object and target, then strikes the
 * target a set number of times: once right away and then once per interval. For T_TYPE, each
 * strike takes the "SkillEffect" pool entry named after _eff and starts whichever arrow, lightning
 * or drop component it has; R_TYPE strikes do nothing. Awake registers _eff and _hiteff with the
 * effect pool.
 */
using UnityEngine;
using System.Collections;

public class RapidSkill : BaseSkill {

	[SerializeField]
	private float _oneticTime;
	[SerializeField]
	private int _ticCnt;
	
	[SerializeField]
	private RapidType _state;
	
	public int TicCnt
	{
		get{return _ticCnt;}
		set
		{
			_ticCnt = value;
		}
	}
	
	private enum RapidType
	{
		T_TYPE, R_TYPE
	}
	
	void OnEnable()
	{
		OnEnableChild();
	}
	
	void OnDisable()
	{
		OnDisableChild();
		transform.position = Vector3.zero;
	}
	
	/// <summary>
	/// Example: with _ticCnt 3 and _oneticTime 0.5, it strikes at the start, again after more than
	/// 0.5 s, and a third time after more than another 0.5 s, then the loop breaks.
	/// </summary>
	IEnumerator DotDamage()
	{
		float temptime = 0.0f;
		int tempcnt = 1;
		
		SetDamage();
		
		// With a _ticCnt of 1 or less that first strike is the only one.
		while(tempcnt < _ticCnt)
		{
			temptime += Time.deltaTime;
			
			if(temptime > _oneticTime)
			{
				tempcnt++;
				SetDamage();
				temptime = 0.0f;
				
				if(tempcnt == _ticCnt)
					break;
			}
			
			yield return null;
		}
		yield break;
	}
	
	private void SetDamage()
	{
		if(_attackTarget != null)
		{
			switch(_state)
			{
			case RapidType.T_TYPE:
				GameObject tempeff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _eff.name);
				// Random.Range(-1, 2) on ints gives -1, 0 or 1, so each arrow starts at the
				// tower's GetAP point shifted by whole units on each axis.
				if(tempeff.GetComponent<ArrowSkill>() != null)
					tempeff.GetComponent<ArrowSkill>().InitArrowSkill(_baseObj, _baseObj.GetComponent<BaseTower>().GetAP() + 
						new Vector3(Random.Range(-1, 2), Random.Range(-1, 2), Random.Range(-1, 2)), _attackTarget, 
						_hiteff, 1.0f, string.Empty);
				else if(tempeff.GetComponent<LightningSkill>() != null)
					tempeff.GetComponent<LightningSkill>().InitLightningSkill(_baseObj, _attackTarget, transform.position, 
						_baseObj.GetComponent<BaseTower>().SkillPer, string.Empty);
				else if(tempeff.GetComponent<DropSkill>() != null)
					tempeff.GetComponent<DropSkill>().InitDropSkill(_baseObj, _attackTarget, _baseObj.GetComponent<BaseTower>().SkillPer, string.Empty);
				tempeff.transform.rotation = transform.rotation;		
				break;
			case RapidType.R_TYPE:
				break;
			}
		}	
	}
	
	public void InitRapidSkill(GameObject baseobj, Vector3 pos, Quaternion rot, GameObject target)
	{
		_baseObj = baseobj;
		transform.position = pos;
		transform.rotation = rot;
		_attackTarget = target;
		
		// The coroutine runs to its first yield inside this call, so the first strike happens here
		// and the owner and target must already be set.
		StartCoroutine("DotDamage");
	}
	
	protected override void Awake()
	{
		if(_eff != null)
			Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect", _eff.name, _eff, 3);
		if(_hiteff != null)
			Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _hiteff.name, _hiteff, 3);
	}
	protected override void Update()
	{
	}
}

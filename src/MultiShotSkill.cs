/*
 * Fires a fan of pooled arrow effects. Awake registers the effect prefab with the effect pool
 * under "SkillEffect". InitMultiShotSkill then exports _multiCnt copies, initializes each
 * ArrowSkill with the owner tower's AP, and aims it around dir.
 */
using UnityEngine;

/****************************관통 멀티샷 스킬입니다********************************/
public class MultiShotSkill : BaseSkill
{
	[SerializeField]
	private int _multiCnt;

	private void OnEnable()
	{
		// 부모 클래스를 초기화한다
		this.OnEnableChild();
	}

	private void OnDisable()
	{
		this.OnDisableChild();
		this.transform.position = Vector3.zero;
	}

	protected override void Awake()
	{
		base.Awake();

		if(_eff != null)
		{
			Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect", _eff.name, this._eff, 2);
		}
	}

	protected override void Update()
	{
		base.Update();
	}

	public void InitMultiShotSkill(GameObject par, Vector3 dir, float skillper = 1.0f, string ele = "")
	{
		_baseObj = par;
		_skillPer = skillper;

		GameObject eff;
		for(int i = 0; i < _multiCnt; i++)
		{
			eff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", this._eff.name);
			if(eff.GetComponent<ArrowSkill>() != null)
			{
				// The owner passed as par must carry a BaseTower, because its AP is read for every
				// arrow.
				eff.GetComponent<ArrowSkill>().InitArrowSkill(_baseObj, _baseObj.GetComponent<BaseTower>().GetAP(), null, _hiteff, _skillPer, ele);
			}
			eff.transform.rotation = Quaternion.LookRotation(dir);
			// Spreads the arrows 11 degrees apart, starting at -11 degrees of yaw. With _multiCnt
			// 3, the arrows point at -11, 0 and +11 degrees.
			eff.transform.eulerAngles += new Vector3(0f, 11 * i - 11, 0f);
		}
	}
}

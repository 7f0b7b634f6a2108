/*
 * A lightning strike that damages its target once when started, then keeps a stretched particle
 * beam aimed from its own position to the target. InitLightningSkill places the strike, optionally
 * dropping it 24 units above a point near the target. It then applies damage and the CC check,
 * sizes the beam emitter to the distance and plays the sound. Each Update, CheckDist re-aims and
 * re-stretches the beam while a target exists and _complate is set. OnDisable clears that flag and
 * moves the object back to the origin, so nothing updates until the next InitLightningSkill.
 */
using UnityEngine;
using System.Collections;

public class LightningSkill : BaseSkill {
	private ParticleSystemRenderer _particleRenderer;
	private ParticleSystem _particle;
	/// <summary>
	/// Shape module of the child particle system; writing box through it changes that particle
	/// system's emitter shape.
	/// </summary>
	private ParticleSystem.ShapeModule sm;
	[SerializeField] private bool _drop;

	private bool _complate = false;
	
	private void OnEnable() {
		OnEnableChild();
	}

	private void OnDisable() {
		OnDisableChild();
		_complate = false;
		this.transform.position = Vector3.zero;
	}

	protected override void Awake() {
		base.Awake();
		
		if(_hiteff != null) {
			// Registers the hit effect in the effect pool under "NormalEffect" with a count of 1,
			// so InitLightningSkill can export it by name.
			Singleton <EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _hiteff.name, _hiteff, 1);
		}

		if(_particle == null) {
			_particle = this.transform.Find("ElectricitySmall").GetComponent<ParticleSystem>();
			_particleRenderer = this.GetComponent <ParticleSystemRenderer>();
			sm = _particle.shape;
		}
	}

	protected override void Update() {
		base.Update();
		CheckDist();
	}
	public void InitLightningSkill(GameObject par, GameObject tar, Vector3 pos, float damageValue, string element = "") {
		
		_complate = true;
		_baseObj = par;
		transform.position = pos;
		_attackTarget = tar;
		_skillPer = damageValue;
		
		if(_drop) {
			// Random.Range with int arguments excludes the maximum, so the x and z offsets each
			// fall between -3 and 3.
			transform.position = _attackTarget.transform.position + new Vector3(Random.Range(-3, 4), 24, Random.Range(-3, 4));
		}
		
		if(_hiteff != null) {
			GameObject hit = Singleton <EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
			hit.transform.position = _attackTarget.transform.position;
		}

		_attackTarget.GetComponent <BaseMonster>().SetDamage(_baseObj, element, 1, 1);
		CheckCC(_attackTarget);
		float dist = Vector3.Distance(_attackTarget.transform.position, this.transform.position);
		// The emitter sits halfway back along local -z and its box spans the full gap. For targets
		// 10 units apart, z is -5 and the box depth is 10.
		_particle.gameObject.transform.localPosition = new Vector3(0, 0, -dist / 2);
		sm.box = new Vector3(0.3f, 0.3f, dist);
		CheckDist();
		Singleton <SoundManager>.Instance.PlaySound(_sfx);
	}
	
	IEnumerator GoTarget() {
		_skillDir = _attackTarget.transform.position - transform.position;
		RotationDir(-_skillDir);
		float tickTime = 0;
		while(true) {	
			// tickTime gains 5 per second and stops at 0.95, so the beam grows to full length in
			// about 0.19 seconds.
			tickTime += Time.deltaTime * 5;
			float dist = Vector3.Distance(_attackTarget.transform.position, transform.position);
			_particleRenderer.lengthScale = dist * tickTime;
			if(tickTime >= 0.95) {
				_complate = true;
				break;
			}

			yield return null;
		}
	}

	private void CheckDist() {
		// Runs only after InitLightningSkill has set _complate, and stops once OnDisable clears
		// it.
		if(_attackTarget != null && _complate) {
			float dist = Vector3.Distance(_attackTarget.transform.position, transform.position);
			_particleRenderer.lengthScale = dist;
			_skillDir = _attackTarget.transform.position - transform.position;
			// RotationDir gets the reversed direction, from the target back toward this object.
			RotationDir(-_skillDir);
		}
	}
}

/*
 * Applies a melee hit in one call: InitMeleeSkill stores attacker and target, spawns a hit effect,
 * deals damage, checks crowd control, plays a sound and deactivates the object, whose OnDisable
 * then moves it back to the origin.
 */
using UnityEngine;

public class MeleeSkill : BaseSkill {
    [SerializeField]
    private bool _dir;
    private void OnEnable() {
        OnEnableChild();
    }
    private void OnDisable() {
        OnDisableChild();
        transform.position = Vector3.zero;
    }

    public void InitMeleeSkill(GameObject par, GameObject tar, float skillper = 1.0f, string element = "") {
        _baseObj = par;
        _attackTarget = tar;
        _skillPer = skillper;
        _element = element;
        var effect = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
        effect.transform.position = _attackTarget.transform.position - transform.forward * 1.1f;
        // With _dir set, the effect faces opposite the tower's MoveDir, which requires par to
        // carry BaseTower; otherwise it copies the attacker's rotation.
        effect.transform.rotation = _dir ? Quaternion.LookRotation(-_baseObj.GetComponent<BaseTower>().MoveDir) : _baseObj.transform.rotation;
        _attackTarget.GetComponent<BaseMonster>().SetDamage(_baseObj, _element, 1f, 1f);
        CheckCC(_attackTarget.gameObject);
        Singleton<SoundManager>.Instance.PlaySound(_sfx);
        gameObject.SetActive(false);
    }
    protected override void Awake() {
        base.Awake();
    }

    protected override void Update() {
        base.Update();
    }
}

/*
 * Fires a burst of arrows at one target. InitRapidSkill records the tower and target and starts
 * DotDamage, which calls SetDamage immediately and again after each _oneticTime. Only the T_TYPE
 * variant launches a pooled ArrowSkill from the tower's attack point.
 */
using UnityEngine;
using System.Collections;

public class RapidLightning : BaseSkill {
    [SerializeField]
    private float _oneticTime;
    [SerializeField]
    private int _ticCnt;
    public int TicCnt {
        get { return _ticCnt; }
        set { _ticCnt = value; }
    }

    private enum RapidType { T_TYPE, R_TYPE}

    [SerializeField]
    private RapidType _state;

    private void OnEnable() {
        OnEnableChild();
    }

    private void OnDisable() {
        OnDisableChild();
        transform.position = Vector3.zero;
    }

    /// <summary>
    /// Fires _ticCnt + 1 shots in total: with _ticCnt 3, one at the start and three more, one per
    /// interval.
    /// </summary>
    private IEnumerator DotDamage() {
        float temptime = 0f;
        int tempcnt = 0;
        SetDamage();
        // A _ticCnt of zero or less leaves only that first shot.
        while(tempcnt < _ticCnt) {
            temptime += Time.deltaTime;
            if(temptime > _oneticTime) {
                tempcnt++;
                SetDamage();
                temptime = 0f;
                if(tempcnt == _ticCnt)
                    break;
            }
            yield return null;
        }
    }

    private void SetDamage() {
        if(_attackTarget != null) {
            switch(_state) {
                case RapidType.T_TYPE:
                    GameObject temp = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _eff.name);
                    // Random.Range with integer bounds excludes the upper bound, so each axis is
                    // offset by -1, 0 or 1.
                    temp.GetComponent<ArrowSkill>().InitArrowSkill(_baseObj,
                        _baseObj.GetComponent<BaseTower>().GetAP() + new Vector3(Random.Range(-1,2), Random.Range(-1, 2), Random.Range(-1, 2)),
                        _attackTarget, _hiteff);
                    temp.transform.rotation = transform.rotation;
                    break;
                case RapidType.R_TYPE:
                    break;
            }
        }
    }

    public void InitRapidSkill(GameObject baseobj, Vector3 pos, Quaternion rot, GameObject target) {
        _baseObj = baseobj;
        transform.position = pos;
        transform.rotation = rot;
        _attackTarget = target;
        StartCoroutine("DotDamage");
    }

    /// <summary>
    /// Registers _eff in the "SkillEffect" pool so SetDamage can export it by name, and registers
    /// _hiteff in "NormalEffect".
    /// </summary>
    protected override void Awake() {
        if(_eff != null) {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect", _eff.name, _eff, 3);
        }
        if(_hiteff != null) {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _hiteff.name, _hiteff, 3);
        }
    }

    protected override void Update() {
    }
}

/*
 * Area damage skill spawned from a tower. InitRangeSkill places it and starts DotDamage, which on
 * a fixed interval hits every living monster found near the collider center. Each hit spawns a
 * pooled hit effect, applies the tower's damage through BaseMonster.SetDamage and runs CheckCC.
 * OnDisable resets the position and stops the sound so the pooled object can be reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RangeSkill : BaseSkill {
    private GameObject _playingSound;

    [SerializeField]
    private RangeType _type;

    private float _oneticTime;
    private int _ticCnt;
    public int TicCnt {
        get { return _ticCnt; }
        set { _ticCnt = value; }
    }
    [SerializeField]
    private float _oritic;
    [SerializeField]
    private int _oriCnt;

    private List<BaseFsm> _monList = new List<BaseFsm>();

    private float _radius;

    [SerializeField]
    private int _targetCnt;

    private enum RangeType { Breath, Move, Dot}

    private void OnEnable() {
        OnEnableChild();
    }

    private void OnDisable() {
        OnDisableChild();
        transform.position = Vector3.zero;
        Singleton<SoundManager>.Instance.StopSound(_sfx,_playingSound);
        _playingSound = null;
    }

    /// <summary>
    /// The first hit lands at once and later ones land one interval apart. With _ticCnt 3, hits
    /// land at 0, 1 and 2 intervals, and the loop ends at the third interval check. A _ticCnt below
    /// 1 never matches, so then only the stage returning to "IDLE" stops it.
    /// </summary>
    private IEnumerator DotDamage() {
        float temptime = 0f;
        int tempcnt = 0;
        tempcnt++;
        SetDamage();
        while(true) {
            temptime += Time.deltaTime;
            if(temptime > _oneticTime) {
                if(tempcnt == _ticCnt ||
                    Singleton<MonsterManager>.Instance.GetStageState() == "IDLE") {
                    _currentTime = 0f;
                    break;
                }
                tempcnt++;
                SetDamage();
                temptime = 0f;
            }
            yield return null;
        }
    }

    private void SetDamage() {
        // Searches a sphere centered on the collider center shifted along forward, using the
        // radius cached in Awake, capped at _targetCnt, and refills the reused _monList.
        Singleton<MonsterManager>.Instance.GetNearMonster(transform.position + transform.forward * GetComponent<SphereCollider>().center.z,
            _radius, _targetCnt, _monList);
        AbilityStat baseability = _baseObj.GetComponent<BaseTower>().Ability;
        for(int i = 0; i < _monList.Count; i++) {
            if(_monList[i].GetComponent<BaseMonster>().Ability.Life == true) {
                if(_hiteff != null) {
                    GameObject tempeff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
                    // Places the effect 1.1 units back from the monster along the skill's facing.
                    tempeff.transform.position = _monList[i].transform.position - transform.forward * 1.1f;
                    tempeff.transform.rotation = transform.rotation;
                }
                _monList[i].GetComponent<BaseMonster>().SetDamage(_baseObj, string.Empty, 1f, _baseObj.GetComponent<BaseTower>().SkillPer2);
                CheckCC(_monList[i].gameObject);
            }
        }
    }

    public void InitRangeSkill(GameObject baseobj, Vector3 pos, Quaternion rot, float spd = 1f, float skillper = 1f) {
        _baseObj = baseobj;
        transform.position = pos;
        transform.rotation = rot;
        // Breath scales both values by spd, so _oriCnt 10, _oritic 0.5 and spd 2 give 20 hits
        // every 0.25 seconds. The int cast truncates, so 5 × 1.5 gives 7.
        if(_type == RangeType.Breath) {
            TicCnt = (int)(_oriCnt * spd);
            _oneticTime = _oritic / spd;
        }
        else {
            TicCnt = _oriCnt;
            _oneticTime = _oritic;
        }
        _skillPer = skillper;
        StartCoroutine("DotDamage");
        _playingSound = Singleton<SoundManager>.Instance.PlaySound(_sfx);
    }

    protected override void Awake() {
        if(_hiteff != null) {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _hiteff.name, _hiteff, 1);
        }
        _radius = GetComponent<SphereCollider>().radius;
    }

    protected override void Update() {

    }
}

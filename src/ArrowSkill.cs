/*
 * Pooled arrow projectile whose ArrowType decides how it moves each frame and how it deals damage:
 * straight shots hit the first living monster (NTT_TYPE pierces up to _maxHitCnt), homing shots
 * react only to their own target, and parabolic shots land after a fixed flight time.
 * InitArrowSkill must run after each export from the pool to set owner, start position, target,
 * hit effect, damage scale and element. Each type deactivates itself once done, and OnDisable
 * resets its position and destroys the trail so the object can be reused.
 */
using UnityEngine;

public class ArrowSkill : BaseSkill
{
    private enum ArrowType
    {
        NT_TYPE,
        T_TYPE,
        TR_TYPE,
        PALA_TYPE,
        PALAR_TYPE,
        NTT_TYPE
    }

    /// <summary>
    /// Hits landed by an NTT_TYPE arrow since InitArrowSkill, compared against _maxHitCnt.
    /// </summary>
    private int _currentHitCnt;

    [SerializeField]
    private int _maxHitCnt;
    [SerializeField]
    private ArrowType _arrowType;
    [SerializeField]
    private GameObject _trail;
    private GameObject _currentTrail;
    [SerializeField]
    private GameObject _rangeEff;
    [SerializeField]
    private float _height = 1f;
    /// <summary>
    /// Seconds since the parabola started; reset on enable and when the arc ends.
    /// </summary>
    private float _flightTime;
    private Vector3 _destPoint;
    private float _distance;

    public GameObject RangeEff
    {
        get
        {
            return _rangeEff;
        }

        set
        {
            _rangeEff = value;
        }
    }

    private void OnEnable()
    {
        OnEnableChild();
        _flightTime = 0f;
    }

    private void OnDisable()
    {
        OnDisableChild();
        transform.position = Vector3.zero;

        // The trail is destroyed rather than kept, so InitArrowSkill creates a new one on the next
        // use.
        if (_currentTrail != null)
        {
            Destroy(_currentTrail);
            _currentTrail = null;
        }
    }

    // 화살 스킬 생성시 호출해주는 초기화 함수.
    public void InitArrowSkill(GameObject parent, Vector3 pos, GameObject target, GameObject hiteff, float skillper = 1.0f, string ele = "")
    {
        _baseObj = parent;
        transform.position = pos;
        _attackTarget = target;

        // A hit effect is adopted only when none is set yet, so a pooled arrow keeps the first one
        // it was given and null arguments leave it unchanged.
        if (hiteff != null && _hiteff == null)
        {
            _hiteff = hiteff;
        }

        _skillPer = skillper;
        _currentHitCnt = 0;
        _element = ele;

        if (_currentTrail == null && _trail != null)
        {
            //_trail용이펙트 생성
            _currentTrail = Instantiate(_trail);
            _currentTrail.transform.parent = transform;
            _currentTrail.transform.localPosition = Vector3.zero;
        }

        // Parabolic types fix the landing point, distance and direction at launch, measured from
        // the owner's position rather than the arrow's start point.
        if (_arrowType == ArrowType.PALA_TYPE || _arrowType == ArrowType.PALAR_TYPE)
        {
            _destPoint = _attackTarget.transform.position;

            _distance = Vector3.Distance(_destPoint, _baseObj.transform.position);

            _skillDir = (_destPoint - _baseObj.transform.position).normalized;

        }

        Singleton<SoundManager>.Instance.PlaySound(_sfx);
    }

    protected override void Awake()
    {
        if (_rangeEff != null)
        {
            // Registers the area effect in the pool under SkillEffect so TR_TYPE and PALAR_TYPE
            // can export it by name on impact.
            Singleton<EffectPoolManager>.Instance.AddEffectDic("SkillEffect", _rangeEff.name, _rangeEff, 1);
        }

        _currentHitCnt = 0;
    }

    protected override void Update()
    {
        // T_TYPE and PALA_TYPE shut down once their target is inactive, since they only hurt that
        // target.
        if (_arrowType == ArrowType.T_TYPE || _arrowType == ArrowType.PALA_TYPE)
        {
            if (!_attackTarget.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        switch (_arrowType)
        {
            case ArrowType.NT_TYPE:
                {
                    MoveSkill();
                }
                break;
            case ArrowType.T_TYPE:
                {
                    if (_attackTarget)
                    {
                        // Homing types recompute direction and rotation toward the target every
                        // frame before moving.
                        SkillDirCalc();
                        RotationDir(_skillDir);
                        MoveSkill();
                    }
                }
                break;
            case ArrowType.TR_TYPE:
                {
                    SkillDirCalc();
                    RotationDir(_skillDir);
                    MoveSkill();
                }
                break;
            case ArrowType.PALA_TYPE:
                {
                    MoveParabola();
                }
                break;
            case ArrowType.PALAR_TYPE:
                {
                    MoveParabola();
                }
                break;
            case ArrowType.NTT_TYPE:
                {
                    MoveSkill();
                }
                break;
            default:
                break;
        }
    }
    private void MoveParabola()
    {
        _flightTime += Time.deltaTime;

        // Sin(4πt) is positive for the first 0.25 s and negative after, so the arrow climbs then
        // drops; the arc stops at 0.48 s, just short of the 0.5 s half period.
        transform.position += Vector3.up * _height * Mathf.Sin(Mathf.PI * _flightTime * 4);

        // Horizontal speed is twice the launch distance per second, so 0.48 s covers about 96
        // percent of it, e.g. 9.6 of 10 units.
        transform.position += _distance * _skillDir * Time.deltaTime * 2f;
        if (_flightTime > 0.48f)
        {
            _flightTime = 0f;

            if (_arrowType == ArrowType.PALA_TYPE)
            {
                GameObject hiteff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
                // The hit effect sits 1.1 units back along the arrow's forward from the target's
                // centre.
                hiteff.transform.position = _attackTarget.transform.position - transform.forward * 1.1f;
                hiteff.transform.rotation = transform.rotation;

                _attackTarget.GetComponent<BaseMonster>().SetDamage(_baseObj, _element, 1.0f);

                // 여튼 활성화 비활성화 둘중에는 오브젝트를 비활성화 해줘야 한다.
                gameObject.SetActive(false);
            }
            else if (_arrowType == ArrowType.PALAR_TYPE)
            {
                //////////////풀링
                GameObject hiteff = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _rangeEff.name);
                // PALAR_TYPE drops the area skill on the landing point fixed at launch, not on the
                // target's current position.
                hiteff.GetComponent<RangeSkill>().InitRangeSkill(_baseObj, _destPoint, transform.rotation, 1.0f, _skillPer);

                gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("Monster"))
        {
            // Straight types damage any living monster they touch and return, so the target-only
            // block below is skipped.
            if (_arrowType == ArrowType.NT_TYPE || _arrowType == ArrowType.NTT_TYPE)
            {
                if (other.GetComponent<NormalMonster>().Ability.Life)
                {
                    if (_arrowType == ArrowType.NTT_TYPE)
                    {
                        // Once NTT_TYPE has hit _maxHitCnt monsters it passes through others
                        // without effect.
                        if (_maxHitCnt <= _currentHitCnt)
                        {
                            return;
                        }
                    }

                    AbilityStat stat = _baseObj.GetComponent<BaseFsm>().Ability;

                    if (_hiteff != null)
                    {
                        GameObject hiteff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
                        hiteff.transform.position = other.transform.position - transform.forward * 1.1f;
                        hiteff.transform.rotation = transform.rotation;
                    }

                    other.GetComponent<BaseMonster>().SetDamage(_baseObj, _element, 1.0f);

                    //CC 체크
                    CheckCC(other.gameObject);

                    // NT_TYPE disappears on its first hit; NTT_TYPE counts the hit and keeps
                    // flying.
                    if (_arrowType == ArrowType.NT_TYPE)
                    {
                        gameObject.SetActive(false);
                    }
                    else if (_arrowType == ArrowType.NTT_TYPE)
                    {
                        _currentHitCnt++;
                    }
                    return;
                }
            }
        }

        // Homing types ignore every monster except their own attack target.
        if (other.transform.CompareTag("Monster") && other.gameObject == _attackTarget)
        {
            AbilityStat stat = _baseObj.GetComponent<BaseFsm>().Ability;

            if (_arrowType == ArrowType.T_TYPE)
            {
                GameObject hiteff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
                hiteff.transform.position = other.transform.position - transform.forward * 1.1f;
                hiteff.transform.rotation = transform.rotation;
                // T_TYPE adds the owner tower's SkillPer2, so the owner must carry a BaseTower.
                _attackTarget.GetComponent<BaseMonster>().SetDamage(_baseObj, _element, 1.0f, _baseObj.GetComponent<BaseTower>().SkillPer2);

                CheckCC(other.gameObject);

                gameObject.SetActive(false);
            }
            else if (_arrowType == ArrowType.TR_TYPE)
            {//////////////풀링
                GameObject skill = Singleton<EffectPoolManager>.Instance.ExportEffect("SkillEffect", _rangeEff.name);
                // TR_TYPE centres the area skill on the monster it hit.
                skill.GetComponent<RangeSkill>().InitRangeSkill(_baseObj, other.transform.position, transform.rotation, 1.0f);
                gameObject.SetActive(false);
            }
        }
    }
}

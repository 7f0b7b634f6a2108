/*
 * Continuous beam from a tower's attack point to one monster. InitBeamSkill exports the start and
 * hit effects from the pool, sizes the particle shape to the distance, starts the BasicBeam
 * coroutine and plays the skill sound. BasicBeam deals damage at once and then at even intervals,
 * and it calls DrawLine every frame so the line renderer and effects follow the moving target.
 * Update hides the effects when the target is lost, and OnDisable puts the object back into a
 * reusable state.
 */
using UnityEngine;
using System.Collections;

public class BeamSkill : BaseSkill
{
    /// <summary>
    /// Tick count per lifetime; Awake copies it into _orihitCnt, so each InitBeamSkill scales from
    /// the serialized value instead of compounding earlier speed factors.
    /// </summary>
    [SerializeField]private int _hitCnt;
    private int _orihitCnt;
    ParticleSystem _particle;
    ParticleSystem.ShapeModule sm;

    private LineRenderer _lineRenderer;

    Vector3 _startPos;
    Vector3 _targetPos;
    GameObject _startBeamEff;
    GameObject _hitBeamEff;

    private GameObject _playingSound;

    private void OnEnable()
    {
        OnEnableChild();
    }

    private void OnDisable()
    {
        OnDisableChild();
        // The position is reset, the looping sound is stopped and the end effects go back to the
        // pool, so a pooled beam reused later starts clean.
        transform.position = Vector3.zero;
        Singleton<SoundManager>.Instance.StopSound(_sfx, _playingSound);
        _playingSound = null;
        if (_startBeamEff != null) _startBeamEff.SetActive(false);
        if (_hitBeamEff != null) _hitBeamEff.SetActive(false);
        _startBeamEff = null;
        _hitBeamEff = null;
    }

    IEnumerator BasicBeam()
    {
        float dottime = 0;
        SetDamage();

        while (true)
        {
            dottime += Time.deltaTime;

            // Damage is spread across the lifetime: with _lifeTime 2 and _hitCnt 4, a tick fires
            // once more than 0.5 seconds have built up, and resetting to 0 drops the overshoot.
            if(dottime > _lifeTime / _hitCnt)
            {
                dottime = 0;
                SetDamage();
            }

            DrawLine();
            yield return null;
        }
    }

    public void SetDamage()
    {
        // Damage is credited to _baseObj, the tower that fired the beam.
        _attackTarget.GetComponent<BaseMonster>().SetDamage(_baseObj, string.Empty, 1, 1);
    }

    public void DrawLine()
    {
        // Skipped while the target is missing or inactive, so the last positions stay in place
        // until Update hides the effects.
        if (_attackTarget != null && _attackTarget.activeSelf)
        {
            _startPos = _baseObj.GetComponent<BaseTower>().GetAP();
            _targetPos = _attackTarget.transform.position;


            _lineRenderer.SetPosition(0, _startPos);
            _lineRenderer.SetPosition(1, _targetPos);

            // The start effect turns to face the target each frame, and the hit effect stays on
            // it.
            _startBeamEff.transform.rotation = Quaternion.LookRotation((_targetPos - _startPos).normalized);
            _hitBeamEff.transform.position = _attackTarget.transform.position;

            if(_particle == null)
            {
                _particle = _startBeamEff.transform.Find("Offshoot").GetComponent<ParticleSystem>();
                sm = _particle.shape;
            }

            // The emitter sits at half the distance with a box as deep as the distance, so it
            // spans the whole beam: a range of 8 puts it at z 4 with a depth of 8.
            float range = Vector3.Distance(_attackTarget.transform.position, _baseObj.GetComponent<BaseTower>().GetAP());

            _particle.gameObject.transform.localPosition = new Vector3(0, 0, range / 2);
            // Assigning to the cached ShapeModule still changes the particle system, because
            // Unity's module structs refer back to it.
            sm.box = new Vector3(1f, 1f, range);
        }
    }


    public void InitBeamSkill(GameObject par, GameObject target, float skillper = 1 , float spd = 1)
    {
        // Without a target nothing is exported or started; _currentTime is cleared and the method
        // returns.
        if (target == null)
        {
            _currentTime = 0;
            return;
        }

        _baseObj = par;
        _attackTarget = target;
        _skillPer = skillper;
        // Speed scales the tick count and is truncated: a base of 4 with spd 1.5 gives 6 ticks,
        // and with spd 1.2 it gives 4.
        _hitCnt = (int)(_orihitCnt * spd);

        _startBeamEff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _eff.name);
        _startBeamEff.transform.position = _baseObj.GetComponent<BaseTower>().GetAP();

        _hitBeamEff = Singleton<EffectPoolManager>.Instance.ExportEffect("NormalEffect", _hiteff.name);
        _hitBeamEff.transform.position = _attackTarget.transform.position;

        // The particle system is looked up on the "Offshoot" child of the first exported start
        // effect and cached for later calls.
        if (_particle == null)
        {
            _particle = _startBeamEff.transform.Find("Offshoot").GetComponent<ParticleSystem>();
            sm = _particle.shape;
        }

        float range = Vector3.Distance(_attackTarget.transform.position, _baseObj.GetComponent<BaseTower>().GetAP());

        _particle.gameObject.transform.localPosition = new Vector3(0, 0, range / 2);
        sm.box = new Vector3(0.3f, 0.3f, range);

        // Started by name; Unity stops the coroutine when this object is deactivated.
        StartCoroutine("BasicBeam");
        _playingSound = Singleton<SoundManager>.Instance.PlaySound(_sfx);
    }

    protected override void Awake()
    {
        base.Awake();
        _lineRenderer = GetComponent<LineRenderer>();


        if (_eff != null)
        {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _eff.name, _eff, 1);
        }

        if (_hiteff != null)
        {
            Singleton<EffectPoolManager>.Instance.AddEffectDic("NormalEffect", _hiteff.name, _hiteff, 1);
        }
        _orihitCnt = _hitCnt;

    }

    protected override void Update()
    {
        // If the target dies or is pooled, the lifetime is cleared and the pooled end effects, if
        // InitBeamSkill exported them, are hidden.
        if (_attackTarget == null || !_attackTarget.activeSelf)
        {
            _currentTime= 0;
            if (_startBeamEff != null) _startBeamEff.SetActive(false);
            if (_hitBeamEff != null) _hitBeamEff.SetActive(false);
        }
        base.Update();
    }
}

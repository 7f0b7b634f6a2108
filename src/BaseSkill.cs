/*
 * Base for skill projectiles built on BaseEffect. InitSkill places the skill, records the owner
 * and the target, and turns the skill flat toward the target. Subclasses then push it along its
 * facing with MoveSkill and call CheckCC on a hit to roll the crowd-control chance set in the
 * Inspector.
 */
using UnityEngine;

public class BaseSkill : BaseEffect
{
    [SerializeField] protected bool _elementPlusDmg;
    protected Vector3 _skillDir;
    [SerializeField] protected float _skillSpeed;

    [SerializeField] protected float _skillPer;

    protected enum CCTYPE {   NON = 0, SLOW, STUN, AIRBORN, KNOCKBACK, POISON, BLEEDING }
    [SerializeField] protected CCTYPE _ccType;
    [SerializeField] protected float _ccValue;
    [SerializeField] protected float _ccTime;
    /// <summary>
    /// Defaults to 100, so a skill with no value set in the Inspector applies its CC on every roll.
    /// </summary>
    [SerializeField] protected float _ccPer = 100;

    [SerializeField] protected GameObject _eff;
    [SerializeField] protected GameObject _hiteff;
    [SerializeField] protected GameObject _attackTarget;
    protected string _element;

    public float SkillPer { get { return _skillPer; } set { _skillPer = value; } }

    /// <summary>
    /// The position is set before SkillDirCalc because the direction runs from this transform to
    /// the target; with a null target the previous _skillDir is reused.
    /// </summary>
    public void InitSkill(GameObject parent, GameObject target, Vector3 pos)
    {
        _baseObj = parent;
        transform.position = pos;
        _attackTarget = target;
        SkillDirCalc();
        RotationDir(_skillDir);
    }


    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    // 몬스터가 아직 죽지 않았다는 가정하에 CC를 건다.
    protected void CheckCC(GameObject mon)
    {
        // _ccPer is a percent chance: Random.Range(1, 101) yields 1 to 100, so 100 always applies
        // the CC and 30 applies it on rolls 1 to 30, 30 percent of the time.
        if (_ccPer >= Random.Range(1, 101))
        {
            // Each case fetches BaseMonster from mon, so mon must carry that component; _ccValue
            // is the strength for slow, airborne and knockback, while stun uses only _ccTime.
            switch (_ccType)
            {
                case CCTYPE.SLOW:
                    {
                        mon.GetComponent<BaseMonster>().MakeSlow(_ccValue, _ccTime);
                    }
                    break;
                case CCTYPE.STUN:
                    {
                        mon.GetComponent<BaseMonster>().StunMonster(_ccTime);
                    }
                    break;
                case CCTYPE.AIRBORN:
                    {
                        mon.GetComponent<BaseMonster>().AirbornMonster(_ccValue);
                    }
                    break;
                case CCTYPE.KNOCKBACK:
                    {
                        mon.GetComponent<BaseMonster>().KnockbackMonster(_ccValue);
                    }
                    break;
                case CCTYPE.POISON:
                    {

                    }
                    break;
                case CCTYPE.BLEEDING:
                    {

                    }
                    break;
            }
        }
    }

    protected void SkillDirCalc()
    {
        if (_attackTarget != null)
        {
            _skillDir = Singleton<AlgorithmMgr>.Instance.DirVecCalc(_attackTarget.transform.position, transform.position);
        }
        // Zeroing y keeps the skill flying level even when the target stands higher or lower, and
        // it also runs when there is no target.
        _skillDir.y = 0;
    }

    protected void RotationDir(Vector3 dir)
    {
        // A zero vector gives LookRotation no direction, so the current rotation is kept instead.
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(dir);
        }
    }

    protected void MoveSkill()
    {
        // Speed is in units per second: with _skillSpeed 10 and a 0.02 second frame, the skill
        // moves 0.2 units along its facing.
        transform.position += transform.forward * _skillSpeed * Time.deltaTime;
    }
}

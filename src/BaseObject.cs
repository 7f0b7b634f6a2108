/*
 * Runs a per-object state machine: the serialized _currentState holds an ObjectState value, and
 * TransToCurrentState finds the runtime type's method named after that value plus "_Update", of
 * any visibility, by reflection. It caches that method per state and starts it as a coroutine.
 * Awake fetches the NavMeshAgent, Animator and AbilityStat, then starts the first state.
 * SetCurrentState changes only the enum and the animator parameters, so the new state's coroutine
 * starts only at a later TransToCurrentState call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System;
using System.Collections.Generic;

public class BaseObject : MonoBehaviour
{
    /// <summary>
    /// Value names must match the "_Update" method prefixes and the strings passed to
    /// SetCurrentState exactly, including case.
    /// </summary>
    protected enum ObjectState  
    {
        IDLE,
        RUN,
        ATTACK,
        DEATH,
        DAMAGE,
        STUN,
        AIRBORN,
        KNOCKBACK,
        DEFEAT,
        DISABLED
    }

    [SerializeField]
    protected ObjectState _currentState;

    private static IEnumerator DoNotFunc()
    {
        yield break;
    }

    /// <summary>
    /// Keys are boxed ObjectState values, filled lazily by TransToCurrentState; a state with no
    /// matching method never gets an entry, so its reflection lookup repeats on each call.
    /// </summary>
    protected Dictionary<Enum, Func<IEnumerator>> _myStateDic = new Dictionary<Enum, Func<IEnumerator>>();
    /// <summary>
    /// An empty routine until TransToCurrentState replaces it; for a state with no "_Update"
    /// method, that call leaves it null.
    /// </summary>
    public Func<IEnumerator> _currentStateFunc = DoNotFunc;

    public string GetCurrentState()
    {
        return _currentState.ToString();
    }

    protected void TransToCurrentState()
    {
        // TryGetValue writes its out argument even on a miss, so a cache miss sets
        // _currentStateFunc to null until a delegate is found; a RUN state with RUN_Update is
        // bound here once, and later calls hit the cache.
        if (!_myStateDic.TryGetValue(_currentState, out _currentStateFunc))
        {
            var method = GetType().GetMethod(_currentState.ToString() + "_Update", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod);

            if (method != null)
            {
                var func = System.Delegate.CreateDelegate(typeof(Func<IEnumerator>), this, method) as Func<IEnumerator>;
                _myStateDic.Add(_currentState, func);
            }
        }

        if (_myStateDic.ContainsKey(_currentState))
        {
            _currentStateFunc = _myStateDic[_currentState];
            // The coroutine is started by its method name on this object, not through the cached
            // delegate.
            StartCoroutine(_currentState.ToString() + "_Update");
        }
    }

    protected Vector3 _moveDir;
    protected NavMeshAgent _navAgent;

    protected AbilityStat _ability;

    protected Animator _ani;

    [SerializeField]
    protected GameObject _attackTarget;

    [SerializeField]
    protected Transform _AttackPoint;
    
    public Vector3 MoveDir
    {
        get
        {
            return _moveDir;
        }        
    }

    public NavMeshAgent NavAgent
    {
        get
        {
            return _navAgent;
        }
    }

    public GameObject AttackTarget
    {
        get
        {
            return _attackTarget;
        }
        set
        {
            _attackTarget = value;
        }
    }

    public AbilityStat Ability
    {
        get
        {
            return _ability;
        }
        set
        {
            _ability = value;
        }
    }

    /// <summary>
    /// Leaves _moveDir at its last value when there is no target.
    /// </summary>
    protected void MoveDirCalc()
    {
        if (_attackTarget != null)
        {
            _moveDir = Singleton<AlgorithmMgr>.Instance.DirVecCalc(_attackTarget.transform.position, transform.position);
        }
    }

    protected void RotationDir(Vector3 dir)
    {
        // The vertical part is zeroed so the object turns only about the y axis: a dir of (3, 5,
        // 4) faces along (3, 0, 4).
        dir.y = 0.0f;

        transform.rotation = Quaternion.LookRotation(dir);
    }

    protected void RotationDir(Vector3 dir, float value)
    {
        // Unlike the one-argument overload, this keeps dir's y and turns at most value degrees per
        // call: from a heading of 0° toward 90° with a value of 10, each call adds 10° until it
        // arrives.
        Quaternion newDir = Quaternion.LookRotation(dir);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, newDir, value);
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not in
    /// ObjectState, such as "Run" for RUN.
    /// </summary>
    public void SetCurrentState(string statename)
    {
        _currentState = (ObjectState)Enum.Parse(typeof(ObjectState), statename);
    }

    public void SetCurrentState(string statename, string triggerstr)
    {
        _currentState = (ObjectState)Enum.Parse(typeof(ObjectState), statename);
        _ani.SetTrigger(triggerstr);
    }

    public void SetCurrentState(string statename, string triggerstr, bool value)
    {
        _currentState = (ObjectState)Enum.Parse(typeof(ObjectState), statename);
        _ani.SetBool(triggerstr, value);
    }

    public void SetCurrentState(string statename, string triggerstr, float anispeed)
    {
        _currentState = (ObjectState)Enum.Parse(typeof(ObjectState), statename);
        _ani.SetTrigger(triggerstr);
        // The speed stays on the Animator after this call; the other overloads do not reset it.
        _ani.speed = anispeed;
    }

    public void ChangeLayer(int layernumber)
    {
        // The result includes this object's own Transform but, by default, skips inactive
        // children, which keep their old layer.
        Transform[] tf = GetComponentsInChildren<Transform>();

        foreach (Transform t in tf)
        {
            t.gameObject.layer = layernumber;
        }        
    }

    protected virtual void Awake()
    {
        _navAgent = GetComponent<NavMeshAgent>();
        _ani = GetComponent<Animator>();
        _ability = GetComponent<AbilityStat>();

        // Runs after the component fetches so the first state's routine can use them; the first
        // state is the serialized value, IDLE when unset.
        TransToCurrentState();
    }
}

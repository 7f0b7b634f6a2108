/*
 * Drives a monster that walks left until it touches an object tagged DeadLine, then attacks, and
 * it also handles stun, knockback, airborne and death. Each STATE_Update coroutine loops once per
 * frame while _currentState still equals its state, asks for changes through SetCurrentState, and
 * calls TransToCurrentState after its loop ends. The _att flag is set at the line and cleared by
 * knockback, and it lets IDLE and RUN go straight to ATTACK.
 */
using UnityEngine;
using System.Collections;

public class NormalMonster : BaseMonster {

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only a running monster reacts to the line, so a monster in any other state that passes
        // through it neither attacks nor sets _att.
        if (other.CompareTag("DeadLine")
            && _currentState == ObjectState.RUN)
        {
            SetCurrentState("ATTACK", "Attack");
            _att = true;
        }
    }

    IEnumerator IDLE_Update()
    {
        // Reset on each entry into IDLE. With _attTime 1.5, ATTACK is requested on the first frame
        // the sum passes 1.5 seconds.
        float attTime = 0.0f;
        while (_currentState == ObjectState.IDLE)
        {
            if (_att == true)
            {
                attTime += Time.deltaTime;

                if (attTime > _attTime)
                {
                    SetCurrentState("ATTACK", "Attack");
                }
            }
            else
            {
                SetCurrentState("RUN", "Run");
            }
            yield return null;
        }
        TransToCurrentState();
    }
    IEnumerator RUN_Update()
    {
        while (_currentState == ObjectState.RUN)
        {
            _moveDir = Vector3.left;
            _moveDir = _moveDir.normalized;
            RotationDir(_moveDir);
            // The transform is moved directly, with NavAgent.speed used only as the rate: at speed
            // 2 and 60 frames per second the monster moves 1/30 unit left per frame.
            transform.position += _moveDir * NavAgent.speed * Time.deltaTime;

            if (_att == true)
            {
                SetCurrentState("ATTACK", "Attack");
            }
            yield return null;
        }
        TransToCurrentState();
    }
    IEnumerator ATTACK_Update()
    {
        while (_currentState == ObjectState.ATTACK)
        {
            yield return null;
        }
        TransToCurrentState();
    }
    IEnumerator STUN_Update()
    {
        _stunCheck = true;
        while (_currentState == ObjectState.STUN)
        {
            _stunTime -= Time.deltaTime;

            if (_stunTime <= 0.0f)
            {
                SetCurrentState("IDLE", "Idle");
            }
            yield return null;
        }
        _stunTime = 0.0f;
        _stunCheck = false;
        TransToCurrentState();
    }

    IEnumerator KNOCKBACK_Update()
    {
        _knockbackCheck = true;
        float backtime = 0.0f;
        while (_currentState == ObjectState.KNOCKBACK)
        {
            transform.position += Vector3.right * _knockbackValue * Time.deltaTime;

            backtime += Time.deltaTime;

            if (backtime > 0.15f)
            {
                SetCurrentState("IDLE", "Idle");
            }
            yield return null;
        }
        _knockbackCheck = false;
        // Clearing _att makes the following IDLE return to RUN instead of counting toward another
        // attack.
        _att = false;
        TransToCurrentState();
    }
    IEnumerator AIRBORN_Update()
    {
        _airbornCheck = true;
        GetComponent<Rigidbody>().isKinematic = false;
        _navAgent.enabled = false;
        float airtime = 0.0f;
        while (_currentState == ObjectState.AIRBORN)
        {
            transform.position += Vector3.up * _airbornValue * Time.deltaTime;
            airtime += Time.deltaTime;

            if(transform.position.y < 0.0f
                ||airtime > 1.5f)
            {
                SetCurrentState("IDLE", "Idle");
            }
            yield return null;
        }
        _airbornCheck = false;
        _navAgent.enabled = true;
        GetComponent<Rigidbody>().isKinematic = true;
        TransToCurrentState();
    }

    IEnumerator DEATH_Update()
    {
        transform.position = new Vector3(transform.position.x, 0.0f, transform.position.z);
        float deadtime = 0.0f;
        while (_currentState == ObjectState.DEATH)
        {
            deadtime += Time.deltaTime;
            if (deadtime > 2.0f)
            {
                _downMonster = true;
            }
            yield return null;
        }
        TransToCurrentState();
    }
    void StartMotion(string str)
    {
    }
    void HitEvent(string str)
    {
        // Damage is OriAtkDmg cast to int, so a fractional value such as 7.8 is truncated to 7.
        Singleton<UIManager>.Instance.ExportUI("MyHP").GetComponent<PlayerHp>().SetDamage((int)Ability.OriAtkDmg);
    }
    void EndMotion(string str)
    {
        // Assigns the field directly rather than through SetCurrentState. The ATTACK loop sees the
        // change on its next check and exits.
        _currentState = ObjectState.IDLE;
    }
}

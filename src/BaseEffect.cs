/*
 * A pooled visual effect with a lifetime. Enabling it resets the timer and, unless it is a buff
 * effect, starts a countdown coroutine that can follow a target and deactivates the object when
 * time runs out. OnEnableChild and OnDisableChild repeat the enable and disable resets for callers
 * that drive the effect by hand.
 */
using UnityEngine;
using System.Collections;

public class BaseEffect : MonoBehaviour
{
    [SerializeField]
    protected string _sfx;

    [SerializeField]
    protected bool _ontarget;
    public GameObject _atttarget;

    protected GameObject _baseObj;

    [SerializeField]
    protected float _lifeTime;

    [SerializeField]
    protected float _currentTime;
    
    protected GameObject _waitEff;
    protected GameObject _actEff;

    /// <summary>
    /// Buff effects never start the countdown, so they stay active until something else disables
    /// them.
    /// </summary>
    [SerializeField]
    protected bool _buffEffect;

    protected bool _isLife;

    public bool IsLife
    {
        get { return _isLife;}
    }

    public void OnEnableChild()
    {
        _currentTime = _lifeTime;
        _isLife = true;
        if (!_buffEffect)
        {
            StartCoroutine("CheckLifeTime");
        }
    }

    public void OnDisableChild()
    {
        _currentTime = 0.0f;
        _isLife = false;        
    }

    void OnEnable()
    {        
        _currentTime = _lifeTime;
        _isLife = true;
        if (!_buffEffect)
        {
            StartCoroutine("CheckLifeTime");
        }
    }

    void OnDisable()
    {        
        _currentTime = 0.0f;
        _isLife = false;
    }

    /// <summary>
    /// It is started by name, so renaming this method breaks both StartCoroutine calls. Unity stops
    /// it when the object is deactivated, and the next enable starts a fresh one. The effect
    /// follows _atttarget each frame only when _ontarget is set.
    /// </summary>
    IEnumerator CheckLifeTime()
    {
        while (_currentTime > 0.0f)
        {
            _currentTime -= Time.deltaTime;

            if (_ontarget && _atttarget != null)
            {
                transform.position = _atttarget.transform.position;
            }
            
            yield return null;
        }
        
        gameObject.SetActive(false);
    }

    protected virtual void Awake()
    {
        _isLife = true;
    }

    protected virtual void Update()
    {
    }
}

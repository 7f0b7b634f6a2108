/*
 * Effect that flags itself as a buff effect and carries a buff name, and InitBuffEffect places and
 * names it. Awake sets _buffEffect before base.Awake so the base setup sees the flag.
 */
using UnityEngine;

public class BuffEffect : BaseEffect
{
    [SerializeField] protected string _buffName;


    public string BuffName
    {
        get
        {
            return _buffName;
        }
        set
        {
            _buffName = value;
        }
    }

    protected override void Awake()
    {
        _buffEffect = true;
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    public void InitBuffEffect(string buffname, Vector3 pos)
    {
        transform.position = pos;

        _buffName = buffname;
    }
}

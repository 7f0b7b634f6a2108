/*
 * A base state-machine object that enters the DISABLED state once the base setup has run.
 */
using UnityEngine;

public class BaseFsm : BaseObject
{
    protected override void Awake()
    {
        base.Awake();
        base.SetCurrentState("DISABLED");


    }
}

using UnityEngine;

/// <summary>
/// A drop effect with no behaviour of its own beyond BaseEffect.
/// </summary>
public class DropItem : BaseEffect
{

    // Use this for initialization
    protected override void Awake () {
        base.Awake ();
    }

    // Update is called once per frame
    protected override void Update () {
        base.Update ();
    }
}

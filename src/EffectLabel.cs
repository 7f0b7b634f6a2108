/*
 * Animates a pooled floating number label: SetTarget snaps it to a target's position and starts a
 * coroutine that lifts it, drifts it sideways and fades it out over about one second.
 */
using UnityEngine;
using System.Collections;

public class EffectLabel : BaseEffect
{

    private UILabel _label;
    private float _gravity =0;
    private float _right;

    private GameObject _target;


    private void OnEnable()
    {
        OnEnableChild();
        transform.localScale = new Vector3(1,1,1);
        // Integer Random.Range(1,4) gives 1 to 3, so the sideways factor is 0.05, 0.10 or 0.15.
        _right = Random.Range(1,4) * 0.05f;

    }

    private void OnDisable()
    {
        OnDisableChild();
    }

    public void SetTarget(GameObject tar)
    {
        _target = tar;
        StartCoroutine(MovingLabel());
    }

    protected override void Awake ()
    {
        base.Awake ();
        _label = transform.Find("Label - Number").GetComponent<UILabel>();
    }



    protected override void Update ()
    {
        base.Update ();
    }

    IEnumerator MovingLabel()
    {
        _gravity =0;
        _label.alpha = 1;
        if(_target != null )
            transform.position = _target.transform.position; 
        while(true)
        {
            _gravity += Time.deltaTime * 0.5f;
            // The vertical step each frame is (0.1 - 0.9604 * _gravity) * 0.3, so the label rises
            // until _gravity is about 0.104 (roughly 0.21 s) and then falls; the loop ends when
            // _gravity passes 0.5, about one second, by which time alpha is near 0.
            transform.position += Vector3.up * (0.1f - Mathf.Pow(0.98f,2) * _gravity ) * 0.3f;
            transform.position += Vector3.right * _right * 5 * Time.deltaTime ;
            _label.alpha -= Time.deltaTime;
            if(_gravity> 0.5f)
                break;
            yield return null;
        }
    }
}

/*
 * Toggles an on/off switch widget that moves its knob and its label between positions set in the
 * inspector and activates or deactivates the Effect Camera child of the main camera.
 */
using UnityEngine;

public class EffectOnOff : BaseUI
{
    [SerializeField]
    private GameObject _switch; [SerializeField]
    private GameObject _label;

    [SerializeField]
    private Vector3 _switchOnPos;
    [SerializeField]
    private Vector3 _switchOffPos;
    [SerializeField]
    private Vector3 _labelOnPos;
    [SerializeField]
    private Vector3 _labelOffPos;


    //false == off  
    //true == ON  
    private bool _onoff;
    public bool OnOff{
        get{
            return _onoff;
        }
    }

    private GameObject _EffectCamera;
    protected override void Awake ()
    {
        base.Awake ();

        _label.GetComponent<UILabel>().text = "[FFCD00]ON";
    }

    void OnClick()
    {
        // Each click flips the stored state and applies the opposite of _onoff.
        if(_onoff)
            UpdateSwitch(false);
        else
            UpdateSwitch(true);

        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

    /// <summary>
    /// In the ON state the Effect Camera object is deactivated, and in the OFF state it is
    /// activated. The camera is looked up on first use, so Camera.main must exist and have that
    /// child by then.
    /// </summary>
    public void UpdateSwitch(bool isOn)
    {
        if(_EffectCamera == null)
            _EffectCamera = Camera.main.transform.Find("Effect Camera").gameObject;
        if(isOn)
        {
            _switch.transform.localPosition = _switchOnPos;
            _label.transform.localPosition = _labelOnPos;
            _label.GetComponent<UILabel>().text = "[FFCD00]ON";
            _onoff = true;
            _EffectCamera.SetActive(false);
        }
        else
        {
            _switch.transform.localPosition = _switchOffPos;
            _label.transform.localPosition = _labelOffPos;
            _label.GetComponent<UILabel>().text = "[B2AAAA]OFF";
            _onoff = false;
            _EffectCamera.SetActive(true);
        }
    }
}

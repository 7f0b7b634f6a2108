/*
 * Toggles one sound channel, background or effects according to _type, from a sliding switch. Each
 * click flips _onoff through UpdateSwitch. That method moves the knob and label to their
 * serialized positions, changes the coloured label text, stores 1 or 0 in PlayerPrefs and asks
 * SoundManager to reapply that channel.
 */
using UnityEngine;

public class OnOffButton : BaseUI {

    enum useType
    {
        BG = 0,
        EFF
    }

    [SerializeField]
    useType _type;
    [SerializeField]
    GameObject _switch;
    [SerializeField]
    GameObject _label;

    [SerializeField]
    Vector3 _switchOnPos;
    [SerializeField]
    Vector3 _switchOffPos;

    [SerializeField]
    Vector3 _labelOnPos;
    [SerializeField]
    Vector3 _labelOffPos;

    bool _onoff = true;

    public bool OnOff { get { return _onoff; } }

    protected override void Awake()
    {
        base.Awake();

        // Only the label text is set here. _onoff starts true, but the switch position and
        // PlayerPrefs stay as they are until UpdateSwitch is called.
        _label.GetComponent<UILabel>().text = "[FFCD00]ON";
    }

    void OnClick()
    {
        if (_onoff)
        {
            UpdateSwitch(false);
        }
        else
        {
            UpdateSwitch(true);
        }

        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

    /// <summary>
    /// Plays no click sound, unlike OnClick, and writes PlayerPrefs even when the state is
    /// unchanged.
    /// </summary>
    public void UpdateSwitch(bool isOn)
    {
        if (isOn)
        {
            _switch.transform.localPosition = _switchOnPos;
            _label.transform.localPosition = _labelOnPos;
            _label.GetComponent<UILabel>().text = "[FFCD00]ON";

            _onoff = true;

            if (_type == useType.BG)
            {
                PlayerPrefs.SetInt("BaseSound", 1);
                Singleton<SoundManager>.Instance.UpdateBGSound();
            }
            else if (_type == useType.EFF)
            {
                PlayerPrefs.SetInt("EffectSound", 1);
                Singleton<SoundManager>.Instance.UpdateEffSound();
            }
        }
        else
        {
            _switch.transform.localPosition = _switchOffPos;
            _label.transform.localPosition = _labelOffPos;
            _label.GetComponent<UILabel>().text = "[B2AAAA]OFF";

            _onoff = false;

            if (_type == useType.BG)
            {
                PlayerPrefs.SetInt("BaseSound", 0);
                Singleton<SoundManager>.Instance.UpdateBGSound();
            }
            else if (_type == useType.EFF)
            {
                PlayerPrefs.SetInt("EffectSound", 0);
                Singleton<SoundManager>.Instance.UpdateEffSound();
            }
        }
    }
}

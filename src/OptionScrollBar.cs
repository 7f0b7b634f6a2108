/*
 * Implements a drag slider with eleven integer steps, from -5 to 5. OnPress tracks whether the
 * knob is held. While it is held, Update moves the knob to the pointer, finds the step whose band
 * contains its local x, and snaps the knob and the bracketed label to that step. The CurrentValue
 * setter applies the same placement and label text for values set from code.
 */
using UnityEngine;

public class OptionScrollBar : BaseUI {

    [SerializeField]
    float _distValue;

    bool _isDown;

    [SerializeField]
    GameObject _btn;

    public int CurrentValue
    {
        get { return _currentValue; }
        set
        {
            _currentValue = value;
            // Steps are _distValue/5 apart, so with _distValue 100 a value of -3 sits at local x
            // -60.
            _btn.transform.localPosition = new Vector3((_distValue / 5.0f) * _currentValue, 0.0f, 0.0f);
            _valueLabel.text = "[ " + _currentValue + " ]";
        }
    }

    int _currentValue;

    [SerializeField]
    UILabel _valueLabel;

    void OnPress(bool isDown)
    {
        if (isDown)
            _isDown = true;
        else
            _isDown = false;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    void Update()
    {
        if (_isDown == true)
        {
              if (Application.platform == RuntimePlatform.Android)
                {
                    // On Android only the first touch is read, and both x and y follow it until
                    // the snap below sets local y back to 0.
                    Vector3 mousePosition = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0.0f);
                    mousePosition = _guiCamera.ScreenToWorldPoint(mousePosition);
                    _btn.transform.position = mousePosition;

                    // Each band is one step wide and centred on its step. With _distValue 100,
                    // local x 33 falls in 30..50 and gives 2, which places the knob at 40. An x
                    // exactly on a band edge, or outside -110..110, matches no band and keeps the
                    // previous value.
                    for (int i = -5; i < 6; ++i)
                    {
                        if (i * (_distValue / 5.0f) - (_distValue / 10.0f) < _btn.transform.localPosition.x)
                        {
                            if (_btn.transform.localPosition.x < i * (_distValue / 5.0f) + (_distValue / 10.0f))
                            {
                                _currentValue = i;
                                break;
                            }
                        }
                    }

                    _btn.transform.localPosition = new Vector3((_distValue / 5.0f) *  _currentValue, 0.0f, 0.0f);
                    _valueLabel.text = "[ " + _currentValue + " ]";
                }
                else
                {
                    Vector3 mousePosition = _guiCamera.ScreenToWorldPoint(Input.mousePosition);
                    _btn.transform.position = new Vector3(mousePosition.x, _btn.transform.position.y, 0.0f);

                    for (int i = -5; i < 6; ++i)
                    {
                        if (i * (_distValue / 5.0f) - (_distValue / 10.0f) < _btn.transform.localPosition.x)
                        {
                            if (_btn.transform.localPosition.x < i * (_distValue / 5.0f) + (_distValue / 10.0f))
                            {
                                _currentValue = i;
                                break;
                            }
                        }
                    }

                    _btn.transform.localPosition = new Vector3((_distValue / 5.0f) *  _currentValue, 0.0f, 0.0f);
                    _valueLabel.text = "[ " + _currentValue + " ]";
                }
        }
    }
}

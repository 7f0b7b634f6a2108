/*
 * Makes a UI object show a tooltip while it is held. OnPress records the press state and, on
 * release, hides the regular or big tooltip as chosen by _bigToolTip. While the object is pressed,
 * Update fills that tooltip with _text each frame and places it over this object. Player movement
 * through PlayManager is blocked for as long as the press lasts.
 */
using UnityEngine;

public class ToolTipObject : BaseUI
{
    private bool _touch = false;

    [SerializeField]
    private string _text;
    public string Text
    {
        get
        {
            return _text;
        }

        set
        {
            _text = value;
        }
    }

    [SerializeField]
    private Vector3 _oriPos;

    [SerializeField]
    private bool _bigToolTip;
    public bool BigToolTip
    {
        get
        {
            return _bigToolTip;
        }

        set
        {
            _bigToolTip = value;
        }
    }

    void OnPress(bool isPressed)
    {
        _touch = isPressed;
        if (!_touch)
        {
            if (!_bigToolTip)
            {
                UIManager.Instance.ExportUI("ToolTip").GetComponent<ToolTip>().DeActiveToolTip();
            }
            else
            {
                UIManager.Instance.ExportUI("BigToolTip").GetComponent<ToolTip>().DeActiveToolTip();
            }
        }
        PlayManager.Instance.Moveable = !isPressed;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    void Update()
    {
        if (_touch)
        {
            if (!_bigToolTip)
            {
                UIManager.Instance.ExportUI("ToolTip").GetComponent<ToolTip>().ActiveToolTip(gameObject.transform.localPosition, _text, true);
                // The world position is set first and the offset is added in local space
                // afterward, so the offset is kept. The object needs a BoxCollider, whose center
                // plus _oriPos gives that offset.
                UIManager.Instance.ExportUI("ToolTip").transform.position = transform.position;
                UIManager.Instance.ExportUI("ToolTip").transform.localPosition += GetComponent<BoxCollider>().center + _oriPos;
            }
            else
            {
                UIManager.Instance.ExportUI("BigToolTip").GetComponent<ToolTip>().ActiveToolTip(gameObject.transform.localPosition, _text, true);
                UIManager.Instance.ExportUI("BigToolTip").transform.position = transform.position;
                UIManager.Instance.ExportUI("BigToolTip").transform.localPosition += GetComponent<BoxCollider>().center + _oriPos;
            }
        }
    }
}

// Stand-in for NGUI, the UI toolkit the game's windows are made with: widgets keep the values the
// code gives them (no drawing), a table lays its children out in a column, and a tween runs over
// frames while it is enabled, then disables itself and sends callWhenFinished to eventReceiver.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientTop = new Color(1f, 1f, 1f, 1f);
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
    public int lineHeight = 20;
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
    public float fillAmount = 1f;
}

public class UIPanel : UIRect
{
    public Vector4 clipRange;
}

public class UITable : MonoBehaviour
{
    public float cellHeight = 100f;

    /// <summary>Lays the active children out in a column, in their order.</summary>
    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    public GameObject eventReceiver;
    public string callWhenFinished;

    private float _elapsed;

    public void ResetToBeginning()
    {
        _elapsed = 0f;
        Sample(0f);
    }

    public void PlayForward()
    {
        enabled = true;
    }

    private void Update()
    {
        _elapsed += Time.realDeltaTime;
        if (_elapsed < delay) return;
        float factor = duration > 0f ? System.Math.Min(1f, (_elapsed - delay) / duration) : 1f;
        Sample(factor);
        if (factor < 1f) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
    }

    protected abstract void Sample(float factor);

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void Sample(float factor) { transform.localScale = Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.rotation = Quaternion.Euler(Lerp(from, to, factor)); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localPosition = Lerp(from, to, factor); }
}

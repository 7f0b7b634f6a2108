/*
 * Shared tooltip panel that registers itself with UIManager as "ToolTip" or "BigToolTip" and then
 * starts hidden. Callers show it with text and hide it again.
 */
using UnityEngine;

public class ToolTip : BaseUI
{
    private UISprite _spriteBG;
    private UISprite _spriteLine;
    private UILabel _uiLabel;
    [SerializeField]
    private bool _bigToolTip;

    protected override void Awake()
    {
        // Each child must exist under exactly this name, or the chained GetComponent call fails.
        _spriteBG = transform.Find("Sprite - BG").GetComponent<UISprite>();
        _spriteLine = transform.Find("Sprite - Line").GetComponent<UISprite>();
        _uiLabel = transform.Find("Label - Explan").GetComponent<UILabel>();

        if (!_bigToolTip)
        {
            UIManager.Instance.AddUI(gameObject, "ToolTip");
        }
        else
        {
            UIManager.Instance.AddUI(gameObject, "BigToolTip");
        }

        base.Awake();
        gameObject.SetActive(false);
    }

    public void ActiveToolTip(Vector3 pos, string str, bool right)
    {
        gameObject.SetActive(true);
        _uiLabel.text = str;
    }
    public void DeActiveToolTip()
    {
        gameObject.SetActive(false);
    }
}

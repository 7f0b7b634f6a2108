/*
 * Displays a short floating NGUI message that fades out and hides itself. Each public show method
 * resets the object's scale, position and alpha, writes the label text and starts the AlphaText
 * coroutine. That coroutine holds the text for half a second, fades it while moving it upward,
 * then calls DeActiveLabel. The two tower methods build the text from the tower's class and
 * display name and return the label's line height to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SystemTextLabel : BaseUI
{
    private UILabel _uilabel;
    [SerializeField]
    private GameObject tower;


    /// <summary>
    /// Runs once per message. delay grows every frame, and only after it passes 0.5 seconds does
    /// alpha drop by the frame time while the label rises 30 units per second. Starting from alpha
    /// 1 the fade therefore lasts about one second, roughly 60 frames at 60 fps.
    /// </summary>
    private IEnumerator AlphaText()
    {
        float delay = 0f;
        while (true)
        {
            delay += Time.deltaTime;

            if (delay > 0.5f)
            {
                _uilabel.alpha -= Time.deltaTime;
                gameObject.transform.localPosition += Vector3.up * Time.deltaTime * 30f;
                if (_uilabel.alpha <= 0f)
                {
                    break;
                }
            }
            yield return null;
        }

        DeActiveLabel();
    }

    protected override void Awake()
    {
        base.Awake();
        // The UILabel must be on this same object, because every show method writes to it.
        _uilabel = GetComponent<UILabel>();
    }

    void Update()
    {

    }

    public int DeleteTowerText(BaseTower _tower)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector3(0f, 0f, 0f);
        _uilabel.alpha = 1f;

        string towername = _tower.GetClassName();
        string message = string.Empty;

        // A class name that matches no case keeps its raw value as the prefix and leaves message
        // empty.
        switch (towername)
        {
            case "NormalTower":
                towername = "[FFFFFF][노말]";
                message = "[F3FF00]50Gold [939393]를 획득 하였습니다.";
                break;
            case "MagicTower":
                towername = "[26AEFF][매직]";
                message = "[F3FF00]100Gold [939393]를 획득 하였습니다.";
                break;
            case "RareTower":
                towername = "[F3FF00][레어]";
                message = "[F3FF00]200Gold [939393]를 획득 하였습니다.";
                break;
            case "UniqueTower":
                towername = "[FF00CD][유니크]";
                message = "[F3FF00]200Gold [939393]를 획득 하였습니다.";
                break;
        }

       _uilabel.text = towername + "[FFFFFF] ''" + _tower.GetTowerName() + "[FFFFFF]''[939393] 를 판매하고, " + message;
        // The coroutine is started by name, so this string must match the method name exactly.
        StartCoroutine("AlphaText");
        return _uilabel.lineHeight;
    }

    public void CustumText(string text)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector3(0f, 0f, 0f);
        _uilabel.alpha = 1f;

        _uilabel.text = text;
        StartCoroutine("AlphaText");
    }

    public int InitPickUpTowerText(BaseTower _tower)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.localPosition = new Vector3(0f, 0f, 0f);
        _uilabel.alpha = 1f;

        string towername = _tower.GetClassName();

        switch (towername)
        {
            case "NormalTower":
                towername = "[FFFFFF][노말]";
                break;
            case "MagicTower":
                towername = "[26AEFF][매직]";
                break;
            case "RareTower":
                towername = "[F3FF00][레어]";
                break;
            case "UniqueTower":
                towername = "[FF00CD][유니크]";
                break;
        }

        _uilabel.text = towername + "[FFFFFF] ''" + _tower.GetTowerName() + "[FFFFFF]''[939393] 를 뽑으셨습니다.";
        StartCoroutine("AlphaText");
        return _uilabel.lineHeight;
    }

    public void DeActiveLabel()
    {
        transform.localPosition = Vector3.zero;
        this.gameObject.SetActive(false);
    }
}

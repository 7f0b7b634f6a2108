/*
 * A quest window button whose serialized type picks one action on click: open and initialise the
 * window, close it, switch the listed quest type to daily or main, or claim the current item's
 * reward. These actions reach the QuestWindow through UIManager.ExportUI, so that window has to be
 * registered there.
 */
using UnityEngine;

public class QuestBtn : BaseUI
{
    [SerializeField]
    private BtnType _type;

    private UILabel _titleLabel;
    public string TitleLabel
    {
        get { return _titleLabel.text; }
        set { _titleLabel.text = value; }
    }

    private void OnClick()
    {
        switch(_type)
        {
            case BtnType.Open :
                Singleton<UIManager>.Instance.ActivePopUp("QuestWindow");
                // InitWindow is called only after ActivePopUp has been asked to show the window.
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().InitWindow();
                Singleton<SoundManager>.Instance.PlaySound("OpenWindow");
                break;

            case BtnType.Exit:
                Singleton<UIManager>.Instance.DeActivePopUp("QuestWindow");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;

            case BtnType.DayDay:
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().SelectQuestType("DayDay");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;

            case BtnType.Main:
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().SelectQuestType("Main");
                Singleton<SoundManager>.Instance.PlaySound("ClickSound");
                break;

            case BtnType.Reward:
                // The reward is granted from CurrentItem before DeleteItem is called on the
                // window.
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().CurrentItem.RewardItem();
                Singleton<UIManager>.Instance.ExportUI("QuestWindow").GetComponent<QuestWindow>().DeleteItem();

                Singleton<SoundManager>.Instance.PlaySound("ItemPerchase");
                break;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Only the two tab buttons look up a title label. Main starts with the selected colour
        // tag, and DayDay keeps its prefab text until UpdateLabel runs.
        if(_type == BtnType.DayDay || _type == BtnType.Main)
        {
            _titleLabel = transform.Find("Label").GetComponent<UILabel>();

            if(_type == BtnType.Main)
            {
                _titleLabel.text = "[FFAE00]메인 퀘스트";
            }
        }

    }

    /// <summary>
    /// Looks the label up here if Awake has not yet done so. For Main and DayDay it puts the
    /// highlight tag in front of the title when selected and the white tag otherwise. Other types
    /// leave the text unchanged.
    /// </summary>
    public void UpdateLabel(bool isSelected)
    {
        if(_titleLabel == null)
            _titleLabel = transform.Find("Label").GetComponent<UILabel>();

        switch(_type)
        {
            case BtnType.Main :
                _titleLabel.text = isSelected ? "[FFAE00]메인 퀘스트" : "[FFFFFF]메인 퀘스트";
                break;

            case BtnType.DayDay :
                _titleLabel.text = isSelected ? "[FFAE00]일일 퀘스트" : "[FFFFFF]일일 퀘스트";
                break;
        }
    }

    private enum BtnType
    {
        Open = 0,
        Exit,
        DayDay,
        Main,
        Reward
    }
}

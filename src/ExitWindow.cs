/*
 * One component serves three roles chosen in the Inspector: the yes button quits the application,
 * the no button closes GameExitWindow, and the window itself closes on Escape.
 */
using UnityEngine;

public class ExitWindow : BaseUI
{
    enum OpType
    {
        YBTN,
        NBTN,
        MAIN
    }
    [SerializeField]
    private OpType _type;


    protected override void Awake()
    {
        base.Awake();
    }

    void OnClick()
    {
        switch(_type)
        {
            case OpType.YBTN:
                Application.Quit();
                break;
            case OpType.NBTN:
                Singleton<UIManager>.Instance.DeActivePopUp("GameExitWindow");
                break;
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            switch(_type)
            {
                case OpType.MAIN:
                    Singleton<UIManager>.Instance.DeActivePopUp("GameExitWindow");
                    break;
            }
        }
    }
}

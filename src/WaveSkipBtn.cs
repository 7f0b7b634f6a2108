/*
 * Opens the wave-stop popup when clicked, unless the WaveBoard's Tutorial flag is set; in that
 * case it shows a system message instead. The click sound plays either way.
 */
using UnityEngine;

public class WaveSkipBtn : BaseUI
{
    void OnClick()
    {
        if(!Singleton<UIManager>.Instance.ExportUI("WaveBoard").GetComponent<WaveBoard>().Tutorial)
        {
            Singleton<UIManager>.Instance.ActivePopUp("WaveStopWindow");
        }
        else
        {
            Singleton<UIManager>.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("튜토리얼중엔 할 수 없습니다.");
        }
        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

    protected override void Awake()
    {
        base.Awake();

    }
}

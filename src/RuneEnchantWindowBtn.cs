/*
 * Routes the rune enchant popup's buttons: Yes runs Enchant on the registered window, and No
 * closes the popup.
 */
using UnityEngine;

public class RuneEnchantWindowBtn : BaseUI {
	
	enum BtnType
	{
		Yes, No
	}
	
	[SerializeField]
	private BtnType _btnType;
	
	void OnClick()
	{
		switch(_btnType)
		{
		case BtnType.Yes:
			Singleton<UIManager>.Instance.ExportUI("RuneEnchantWindow").GetComponent<RuneEnchantWindow>().Enchant();
			break;
		case BtnType.No:
			Singleton<UIManager>.Instance.DeActivePopUp("RuneEnchantWindow");
			break;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

}

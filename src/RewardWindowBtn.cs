/*
 * Handles the reward popup's buttons: basic clears the drop dictionary, and rewardmulti shows a
 * rewarded ad for the currency UpdateLabel last set; both then close the popup.
 */
using UnityEngine;

public class RewardWindowBtn : BaseUI {
	
	private useType _useType;
	
	enum btntype
	{
		basic, rewardmulti
	}
	
	enum useType
	{
		Gold, Gem
	}
	
	[SerializeField]
	private btntype _type;
	
	private UILabel _adlabel;
	
	void OnClick()
	{
		switch(_type)
		{
		case btntype.basic:
			Singleton<DropItemManager>.Instance.ClearDic();
			break;
		case btntype.rewardmulti:
			switch(_useType)
			{
			case useType.Gold:
				Singleton<AdManager>.Instance.ShowRewardedAd("Gold", false);
				break;
			case useType.Gem:
				Singleton<AdManager>.Instance.ShowRewardedAd("Gem", false);
				break;
			}
			break;
		}
		
		Singleton<SoundManager>.Instance.PlaySound("ClickSound");
		Singleton<UIManager>.Instance.DeActivePopUp("RewardWindow");
		
		// 튜토리얼 중일때
		if(Singleton<TutorialManager>.Instance.CurrentEp == 1)
		{
			Singleton<TutorialManager>.Instance.TutorialStart(1);
		}
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		if(_type == btntype.rewardmulti)
			_adlabel = transform.Find("Label").GetComponent<UILabel>();
	}
	
	/// <summary>
	/// Call this only on a rewardmulti button, since _adlabel is found only for that type. The type
	/// must be exactly Gold or Gem or Enum.Parse throws, and until a call the ad type stays Gold.
	/// </summary>
	public void UpdateLabel(string str, string type)
	{
		_adlabel.text = str;
		_useType = (useType)System.Enum.Parse(typeof(useType), type);
	}
}

/*
 * Fills one row of the damage result list with a tower's sprite, name and accumulated damage, or
 * with empty-slot text when no tower is set. DmgStack is written from outside, and UpdateItem only
 * reads it.
 */
using UnityEngine;

public class ResultDmgItem : BaseUI {
	
	private BaseTower _settingTower;
	private UISprite _unitSprite;
	private UILabel _unitNameLabel;
	private UILabel _resultDmgLabel;
	
	private ulong _dmgStack;
	
	public BaseTower SettingTower
	{
		get{return _settingTower;}
		set
		{
			_settingTower = value;
		}
	}
	
	public ulong DmgStack
	{
		get{return _dmgStack;}
		set
		{
			_dmgStack = value;
		}
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		_unitSprite = transform.Find("Char").Find("Sprite - Sprite").GetComponent<UISprite>();
		_unitNameLabel = transform.Find("Char").Find("Label").GetComponent<UILabel>();
		_resultDmgLabel = transform.Find("Label - Dmg").GetComponent<UILabel>();
	}
	
	public void UpdateItem()
	{
		// The lookups repeat here so UpdateItem works even when it is called before this
		// component's Awake has run.
		if(_unitSprite == null)
		{
			_unitSprite = transform.Find("Char").Find("Sprite - Sprite").GetComponent<UISprite>();
		}
		if(_unitNameLabel == null)
		{
			_unitNameLabel = transform.Find("Char").Find("Label").GetComponent<UILabel>();
		}
		if(_resultDmgLabel == null)
		{
			_resultDmgLabel = transform.Find("Label - Dmg").GetComponent<UILabel>();
		}
		
		if(_settingTower == null)
		{
			_unitSprite.spriteName = string.Empty;
			_unitNameLabel.text = string.Empty;
			_resultDmgLabel.text = "비어 있음";
		}
		else
		{
			_unitSprite.spriteName = "Tower_" + _settingTower.TowerNumber;
			_unitNameLabel.text = _settingTower.TowerName;
			
			string upperPart = string.Empty;
			string lowerPart = string.Empty;
			// The value is split into 10^8 and 10^4 units: 123,456,789 gives 1 and 2345 with both
			// suffixes, while 200,000,000 shows only the first part.
			if(_dmgStack >= 100000000)
			{
				upperPart = (_dmgStack / 100000000).ToString(); 
				lowerPart = ((_dmgStack % 100000000) / 10000).ToString();
				_resultDmgLabel.text = _dmgStack % 100000000 == 0 ? upperPart + "억" : upperPart + "억 " + lowerPart + "만"; 
			}
			else if(_dmgStack < 100000000)
			{
				// Example: 56,789 gives 5 and 6789 with the 10^4 suffix, 50,000 drops the zero
				// remainder, 9,999 shows just 9999, and 0 shows nothing.
				upperPart = (_dmgStack / 10000).ToString();
				lowerPart = (_dmgStack % 10000).ToString();
				lowerPart = lowerPart == "0" ? string.Empty : lowerPart;
				_resultDmgLabel.text = _dmgStack >= 10000 ? upperPart + "만 " + lowerPart : lowerPart;
			}
		}
	}
}

/*
 * Represents one entry in the stage-select lists, holding a stage's monster stats, rewards, cost
 * and drop items. Awake caches the labels and sprite, and InitItem needs them; it parses the type
 * string and fills the fields and labels. OnClick hands the item to RaidModeWindow for Raid and to
 * NormalModeWindow for every other type. SetStageInfo sends the stage data to MonsterManager, and
 * SpawnMonster starts the wave that matches the type, with Raid using RaidSpawn.
 */
using UnityEngine;
using System.Collections.Generic;

/*************************노말 모드 목록 버튼입니다*******************************/
public class NormalModeItem : MonoBehaviour
{
	enum ItemType
	{
		Normal,
		Raid,
		Hard,
		Nightmare,
		Special
	}

	private ItemType _type;

	public string Type()
	{
		// Returns the enum name, such as "Raid", which matches the strings that InitItem parses.
		return _type.ToString();
	}

	private int _stageCnt;
	public int StageCnt
	{
		set
		{
			_stageCnt = value;
		}
		get
		{
			return _stageCnt;
		}
	}

	private double _monHp;
	public double MonHp
	{
		set
		{
			_monHp = value;
		}
		get
		{
			return _monHp;
		}
	}

	private double _bossHp;
	public double BossHp
	{
		set
		{
			_bossHp = value;
		}
		get
		{
			return _bossHp;
		}
	}


	private float _moveSpd;
	public float MoveSpd
	{
		set
		{
			_moveSpd = value;
		}
		get
		{
			return _moveSpd;
		}
	}

	private float _bossSpd;
	public float BossSpd
	{
		set
		{
			_bossSpd = value;
		}
		get
		{
			return _bossSpd;
		}
	}

	private double _bossAtk;
	public double BossAtk
	{
		set
		{
			_bossAtk = value;
		}
		get
		{
			return _bossAtk;
		}
	}

	private double _monAtk;
	public double MonAtk
	{
		set
		{
			_monAtk = value;
		}
		get
		{
			return _monAtk;
		}
	}

	private string _monName;
	public string MonName
	{
		set
		{
			_monName = value;
		}
		get
		{
			return _monName;
		}
	}

	private int _rewardGold;
	public int RewardGold
	{
		set
		{
			_rewardGold = value;
		}
		get
		{
			return _rewardGold;
		}
	}

	private ulong _cost;
	public ulong Cost
	{
		set
		{
			_cost = value;
		}
		get
		{
			return _cost;
		}
	}

	public string MonSpriteName
	{
		get
		{
			// Reads the sprite's current name each time, so it reflects the last InitItem.
			return _monSprite.spriteName;
		}
	}

	private string _monster;
	private string _bossMonster;

	private UILabel _stageNumberLabel;
	private UILabel _stageNameLabel;
	private UISprite _monSprite;

	private List<MaterialItem> _dropItemList = new List<MaterialItem>();
	public List<MaterialItem> DropItemList
	{
		get
		{
			return _dropItemList;
		}
	}

	public void OnClick()
	{
		switch(this._type)
		{
			case ItemType.Normal:
				// Normal, Hard, Nightmare and Special all select in NormalModeWindow, and only
				// Raid goes to RaidModeWindow.
				Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().SetSelectItem(this.GetComponent<NormalModeItem>());
				break;
			case ItemType.Hard:
				Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().SetSelectItem(this.GetComponent<NormalModeItem>());
				break;
			case ItemType.Raid:
				Singleton<UIManager>.Instance.ExportUI("RaidModeWindow").GetComponent<RaidModeWindow>().SetSelectItem(this.GetComponent<NormalModeItem>());
				break;
			case ItemType.Nightmare:
				Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().SetSelectItem(this.GetComponent<NormalModeItem>());
				break;
			case ItemType.Special:
				Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().SetSelectItem(this.GetComponent<NormalModeItem>());
				break;
		}
		Singleton<SoundManager>.Instance.PlaySound("ClickSound");
	}

	public void AddItem(MaterialItem item, bool setExplan = true)
	{
		// The item is always added to the list. setExplan only controls whether its text is
		// overwritten.
		this._dropItemList.Add(item);
		if(setExplan)
		{
			// Serial 0 shows the gold reward, with the boss amount at ten times that. A reward of
			// 50 reads 50 for normal monsters and 500 for the boss.
			if(item.SerialNumber == 0)
			{
				item.ItemExplan = "일반 몬스터 : " + _rewardGold.ToString() + " 골드" + "\n보스 몬스터 : " + (_rewardGold * 10).ToString() + " 골드";
			}
			else if(item.SerialNumber == 1)
			{
				// Serial 1 shows the same reward as gems, per clear for Raid and per monster
				// otherwise. Any other serial keeps its own text.
				if(this._type == ItemType.Raid)
				{
					item.ItemExplan = "클리어 시 : " + this._rewardGold + " 잼";
				}
				else
				{
					item.ItemExplan = "한 마리 당 : " + this._rewardGold + " 잼";
				}
			}
		}
	}

	public void InitItem(string type, string titlename, string spritename, string monname, int stagecnt, double hp, float movespd, double atk, string mon, string boss, int gold, ulong cost)
	{
		// Enum.Parse is case-sensitive and throws on a string that is not an ItemType name, so
		// type must be exactly "Normal", "Raid", "Hard", "Nightmare" or "Special".
		this._type = (ItemType)System.Enum.Parse(typeof(ItemType), type);
		this._stageCnt = stagecnt;
		this._monHp = hp;
		this._moveSpd = movespd;
		this._monAtk = atk;
		this._monName = monname;
		this._monster = mon;
		this._bossMonster = boss;
		this._rewardGold = gold;
		this._cost = cost;

		// Only Raid is labeled differently. Stage 3 shows "RAID 3" for Raid and "STAGE 3" for
		// every other type.
		switch(this._type)
		{
			case ItemType.Normal:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
			case ItemType.Hard:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
			case ItemType.Raid:
				this._stageNumberLabel.text = "RAID " + this._stageCnt;
				break;
			case ItemType.Nightmare:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
			case ItemType.Special:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
		}
		this._stageNameLabel.text = titlename;
		this._monSprite.spriteName = spritename;
	}

	/// <summary>
	/// Same as the shorter overload, but it also sets the boss hp, speed and attack. The shorter
	/// one leaves those fields unchanged.
	/// </summary>
	public void InitItem(string type, string titlename, string spritename, string monname, int stagecnt, double hp, float movespd, double atk, double bosshp, float bossspd, double bossatk, string mon, string boss, int gold, ulong cost)
	{
		this._type = (ItemType)System.Enum.Parse(typeof(ItemType), type);
		this._stageCnt = stagecnt;
		this._monHp = hp;
		this._moveSpd = movespd;
		this._monAtk = atk;
		this._bossHp = bosshp;
		this._bossSpd = bossspd;
		this._bossAtk = bossatk;
		this._monName = monname;
		this._monster = mon;
		this._bossMonster = boss;
		this._rewardGold = gold;
		this._cost = cost;

		switch(this._type)
		{
			case ItemType.Normal:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
			case ItemType.Hard:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
			case ItemType.Raid:
				this._stageNumberLabel.text = "RAID " + this._stageCnt;
				break;
			case ItemType.Nightmare:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
			case ItemType.Special:
				this._stageNumberLabel.text = "STAGE " + this._stageCnt;
				break;
		}
		this._stageNameLabel.text = titlename;
		this._monSprite.spriteName = spritename;
	}

	public void SetStageInfo()
	{
		switch(this._type)
		{
			case ItemType.Normal:
				// Normal, Hard and Nightmare pass the window's RepeatCnt, 20, the gold reward,
				// false and 0, and differ only in their mode name.
				Singleton<MonsterManager>.Instance.SetStageInfo(this._monster, this._bossMonster, this._stageCnt, Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().RepeatCnt, 20, _rewardGold, false, 0, "Normal Mode");
				break;
			case ItemType.Hard:
				Singleton<MonsterManager>.Instance.SetStageInfo(this._monster, this._bossMonster, this._stageCnt, Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().RepeatCnt, 20, _rewardGold, false, 0, "Hard Mode");
				break;
			case ItemType.Raid:
				// Raid fixes the repeat count at 1, passes 0 and true, and puts the reward in both
				// reward slots.
				Singleton<MonsterManager>.Instance.SetStageInfo(this._monster, this._bossMonster, this._stageCnt, 1, 0, _rewardGold, true, _rewardGold, "Raid Mode");
				break;
			case ItemType.Nightmare:
				Singleton<MonsterManager>.Instance.SetStageInfo(this._monster, this._bossMonster, this._stageCnt, Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().RepeatCnt, 20, _rewardGold, false, 0, "Nightmare Mode");
				break;
			case ItemType.Special:
				// Special passes 30, moves the reward from the sixth argument to the eighth and
				// puts 0 in its place.
				Singleton<MonsterManager>.Instance.SetStageInfo(this._monster, this._bossMonster, this._stageCnt, Singleton<UIManager>.Instance.ExportUI("NormalModeWindow").GetComponent<NormalModeWindow>().RepeatCnt, 30, 0, false, _rewardGold, "Special Mode");
				break;
		}
	}

	public void SpawnMonster()
	{
		switch(this._type)
		{
			case ItemType.Normal:
				// Every type except Raid starts a wave. Only Special uses "Speed", and the others
				// use "Basic".
				Singleton<MonsterManager>.Instance.StartWave("Basic");
				break;
			case ItemType.Hard:
				Singleton<MonsterManager>.Instance.StartWave(("Basic"));
				break;
			case ItemType.Raid:
				Singleton<MonsterManager>.Instance.RaidSpawn();
				break;
			case ItemType.Nightmare:
				Singleton<MonsterManager>.Instance.StartWave(("Basic"));
				break;
			case ItemType.Special:
				Singleton<MonsterManager>.Instance.StartWave("Speed");
				break;
		}
	}

	private void Awake()
	{
		// Needs children with exactly these names, otherwise Find returns null and GetComponent
		// throws.
		this._stageNumberLabel = this.transform.Find("Label - Stage").GetComponent<UILabel>();
		this._stageNameLabel = this.transform.Find("Label - StageName").GetComponent<UILabel>();
		this._monSprite = this.transform.Find("Sprite - Mon").GetComponent<UISprite>();
	}

	private void Update()
	{

	}
}

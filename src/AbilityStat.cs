/*
 * Holds a tower's combat stats on a Unity component and turns layered modifiers into final values.
 * Base values (_ori*) are summed with named additive entries from _plusStat and _buffStat into the
 * Plus* values. Those are then multiplied by grouped factors from _multiStat into the Fixed*
 * values that GetFixedDamage reads. Runes and potentials are spawned from Resources prefabs and
 * given this component or its BaseTower, so they can add and withdraw their own named entries.
 * Buff names and their effect objects are tracked in two parallel lists. Awake must run before any
 * stat call, because it creates every dictionary group those calls index and snapshots the base
 * values that InitAbility later restores.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityStat : MonoBehaviour {
	[SerializeField] private int _ItemSlotCnt;
	[SerializeField] private int _awakenCnt;
	/// <summary>
	/// _currentHp and _islife are linked only through the CurrentHp setter and CheckingLife; only
	/// the Life setter can set _islife back to true.
	/// </summary>
	[SerializeField] private double _currentHp;
	[SerializeField] private double _maxHp;
	[SerializeField] private bool _islife;
	[SerializeField] private float _moveSpeed;
	
	/// <summary>
	/// Snapshot of the base values taken in Awake or CopyAbil; InitAbility copies these back into
	/// the _ori* fields, undoing the enchant bonus AdjustAbility added to attack damage.
	/// </summary>
	[SerializeField] private double _ogAtkDmg;
	[SerializeField] private double _ogAtkSpd;
	[SerializeField] private double _ogAtkRange;
	[SerializeField] private double _ogCriPer;
	[SerializeField] private double _ogCriDmg;

	/// <summary>
	/// Intermediate totals written by UpdateFixedStat: base plus all additive plus and buff
	/// entries, before any multiplier is applied.
	/// </summary>
	[SerializeField] private double _plusAtkDmg;
	[SerializeField] private double _plusAtkSpd;
	[SerializeField] private double _plusAtkRange;
	[SerializeField] private double _plusCriPer;
	[SerializeField] private double _plusCriDmg;

	/// <summary>
	/// Base values every recalculation starts from; AdjustAbility raises _oriAtkDmg in place.
	/// </summary>
	[SerializeField] private double _oriAtkDmg;
	[SerializeField] private double _oriAtkSpd;
	[SerializeField] private double _oriAtkRange;
	[SerializeField] private double _oriCriPer;
	[SerializeField] private double _oriCriDmg;

	/// <summary>
	/// Final values written by UpdateFixedStat through the Fixed* setters, so speed is capped at
	/// 4.5 and crit chance at 100.
	/// </summary>
	[SerializeField] private double _fixedAtkDmg;
	[SerializeField] private double _fixedAtkSpd;
	[SerializeField] private double _fixedAtkRange;
	[SerializeField] private double _fixedCriPer;
	[SerializeField] private double _fixedCriDmg;

	[SerializeField] private double _fixedPlusAtkDmg;
	[SerializeField] private double _fixedMultiAtkDmg;

	[SerializeField] private int _enchantCnt;
	[SerializeField] private float _throughPer;
	[SerializeField] private Element _myElement;
	/// <summary>
	/// Element set in the inspector, captured in Awake so ReturnElement can undo SetElement.
	/// </summary>
	private Element _oriElement;

	private List<RuneItem> _itemList = new List<RuneItem>();
	private List<BasePoten> _potenList = new List<BasePoten>();

	/// <summary>
	/// _buffList and _buffEffList are parallel: index i of one names the buff whose effect object
	/// sits at index i of the other, so both must be added to and removed from together.
	/// </summary>
	private List<string> _buffList = new List<string>();
	private List<GameObject> _buffEffList = new List<GameObject>();

	/// <summary>
	/// Each outer key is a stat group created in Awake; each inner key names the source of a value,
	/// so one source can be replaced or withdrawn without touching the others. Indexing an outer
	/// key not created in Awake throws.
	/// </summary>
	private Dictionary<string, Dictionary<string, double>> _multiStat = new Dictionary<string, Dictionary<string, double>>();
	private Dictionary<string, Dictionary<string, double>> _plusStat = new Dictionary<string, Dictionary<string, double>>();
	private Dictionary<string, Dictionary<string, double>> _buffStat = new Dictionary<string, Dictionary<string, double>>();

	public List<RuneItem> ItemList {
		get{return _itemList;}
	}

	/// <summary>
	/// Rebuilds rune slots from another component: one rune prefab instance per slot, then each is
	/// initialised from the source slot with the same index. The source ItemList needs at least
	/// ItemSlotCnt entries, and indexing from 0 assumes _itemList is empty beforehand.
	/// </summary>
	public void SettingItem(AbilityStat abil) {
		_ItemSlotCnt = abil.ItemSlotCnt;
		for(int i=0; i<_ItemSlotCnt; i++) {
			RuneItem rune = (Object.Instantiate(Resources.Load("MaterialItem/RuneItem")) as GameObject).GetComponent<RuneItem>();
			_itemList.Add(rune);
		}

		for(int i=0; i<_ItemSlotCnt; i++) {
			_itemList[i].EnchantCnt = abil.ItemList[i].EnchantCnt;
			_itemList[i].InitRune(this.GetComponent<AbilityStat>(), abil.ItemList[i].SlotNumber, abil.ItemList[i].RuneClass, abil.ItemList[i].RuneType, abil.ItemList[i].SpriteName);
		}
	}

	/// <summary>
	/// Copies base stats, enchant and awaken counts, element, potentials (by serial number) and
	/// runes from another component. Base values also go into the _og* snapshot, so a later
	/// InitAbility resets the copy to the source's base rather than its own inspector values.
	/// Potentials go through CreatePoten, so at most four are copied.
	/// </summary>
	public void CopyAbil(AbilityStat abil, bool inven=false) {
		_oriAtkDmg = abil.OriAtkDmg;
		_oriAtkSpd = abil.OriAtkSpd;
		_oriAtkRange = abil.OriAtkRange;
		_oriCriPer = abil.OriCriPer;
		_oriCriDmg = abil.OriCriDmg;

		_ogAtkDmg = _oriAtkDmg;
		_ogAtkSpd = _oriAtkSpd;
		_ogAtkRange = _oriAtkRange;
		_ogCriPer = _oriCriPer;
		_ogCriDmg = _oriCriDmg;

		_enchantCnt = abil.EnchantCnt;
		_myElement = abil._myElement;
		_awakenCnt = abil.AwakenCnt;

		_ItemSlotCnt = abil.ItemSlotCnt;
		for(int i=0; i<abil._potenList.Count; i++) {
			CreatePoten(abil._potenList[i].SerialNumber, inven);
		}
		
		for(int i=0; i<_ItemSlotCnt; i++) {
			RuneItem rune = (GameObject.Instantiate(Resources.Load("MaterialItem/RuneItem")) as GameObject).GetComponent<RuneItem>();
			_itemList.Add(rune);
		}
		
		for(int i=0; i<_ItemSlotCnt; i++) {
			_itemList[i].EnchantCnt = abil.ItemList[i].EnchantCnt;
			_itemList[i].InitRune(this.GetComponent<AbilityStat>(), abil.ItemList[i].SlotNumber, abil.ItemList[i].RuneClass, abil.ItemList[i].RuneType, abil.ItemList[i].SpriteName, inven);
		}
	}

	public int ItemSlotCnt {
		get{return _ItemSlotCnt;}
		set{_ItemSlotCnt = value;}
	}

	public int AwakenCnt {
		get{return _awakenCnt;}
		set{_awakenCnt = value;}
	}

	public int EnchantCnt {
		get{return _enchantCnt;}
		set{_enchantCnt = value;}
	}

	public double OriCriDmg {
		get{return _oriCriDmg;}
		set{_oriCriDmg = value;}
	}
	
	public double OriCriPer {
		get{return _oriCriPer;}
		set{_oriCriPer = value;}
	}

	public double OriAtkSpd {
		get{return _oriAtkSpd;}
		set{_oriAtkSpd = value;}
	}

	public double OriAtkDmg {
		get{return _oriAtkDmg;}
		set{_oriAtkDmg = value;}
	}

	public double OriAtkRange {
		get{return _oriAtkRange;}
		set{_oriAtkRange = value;}
	}

	public double PlusCriDmg {
		get{return _plusCriDmg;}
		set{_plusCriDmg = value;}
	}

	public double PlusCriPer {
		get{return _plusCriPer;}
		set{_plusCriPer = value;}
	}

	public double PlusAtkSpd {
		get{return _plusAtkSpd;}
		set{_plusAtkSpd = value;}
	}

	public double PlusAtkDmg {
		get{return _plusAtkDmg;}
		set{_plusAtkDmg = value;}
	}

	public double PlusAtkRange {
		get{return _plusAtkRange;}
		set{_plusAtkRange = value;}
	}

	public double FixedCriDmg {
		get{return _fixedCriDmg;}
		set{_fixedCriDmg = value;}
	}

	public double FixedCriPer {
		get{return _fixedCriPer;}
		// Crit chance is capped at 100 with no lower bound; GetFixedDamage compares it against a
		// 1..100 roll.
		set{_fixedCriPer = value; if(_fixedCriPer > 100.0d) {_fixedCriPer = 100.0d;}}
	}

	public double FixedAtkDmg {
		get{return _fixedAtkDmg;}
		set{_fixedAtkDmg = value;}
	}
	
	public double FixedAtkSpd {
		get{return _fixedAtkSpd;}
		// Speed is capped at 4.5; for example 3.0 * 1.6 = 4.8 is stored as 4.5.
		set{_fixedAtkSpd = value; if(_fixedAtkSpd > 4.5d) {_fixedAtkSpd = 4.5d;}}
	}

	public double FixedAtkRange {
		get{return _fixedAtkRange;}
		set{_fixedAtkRange = value;}
	}

	public double FixedPlusAtkDmg {
		get{return _fixedPlusAtkDmg;}
		set{_fixedPlusAtkDmg = value;}
	}

	public double FixedMultiAtkDmg {
		get{return _fixedMultiAtkDmg;}
		set{_fixedMultiAtkDmg = value;}
	}

	public void ReturnElement() {
		_myElement = _oriElement;
	}

	public void SetElement(string str) {
		// Enum.Parse here is case-sensitive and throws for a name not in Element, such as "fire".
		_myElement = (Element)System.Enum.Parse(typeof(Element), str);
	}

	public string GetElement() {
		return _myElement.ToString();
	}

	public enum Element {Fire, Water, Leaf, Dark, Light, Non};

	public float MoveSpeed {
		get{return _moveSpeed;}
		set{_moveSpeed = value;}
	}

	/// <summary>
	/// Refills HP without touching _islife, so a unit flagged dead stays flagged until Life is set.
	/// </summary>
	public void InitCurrentMaxHp() {
		_currentHp = MaxHp;
	}

	public float ThroughPer {
		get{return _throughPer;}
		set{_throughPer = value;}
	}

	/// <summary>
	/// Writes the field directly, bypassing the CurrentHp setter; _islife is cleared by
	/// CheckingLife on the next Update instead.
	/// </summary>
	public void zeroHP() {
		_currentHp = 0.0d;
	}

	public double CurrentHp {
		get{return _currentHp;}
		// Only ever clears _islife at zero or below; raising HP again does not revive.
		set{_currentHp = value; if(_currentHp <= 0.0f) {_islife = false;}}
	}

	public double MaxHp {
		get{return _maxHp;}
		set{_maxHp = value;}
	}

	public bool Life {
		get{return _islife;}
		set{_islife = value;}
	}

	private void CheckingLife() {
		if(_currentHp <= 0) {
			_islife = false;
			return;
		}
	}

	public List<BasePoten> GetPotenList() {
		return _potenList;
	}

	/// <summary>
	/// type picks the store, "Plus" or "Multi"; any other type returns false. type2 must be a group
	/// created in Awake, or the lookup throws.
	/// </summary>
	public bool ContainStat(string type, string type2, string name) {
		switch(type) {
		case "Plus":
			if(_plusStat[type2].ContainsKey(name)) {return true;}
			break;
		case "Multi":
			if(_multiStat[type2].ContainsKey(name)) {return true;}
			break;
		}
		return false;
	}

	/// <summary>
	/// Every effect object is deactivated before both lists are emptied.
	/// </summary>
	public void ClearBuff() {
		_buffList.Clear();
		for(int i=_buffEffList.Count-1; i>=0; i--) {
			_buffEffList[i].SetActive(false);
		}
		_buffEffList.Clear();
	}

	/// <summary>
	/// Drops only the named buff and its effect; _buffList and _buffEffList are filled in step.
	/// </summary>
	public void DeleteBuff(string buffName) {
		// Walks backwards so RemoveAt does not shift entries not yet visited; every entry with the
		// name is removed, not just the first.
		for(int i=_buffList.Count-1; i>=0; i--) {
			if(_buffList[i] != buffName) {continue;}
			_buffEffList[i].SetActive(false);
			_buffEffList.RemoveAt(i);
			_buffList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Awaken counts of 5 and above show AwakenFull and drop the Awaken effect; counts 1 to 4 show
	/// Awaken. A count of 0, or a fall from 5 to a lower count, removes nothing.
	/// </summary>
	public void CheckAwakenBuff() {
		if(AwakenCnt >= 5) {
			if(!_buffList.Contains("AwakenFull")) {
				_buffList.Add("AwakenFull");
				GameObject buff = EffectPoolManager.Instance.ExportEffect("NormalEffect", "AwakenFull");
				buff.GetComponent<BuffEffect>().InitBuffEffect("AwakenFull", this.gameObject.transform.position);
				_buffEffList.Add(buff);
			}
			if(_buffList.Contains("Awaken")) {
				DeleteBuff("Awaken");
			}
		}
		else if(AwakenCnt > 0 && AwakenCnt < 5) {
			if(!_buffList.Contains("Awaken")) {
				_buffList.Add("Awaken");
				GameObject buff = EffectPoolManager.Instance.ExportEffect("NormalEffect", "Awaken");
				buff.GetComponent<BuffEffect>().InitBuffEffect("Awaken", this.gameObject.transform.position);
				_buffEffList.Add(buff);
			}
		}
	}

	/// <summary>
	/// Returns true as soon as any slot is empty (RuneClass -1); with no empty slot, including the
	/// case of zero slots, it shows a system message and returns false.
	/// </summary>
	public bool CheckItem() {
		for(int i=0; i<ItemList.Count; i++) {
			if(ItemList[i].RuneClass == -1) {return true;}
		}
		UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("아이템을 착용할 수 없습니다.");
		return false;
	}

	/// <summary>
	/// Each buff name gets at most one effect; repeated casts of the same buff do nothing here.
	/// </summary>
	public void CheckBuff(BuffSkill buff) {
		if(!_buffList.Contains(buff.BuffName)) {
			_buffList.Add(buff.BuffName);
			GameObject effect = EffectPoolManager.Instance.ExportEffect("NormalEffect", buff.BuffName);
			effect.GetComponent<BuffEffect>().InitBuffEffect(buff.BuffName, this.gameObject.transform.position);
			_buffEffList.Add(effect);
		}
	}

	/// <summary>
	/// Triggers SetAttack on each attack-type potential, in slot order.
	/// </summary>
	public void CheckAttack() {
		for(int i=0; i<_potenList.Count; i++) {
			if(_potenList[i].GetPotenType() == "ATTACK") {
				_potenList[i].GetComponent<AttackPoten>().SetAttack();
			}
		}
	}
	
	/// <summary>
	/// Enchant bonus to base attack. For each of the first 20 levels the tower class adds a base
	/// plus a per-level step (Normal 10+i, Magic 20+2i, Rare 40+4i, Unique 102+8i, Epic 232+16i).
	/// Every level past 20 adds 100, and a flat class bonus is added last. Example: MagicTower at 2
	/// gives 20 + 22 + 145 = 187; NormalTower at 22 gives 390 + 200 = 590.
	/// </summary>
	public int EnchantValue(string tc, int value) {
		int enValue = 0;
		for(int i=0; i<value; i++) {
			if(i >= 20) {break;}
			switch(tc) {
			case "NormalTower":
				enValue += 10+i;
				break;
			case "MagicTower":
				enValue += 20+i*2;
				break;
			case "RareTower":
				enValue += 40+i*4;
				break;
			case "UniqueTower":
				enValue += 102+i*8;
				break;
			case "EpicTower":
				enValue += 232+i*16;
				break;
			}
		}
		
		// An unknown class name adds nothing in either switch but still gets 100 per level above
		// 20.
		if(value>20) {
			for(int i=20; i<value; i++) {
				enValue += 100;
			}
		}
		
		switch(tc) {
		case "NormalTower":
			break;
		case "MagicTower":
			enValue += 145;
			break;
		case "RareTower":
			enValue += 435;
			break;
		case "UniqueTower":
			enValue += 1457;
			break;
		case "EpicTower":
			enValue += 3967;
			break;
		}
		
		return enValue;
	}

	/// <summary>
	/// Adds the enchant bonus onto _oriAtkDmg in place, so calling this twice adds it twice unless
	/// InitAbility restores the base in between. The Upgrade entries are replaced rather than
	/// added, so they do not stack. UpdateFixedStat runs at the end, so the Fixed* values reflect
	/// the change at once.
	/// </summary>
	public void AdjustAbility(string tc) {
		_oriAtkDmg += EnchantValue(tc, EnchantCnt);

		switch(tc) {
		case "NormalTower":
			break;
		case "MagicTower":
			AddMultiStat("Upgrade", "Upgrade", 0.25);
			AddPlusStat("AtkSpd", "Upgrade", 0.1f);
			break;
		case "RareTower":
			AddMultiStat("Upgrade", "Upgrade", 0.6f);
			AddPlusStat("AtkSpd", "Upgrade", 0.25f);
			break;
		case "UniqueTower":
			AddMultiStat("Upgrade", "Upgrade", 1.05f);
			AddPlusStat("AtkSpd", "Upgrade", 0.45000002f);
			break;
		case "EpicTower":
			AddMultiStat("Upgrade", "Upgrade", 1.7f);
			AddPlusStat("AtkSpd", "Upgrade", 0.7f);
			break;
		}

		UpdateFixedStat();
	}

	/// <summary>
	/// runeStr has the form class_number, e.g. "Rare_7" gives order 2 and number 7. The rune goes
	/// into the first slot whose RuneClass is -1, with that slot's index as its slot number. An
	/// unknown class leaves order at -1; a string without '_' throws on ss[1], and a non-numeric
	/// number throws in int.Parse.
	/// </summary>
	public void SetRune(string runeStr, int enchantCnt, bool inven=false) {
		string[] ss = runeStr.Split('_');
		int order = -1;
		int number = int.Parse(ss[1]);
		bool check = false;
		switch(ss[0]) {
		case "Normal":
			order = 0;
			break;
		case "Magic":
			order = 1;
			break;
		case "Rare":
			order = 2;
			break;
		case "Unique":
			order = 3;
			break;
		case "Epic":
			order = 4;
			break;
		}
		for(int i=0; i<ItemList.Count; i++) {
			if(ItemList[i].RuneClass == -1) {
				ItemList[i].EnchantCnt = enchantCnt;
				ItemList[i].InitRune(this.GetComponent<AbilityStat>(), i, order, number, runeStr, inven);
				check = true;
				break;
			}
		}
		if(!check) {
			UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("슬롯이 부족합니다.");
		}
	}

	/// <summary>
	/// Same placement as the other overload, but keeps whatever EnchantCnt the empty slot already
	/// had.
	/// </summary>
	public void SetRune(string runeStr, bool inven=false) {
		string[] ss = runeStr.Split('_');
		int order = -1;
		int number = int.Parse(ss[1]);
		bool check = false;
		switch(ss[0]) {
		case "Normal":
			order = 0;
			break;
		case "Magic":
			order = 1;
			break;
		case "Rare":
			order = 2;
			break;
		case "Unique":
			order = 3;
			break;
		case "Epic":
			order = 4;
			break;
		}
		for(int i=0; i<ItemList.Count; i++) {
			if(ItemList[i].RuneClass == -1) {
				ItemList[i].InitRune(this.GetComponent<AbilityStat>(), i, order, number, runeStr, inven);
				check = true;
				break;
			}
		}
		if(!check) {
			UIManager.Instance.ExportUI("SystemText").GetComponent<SystemText>().CustumText("슬롯이 부족합니다.");
		}
	}

	/// <summary>
	/// Adds one empty rune slot, up to a limit of six.
	/// </summary>
	public void CreateRune() {
		if(_ItemSlotCnt >= 6) {return;}
		RuneItem rune = (GameObject.Instantiate(Resources.Load("MaterialItem/RuneItem")) as GameObject).GetComponent<RuneItem>();
		_itemList.Add(rune);
		_ItemSlotCnt++;
	}

	/// <summary>
	/// Adds one potential, up to four. With potenNum -1 it rolls 1..100, which is below 2 only on
	/// 1. That gives a 1 in 100 chance of a special number 500..505 (integer Random.Range excludes
	/// the max); otherwise the number is 0..45. A special roll is redone as a normal one if the
	/// list already holds a special, so a random roll never adds a second.
	/// </summary>
	public void CreatePoten(int potenNum=-1, bool inven=false) {
		if(_potenList.Count >= 4) {return;}
		if(potenNum == -1) {
			int randomDice = Random.Range(1, 101);
			if(randomDice<2) {
				potenNum = Random.Range(500, 506);
				for(int j=0; j<_potenList.Count; j++) {
					if(_potenList[j].SerialNumber >= 500 && _potenList[j].SerialNumber <= 505) {
						potenNum = Random.Range(0, 46);
						break;
					}
				}
			}
			else {
				potenNum = Random.Range(0, 46);
			}
		}
		// The prefab is chosen by number, and its type decides whether it gets this GameObject
		// (stat) or BaseTower (attack). The index passed is the current count, which is the slot
		// the potential takes once added.
		BasePoten poten = (Instantiate(Resources.Load("Poten/Poten_"+potenNum)) as GameObject).GetComponent<BasePoten>();
		switch(poten.GetPotenType()) {
		case "STAT":
			poten.GetComponent<StatPoten>().InitPoten(gameObject, _potenList.Count, inven);
			break;
		case "ATTACK":
			poten.GetComponent<AttackPoten>().InitPoten(this.GetComponent<BaseTower>(), _potenList.Count);
			break;
		}
		_potenList.Add(poten);
	}

	/// <summary>
	/// Swaps the potential in slot 0 for the given number, so at least one potential must exist; a
	/// stat potential is deactivated first.
	/// </summary>
	public void Cheat(int potenNum) {
		if(_potenList[0].GetComponent<StatPoten>() != null) {
			_potenList[0].GetComponent<StatPoten>().DeActivePoten();
		}
		Destroy(_potenList[0].gameObject);
		
		BasePoten poten = (Instantiate(Resources.Load("Poten/Poten_"+potenNum)) as GameObject).GetComponent<BasePoten>();
		switch(poten.GetPotenType()) {
		case "STAT":
			poten.GetComponent<StatPoten>().InitPoten(gameObject, _potenList.Count);
			break;
		case "ATTACK":
			poten.GetComponent<AttackPoten>().InitPoten(this.GetComponent<BaseTower>(), _potenList.Count);
			break;
		}
		_potenList[0] = poten;
	}

	/// <summary>
	/// Deactivates and destroys the potential in slot 0; the list keeps its entry.
	/// </summary>
	public void DebugPoten() {
		if(_potenList[0].GetComponent<StatPoten>() != null) {
			_potenList[0].GetComponent<StatPoten>().DeActivePoten();
		}
		Destroy(_potenList[0].gameObject);
	}

	/// <summary>
	/// Replaces the potential at slotIndex. A stat potential is deactivated before destruction so
	/// its stat entries are withdrawn.
	/// </summary>
	public void ChangePoten(int slotIndex) {
		if(_potenList[slotIndex].GetComponent<StatPoten>() != null) {
			_potenList[slotIndex].GetComponent<StatPoten>().DeActivePoten();
		}
		Destroy(_potenList[slotIndex].gameObject);
		
		int potenNum = 0;
		
		// Same 1-in-100 special roll as CreatePoten.
		int randomDice = Random.Range(1, 101);
		if(randomDice<2) {
			potenNum = Random.Range(500, 506);
		}
		else {
			potenNum = Random.Range(0, 46);
		}
		// The check also sees the old potential still at slotIndex, which was destroyed but not yet
		// removed, so replacing a special one can only yield a normal one.
		for(int j=0; j<_potenList.Count; j++) {
			if(_potenList[j].SerialNumber >= 500 && _potenList[j].SerialNumber <= 505) {
				potenNum = Random.Range(0, 46);
				break;
			}
		}
		
		BasePoten poten = (Instantiate(Resources.Load("Poten/Poten_"+potenNum)) as GameObject).GetComponent<BasePoten>();
		switch(poten.GetPotenType()) {
		case "STAT":
			poten.GetComponent<StatPoten>().InitPoten(gameObject, slotIndex);
			break;
		case "ATTACK":
			poten.GetComponent<AttackPoten>().InitPoten(this.GetComponent<BaseTower>(), slotIndex);
			break;
		}
		_potenList[slotIndex] = poten;
	}


	/// <summary>
	/// Each rune withdraws its effects through DeleteRune before it is destroyed; the reverse loop
	/// keeps RemoveAt from shifting unvisited entries.
	/// </summary>
	public void DeleteRune() {
		for(int i=_itemList.Count-1; i>=0; i--) {
			_itemList[i].DeleteRune();
			Destroy(_itemList[i].gameObject);
			_itemList.RemoveAt(i);
		}
	}

	public void DeletePoten() {
		for(int i=_potenList.Count-1; i>=0; i--) {
			if(_potenList[i].GetComponent<StatPoten>() != null) {
				_potenList[i].GetComponent<StatPoten>().DeActivePoten();
			}
			Destroy(_potenList[i].gameObject);
			_potenList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Rerolls every potential and keeps the count, which is read before DeletePoten empties the
	/// list. Rolls run in order, so once a special appears, later rolls in the same reroll are
	/// normal.
	/// </summary>
	public void PotenDice() {
		int potenSlotCnt = _potenList.Count;
		DeletePoten();
		for(int i=0; i<potenSlotCnt; i++) {
			CreatePoten();
		}
	}

	/// <summary>
	/// Value one named source contributed to an additive group, or 0 when that source has none.
	/// </summary>
	public double GetPlusStat(string ty, string name) {
		if(_plusStat[ty].ContainsKey(name)) {
			return _plusStat[ty][name];
		}
		return 0.0d;
	}

	/// <summary>
	/// Returns the totals from the last UpdateFixedStat, not a fresh sum; unknown names give 0.
	/// </summary>
	public double GetPlusStat(string ty) {
		switch(ty) {
		case "AtkDmg":
			return _plusAtkDmg;
		case "AtkSpd":
			return _plusAtkSpd;
		case "AtkRange":
			return _plusAtkRange;
		case "CriPer":
			return _plusCriPer;
		case "CriDmg":
			return _plusCriDmg;
		default:
			return 0.0d;
		}
	}

	/// <summary>
	/// Sums every source in a group; an empty group gives 0 and an unknown group throws.
	/// </summary>
	public double GetBuffStat(string ty) {
		double value = 0.0d;
		foreach(string key in _buffStat[ty].Keys) {
			value += _buffStat[ty][key];
		}
		return value;
	}

	public double GetMultiStat(string ty) {
		double value = 0.0d;
		foreach(string key in _multiStat[ty].Keys) {
			value += _multiStat[ty][key];
		}
		return value;
	}

	/// <summary>
	/// Recomputes all stats, then scales by a random 0.90..1.00 factor (an integer roll of 90..100
	/// times 0.01). Example: FixedAtkDmg 200, skillper 1 and roll 95 give 190 normally, or 380 on a
	/// crit with FixedCriDmg 2.
	/// </summary>
	public double GetFixedDamage(float skillper=1.0f) {
		UpdateFixedStat();
		float per = Random.Range(90 , 101) * 0.01f;
		// The roll is 1..100 and crits when it is at most FixedCriPer. With 30, rolls 1..30 crit,
		// which is 30 in 100. FixedCriDmg is used directly as the multiplier.
		if(FixedCriPer >= Random.Range(1 , 101)) {
			return FixedAtkDmg * FixedCriDmg * skillper * per;
		}
		else {
			return FixedAtkDmg * skillper * per;
		}
	}

	/// <summary>
	/// Recomputes every derived stat from the base values and the three stores. Each Plus* value is
	/// base plus additive entries; attack damage uses _plusStat only, and the others also add
	/// _buffStat. Attack damage is then multiplied by one factor per multiplier group, each 1 plus
	/// its entries, with buff damage entries added to the AtkBuff factor. Example: base 100, plus
	/// 20, Upgrade 0.25 and buff 0.1 give 120 * 1.25 * 1.1 = 165.
	/// </summary>
	public void UpdateFixedStat() {
		//공격력
		double value = 0.0d;
		double value1 = 0.0d;
		double basePer,plusForge,plusUp,Percent,firePer,waterPer,leafPer,lightPer,darkPer,nonPer = 1.0d;
		foreach(string key in _plusStat["AtkDmg"].Keys) {
			value += _plusStat["AtkDmg"][key];
		}
		PlusAtkDmg = _oriAtkDmg + value;
		value = 0.0d;
		foreach(string key in _plusStat["AtkSpd"].Keys) {
			value += _plusStat["AtkSpd"][key];
		}
		foreach(string key in _buffStat["AtkSpd"].Keys) {
			value += _buffStat["AtkSpd"][key];
		}
		PlusAtkSpd = _oriAtkSpd + value;
		value = 0.0d;
		foreach(string key in _plusStat["AtkRange"].Keys) {
			value += _plusStat["AtkRange"][key];
		}
		foreach(string key in _buffStat["AtkRange"].Keys) {
			value += _buffStat["AtkRange"][key];
		}
		PlusAtkRange = _oriAtkRange + value;
		value = 0.0d;
		foreach(string key in _plusStat["CriPer"].Keys) {
			value += _plusStat["CriPer"][key];
		}
		foreach(string key in _buffStat["CriPer"].Keys) {
			value += _buffStat["CriPer"][key];
		}
		PlusCriPer = _oriCriPer + value;
		value = 0.0d;
		foreach(string key in _plusStat["CriDmg"].Keys) {
			value += _plusStat["CriDmg"][key];
		}
		foreach(string key in _buffStat["CriDmg"].Keys) {
			value += _buffStat["CriDmg"][key];
		}
		PlusCriDmg = _oriCriDmg + value;

		// Every factor starts at 1, so an empty group leaves damage unchanged.
		value = 0.0d; basePer = 1.0f; plusForge = 1.0d; plusUp = 1.0d; Percent = 1.0d; firePer = 1.0d; waterPer = 1.0d; leafPer = 1.0d; lightPer = 1.0d; darkPer = 1.0d; nonPer = 1.0d;
		foreach(string key in _buffStat["AtkDmg"].Keys) {
			value += _buffStat["AtkDmg"][key];
		}
		foreach(string key in _multiStat["GemStatus"].Keys) {
			plusForge += _multiStat["GemStatus"][key];
		}
		foreach(string key in _multiStat["Upgrade"].Keys) {
			plusUp += _multiStat["Upgrade"][key];
		}
		foreach(string key in _multiStat["AtkBuff"].Keys) {
			Percent += _multiStat["AtkBuff"][key];
		}
		foreach(string key in _multiStat["BaseDamage"].Keys) {
			basePer += _multiStat["BaseDamage"][key];
		}
		// Only the factor for the current element collects its group; the other element factors
		// stay 1, so SetElement changes which bonuses apply at the next recalculation.
		switch(_myElement) {
		case Element.Fire:
			foreach(string key in _multiStat["FireDamage"].Keys) {
				firePer += _multiStat["FireDamage"][key];
			}
			break;
		case Element.Water:
			foreach(string key in _multiStat["WaterDamage"].Keys) {
				waterPer += _multiStat["WaterDamage"][key];
			}
			break;
		case Element.Leaf:
			foreach(string key in _multiStat["LeafDamage"].Keys) {
				leafPer += _multiStat["LeafDamage"][key];
			}
			break;
		case Element.Light:
			foreach(string key in _multiStat["LightDamage"].Keys) {
				lightPer += _multiStat["LightDamage"][key];
			}
			break;
		case Element.Dark:
			foreach(string key in _multiStat["DarkDamage"].Keys) {
				darkPer += _multiStat["DarkDamage"][key];
			}
			break;
		case Element.Non:
			foreach(string key in _multiStat["NonDamage"].Keys) {
				nonPer += _multiStat["NonDamage"][key];
			}
			break;
		}
		FixedAtkDmg = PlusAtkDmg * basePer * plusForge * plusUp * (Percent+value) * firePer * waterPer * leafPer * lightPer * darkPer * nonPer;





		//공격 속도
		value = 1.0d;
		value1 = 1.0d;
		foreach(string key in _multiStat["AtkSpd"].Keys) {
			value += _multiStat["AtkSpd"][key];
		}
		foreach(string key in _buffStat["AtkSpd"].Keys) {
			value1 += _buffStat["AtkSpd"][key];
		}
		// Speed buffs are already included in _plusAtkSpd, so only the multiplier group scales it
		// here.
		FixedAtkSpd = _plusAtkSpd * value;

		//공격 범위
		value = 1.0d;
		value1 = 1.0d;
		foreach(string key in _multiStat["AtkRange"].Keys) {
			value += _multiStat["AtkRange"][key];
		}
		foreach(string key in _buffStat["AtkRange"].Keys) {
			value += _buffStat["AtkRange"][key];
		}
		FixedAtkRange = _plusAtkRange * value * value1;

		//치확률
		value = 1.0d;
		value1 = 1.0d;
		foreach(string key in _multiStat["CriPer"].Keys) {
			value += _multiStat["CriPer"][key];
		}
		FixedCriPer = _plusCriPer * value * value1;
		
		//치공
		value = 1.0d;
		value1 = 1.0d;
		foreach(string key in _multiStat["CriDmg"].Keys) {
			value += _multiStat["CriDmg"][key];
		}
		FixedCriDmg = _plusCriDmg * value * value1;
	}

	/// <summary>
	/// Buff entries accumulate: two adds of 0.5 under one name hold 1.0, so each source must delete
	/// what it added.
	/// </summary>
	public void AddBuffStat(string type, string name, float value) {
		if(_buffStat[type].ContainsKey(name)) {
			_buffStat[type][name] += value;
		}
		else {
			_buffStat[type].Add(name, value);
		}
	}

	/// <summary>
	/// Subtracts, and drops the entry once it reaches 0 or below; a missing name is ignored.
	/// Example: 1.0 minus 0.5 leaves 0.5, and a second 0.5 removes it.
	/// </summary>
	public void DeleteBuffStat(string type, string name, float value) {
		if(_buffStat[type].ContainsKey(name)) {
			_buffStat[type][name] -= value;
			if(_buffStat[type][name] <= 0.0d) {
				_buffStat[type].Remove(name);
			}
		}
	}

	/// <summary>
	/// Plus and multi entries replace rather than accumulate: a second add under the same name
	/// overwrites the first value.
	/// </summary>
	public void AddPlusStat(string type, string name, float value) {
		if(!_plusStat[type].ContainsKey(name)) {
			_plusStat[type].Add(name, value);
		}
		else {
			_plusStat[type][name] = value;
		}
	}

	public void DeletePlusStat(string type, string name) {
		if(_plusStat[type].ContainsKey(name)) {
			_plusStat[type].Remove(name);
		}
	}

	public void AddMultiStat(string type, string name, double value) {
		if(!_multiStat[type].ContainsKey(name)) {
			_multiStat[type].Add(name, value);
		}
		else {
			_multiStat[type][name] = value;
		}
	}

	public void DeleteMultiStat(string type, string name) {
		if(_multiStat[type].ContainsKey(name)) {
			_multiStat[type].Remove(name);
		}
	}

	/// <summary>
	/// Restores base stats from the _og* snapshot, clears every plus and multi group, and destroys
	/// all potentials; _buffStat entries are kept. The buff and effect lists are emptied without
	/// deactivating the effects.
	/// </summary>
	public void InitAbility() {
		_oriAtkDmg = _ogAtkDmg;
		_oriAtkSpd = _ogAtkSpd;
		_oriAtkRange = _ogAtkRange;
		_oriCriPer = _ogCriPer;
		_oriCriDmg = _ogCriDmg;

		foreach(string key in _multiStat.Keys) {
			_multiStat[key].Clear();
		}

		foreach(string key in _plusStat.Keys) {
			_plusStat[key].Clear();
		}

		for(int i=_potenList.Count-1; i>=0; i--) {
			GameObject.Destroy(_potenList[i].gameObject);
			_potenList[i] = null;
			_potenList.RemoveAt(i);
		}
		_potenList.Clear();
		_buffEffList.Clear();
		_buffList.Clear();


		EnchantCnt = 0;
		AwakenCnt = 0;
	}

	/// <summary>
	/// Must run before any stat call, because it creates every group the stat methods index. The
	/// _og* snapshot taken at the end holds the inspector base values.
	/// </summary>
	void Awake() {
		_oriElement = _myElement;

		_plusStat.Add("AtkDmg", new Dictionary<string, double>());
		_plusStat.Add("AtkSpd", new Dictionary<string, double>());
		_plusStat.Add("AtkRange", new Dictionary<string, double>());
		_plusStat.Add("CriPer", new Dictionary<string, double>());
		_plusStat.Add("CriDmg", new Dictionary<string, double>());

		_buffStat.Add("AtkDmg", new Dictionary<string, double>());
		_buffStat.Add("AtkSpd", new Dictionary<string, double>());
		_buffStat.Add("AtkRange", new Dictionary<string, double>());
		_buffStat.Add("CriPer", new Dictionary<string, double>());
		_buffStat.Add("CriDmg", new Dictionary<string, double>());

		_multiStat.Add("GemStatus", new Dictionary<string, double>());
		_multiStat.Add("Upgrade", new Dictionary<string, double>());
		_multiStat.Add("AtkBuff", new Dictionary<string, double>());
		_multiStat.Add("BaseDamage", new Dictionary<string, double>());
		_multiStat.Add("FireDamage", new Dictionary<string, double>());
		_multiStat.Add("WaterDamage", new Dictionary<string, double>());
		_multiStat.Add("LeafDamage", new Dictionary<string, double>());
		_multiStat.Add("LightDamage", new Dictionary<string, double>());
		_multiStat.Add("DarkDamage", new Dictionary<string, double>());
		_multiStat.Add("NonDamage", new Dictionary<string, double>());
		_multiStat.Add("AtkSpd", new Dictionary<string, double>());
		_multiStat.Add("AtkRange", new Dictionary<string, double>());
		_multiStat.Add("CriPer", new Dictionary<string, double>());
		_multiStat.Add("CriDmg", new Dictionary<string, double>());


		_ogAtkDmg = _oriAtkDmg;
		_ogAtkSpd = _oriAtkSpd;
		_ogAtkRange = _oriAtkRange;
		_ogCriPer = _oriCriPer;
		_ogCriDmg = _oriCriDmg;
	}

	/// <summary>
	/// Polls every frame so _islife follows HP changes that bypass the CurrentHp setter.
	/// </summary>
	void Update() {
		CheckingLife();
	}
}

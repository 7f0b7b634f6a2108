/*
 * Drives one slot of the unit inventory. Awake gives each slot its own BaseTower and AbilityStat
 * on its GameObject. InitUnitInvenItem fills them from the data passed in, and UpdateMainInfo
 * paints the tower sprite, name, element, enchant count and class styling from that tower.
 * Clicking a slot hands it to the UnitInventory window. Awake must run before InitUnitInvenItem,
 * DeleteItem or BaseObj is used, because the tower and its ability component only exist after it.
 */
using UnityEngine;

public class UnitInventoryItem : BaseUI
{
    /// <summary>
    /// Tower data for this slot; created in Awake and replaceable only through BaseObj.
    /// </summary>
    private BaseTower _baseObj;

    /// <summary>
    /// Delegates to this slot's AbilityStat only; the slot's labels are not redrawn here, so call
    /// UpdateMainInfo afterwards if the view must change.
    /// </summary>
    public void DeleteItem()
    {
        _baseObj.Ability.DeletePoten();
    }

    private UISprite _unitSprite;
    private UISprite _unitEleSprite;
    private UISprite _unitMaxEnchant;
    private UISprite _unitTear;
    private UILabel _unitEleLabel;
    private UILabel _unitClass;
    private UILabel _unitName;
    private UILabel _unitEnchantCnt;

    void OnClick()
    {
        // Selection is skipped while a parent popup is open, but the click sound below still plays
        // in both cases.
        if(!Singleton<UIManager>.Instance.UsingParentPopUp)
            Singleton<UIManager>.Instance.ExportUI("UnitInventory").GetComponent<UnitInventory>().PickItem(GetComponent<UnitInventoryItem>());

        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

    public BaseTower BaseObj
    {
        set { _baseObj = value; }
        get { return _baseObj; }
    }

    public void InitUnitInvenItem(int towerNumber, string towerName, int classNumber, string towerExplan,string buffExplan,string atktype, AbilityStat abil)
    {
        // Fills the tower in this order: base fields, then the copied ability stats, then the
        // attack type. Only then does it redraw, so UpdateMainInfo reads the finished values.
        _baseObj.ItemInit(towerNumber, towerName, classNumber, towerExplan,buffExplan);
        _baseObj.Ability.CopyAbil(abil,true);
        _baseObj.SetAtkType(atktype);

        // Each '^' in the explanation becomes a newline, e.g. "A^B" shows as two lines; the null
        // check keeps a missing explanation from throwing.
        if(_baseObj.TowerExplan != null && _baseObj.TowerExplan.Contains("^"))
        {
            _baseObj.TowerExplan = _baseObj.TowerExplan.Replace("^", "\n");
        }

        UpdateMainInfo();
    }
    protected override void Awake()
    {
        base.Awake();
        // Each slot gets its own BaseTower and AbilityStat, so later init calls write into
        // per-slot components and not into any shared tower.
        _baseObj = gameObject.AddComponent<BaseTower>();
        _baseObj.Ability = gameObject.AddComponent<AbilityStat>();

        // Child lookups follow the prefab hierarchy names exactly; a renamed node makes Find
        // return null and the chained call throw.
        _unitSprite = transform.Find("Top").Find("Sprite - Tower").GetComponent<UISprite>();
        _unitTear = transform.Find("Top").Find("Sprite - Tear").GetComponent<UISprite>();
        _unitEleSprite = transform.Find("Top").Find("Elements Icon").Find("Sprite - Elements").GetComponent<UISprite>();
        _unitEleLabel = transform.Find("Top").Find("Elements Icon").Find("Label - Elements").GetComponent<UILabel>();
        _unitClass = transform.Find("Bottom").Find("Label - TowerClass").GetComponent<UILabel>();
        _unitName = transform.Find("Bottom").Find("Label - TowerName").GetComponent<UILabel>();
        _unitEnchantCnt = transform.Find("Bottom").Find("Enchant").Find("Label - EnchantCnt").GetComponent<UILabel>();
        _unitMaxEnchant = transform.Find("Bottom").Find("Enchant").Find("Sprite - MaxEnc").GetComponent<UISprite>();
    }

    public void UpdateMainInfo()
    {
        // Sprite names are built from data, e.g. tower number 7 gives "Tower_7" and element Fire
        // gives "Elements_Fire".
        _unitSprite.spriteName = "Tower_" + _baseObj.TowerNumber;
        _unitName.text = _baseObj.GetTowerName();
        _unitEleSprite.spriteName = "Elements_" + _baseObj.Ability.GetElement();
        _unitEnchantCnt.text = "+" + _baseObj.Ability.EnchantCnt;

        // Enchant cap per class: 0 and 1 allow 10, 2 and 3 allow 15, 4 allows 20, and any other
        // class leaves 0. The max marker shows only on an exact match, e.g. class 2 with
        // EnchantCnt 15 shows it, while 14 does not.
        int tempCnt = 0;
        switch(_baseObj.GetClass())
        {
            case 0:
                tempCnt = 10;
                break;
            case 1:
                tempCnt = 10;
                break;
            case 2:
                tempCnt = 15;
                break;
            case 3:
                tempCnt = 15;
                break;
            case 4:
                tempCnt = 20;
                break;
        }

        if(tempCnt == _baseObj.Ability.EnchantCnt)
        {
            _unitMaxEnchant.enabled = true;
        }
        else
        {
            _unitMaxEnchant.enabled = false;
        }

        // The element label gets an NGUI color code prefix that matches the sprite tint. An
        // element outside these six leaves the label text and tint from any earlier call
        // unchanged.
        switch (_baseObj.Ability.GetElement())
        {
            case "Fire":
                _unitEleLabel.text = "[FF005A]화속성";
                _unitEleSprite.color = new Color(255 / 255f, 0 / 255f, 90 / 255f, 255 / 255f);
                break;

            case "Water":
                _unitEleLabel.text = "[3FA5FD]수속성";
                _unitEleSprite.color = new Color(63 / 255f, 165 / 255f, 253 / 255f, 255 / 255f);
                break;

            case "Leaf":
                _unitEleLabel.text = "[2BA62F]풀속성";
                _unitEleSprite.color = new Color(43 / 255f, 166 / 255f, 47 / 255f, 255 / 255f);
                break;

            case "Dark":
                _unitEleLabel.text = "[A613DB]암속성";
                _unitEleSprite.color = new Color(166 / 255f, 19 / 255f, 219 / 255f, 255 / 255f);
                break;

            case "Light":
                _unitEleLabel.text = "[FCFF00]빛속성";
                _unitEleSprite.color = new Color(252 / 255f, 255 / 255f, 0 / 255f, 255 / 255f);
                break;

            case "Non":
                _unitEleLabel.text = "[FFFFFF]무속성";
                _unitEleSprite.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                break;
        }

        // Class styling sets a gradient on the class label and tints the tear sprite at alpha
        // 179/255 (about 70%). An unmatched class name leaves the earlier styling in place.
        switch (_baseObj.GetClassName())
        {
            case "NormalTower":
                _unitClass.gradientTop = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                _unitClass.gradientBottom = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                _unitTear.color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 179 / 255f);
                _unitClass.text = "[ 노말 ]";
                break;

            case "MagicTower":
                _unitClass.text = "[ 매직 ]";
                _unitClass.gradientTop = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                _unitClass.gradientBottom = new Color(38 / 255f, 174 / 255f, 255 / 255f, 255 / 255f);
                _unitTear.color = new Color(0 / 255f, 149 / 255f, 255 / 255f, 179 / 255f);
                break;

            case "RareTower":
                _unitClass.text = "[ 레어 ]";
                _unitClass.gradientTop = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                _unitClass.gradientBottom = new Color(252 / 255f, 255 / 255f, 0 / 255f, 255 / 255f);
                _unitTear.color = new Color(255 / 255f, 255 / 255f, 0 / 255f, 179 / 255f);
                break;

            case "UniqueTower":
                _unitClass.text = "[ 유니크 ]";
                _unitClass.gradientTop = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                _unitClass.gradientBottom = new Color(255 / 255f, 178 / 255f, 0 / 255f, 255 / 255f);
                _unitTear.color = new Color(255 / 255f, 111 / 255f, 0 / 255f, 179 / 255f);
                break;

            case "EpicTower":
                _unitClass.text = "[ 에픽 ]";
                _unitClass.gradientTop = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                _unitClass.gradientBottom = new Color(157 / 255f, 255 / 255f, 0 / 255f, 255 / 255f);
                _unitTear.color = new Color(0 / 255f, 255 / 255f, 65 / 255f, 179 / 255f);
                break;
        }
    }
}

/*
 * Shows one entry of the unit illustrated book. Awake adds a BaseTower and an AbilityStat to the
 * entry's own GameObject to hold its data. InitItem fills them from the tower prefab loaded by
 * number, then calls UpdateItem to draw the sprite, element and number. A click hands the entry to
 * the UnitIllustratedBook popup's PickItem, which can read BaseObj and UnitExplan. Awake must run
 * before InitItem.
 */
using UnityEngine;

public class UnitIllustratedBookItem : BaseUI {

    private BaseTower _baseObj;
    private UISprite _unitSprite;
    private UISprite _unitEleSprite;
    private UILabel _unitEleLabel;
    private UILabel _unitName;
    private string _unitExplan;

    public BaseTower BaseObj
    {
        get { return _baseObj; }
    }

    public string UnitExplan
    {
        get { return _unitExplan; }
    }
    void OnClick()
    {
        // Picking is skipped while UIManager reports a parent popup in use, but the click sound
        // still plays.
        if (Singleton<UIManager>.Instance.UsingParentPopUp == false)
        {
             Singleton<UIManager>.Instance.ExportUI("UnitIllustratedBook").GetComponent<UnitIllustratedBook>().PickItem(this.GetComponent<UnitIllustratedBookItem>());
        }
        Singleton<SoundManager>.Instance.PlaySound("ClickSound");
    }

    protected override void Awake()
    {


        base.Awake();

        _unitSprite = transform.Find("Top").Find("Sprite - Tower").GetComponent<UISprite>();
        _unitEleSprite = transform.Find("Top").Find("Elements Icon").Find("Sprite - Elements").GetComponent<UISprite>();
        _unitEleLabel = transform.Find("Top").Find("Elements Icon").Find("Label - Elements").GetComponent<UILabel>();
        _unitName = transform.Find("Bottom").Find("Label - TowerName").GetComponent<UILabel>();
        // These components are added at runtime only as a container for the copied prefab data, so
        // InitItem fails if it runs before Awake.
        _baseObj = this.gameObject.AddComponent<BaseTower>();
        _baseObj.Ability = this.gameObject.AddComponent<AbilityStat>();
    }

    public void InitItem(int unitNumber, string explan)
    {
        // Resources.Load returns null when no prefab Tower_<unitNumber> exists, and the next line
        // then throws.
        GameObject gobj = Resources.Load("Tower/TowerPrefabs/Tower_" + unitNumber) as GameObject;
        BaseTower tower = gobj.GetComponent<BaseTower>();
        _baseObj.Ability.CopyAbil(tower.GetComponent<AbilityStat>(),false);
        _baseObj.TowerName = tower.TowerName;
        _baseObj.TowerNumber = unitNumber;
        _baseObj.TowerExplan = tower.TowerExplan;
        _baseObj.BuffExplan = tower.BuffExplan;
        _baseObj.SetAtkType(tower.GetAtkType());

        // Only TowerExplan has '^' turned into a line break here; BuffExplan is copied unchanged.
        if (_baseObj.TowerExplan != null && _baseObj.TowerExplan.Contains("^"))
        {
            _baseObj.TowerExplan = _baseObj.TowerExplan.Replace("^", "\n");
        }
        
        _unitExplan = explan;

        UpdateItem();
    }

    public void UpdateItem()
    {
        _unitSprite.spriteName = "Tower_" + _baseObj.TowerNumber;
        _unitEleSprite.spriteName = "Elements_" + _baseObj.Ability.GetElement();
        // The name label shows the number, not TowerName; for example, tower 12 reads "No 12".
        _unitName.text = "No " + _baseObj.TowerNumber;



        // An element outside these six cases leaves the label text and icon color as they were.
        switch (_baseObj.Ability.GetElement())
        {
            case "Fire":
                _unitEleLabel.text = "[FF005A]화속성";
                _unitEleSprite.color = new Color(1.0f, 0.0f, 0.3529412f, 1.0f);
                break;
            case "Water":
                _unitEleLabel.text = "[3FA5FD]수속성";
                _unitEleSprite.color = new Color(0.2470588f, 0.6470588f, 0.9921569f, 1.0f);
                break;
            case "Leaf":
                _unitEleLabel.text = "[2BA62F]풀속성";
                _unitEleSprite.color = new Color(0.1686275f, 0.6509804f, 0.1843137f, 1.0f);
                break;
            case "Dark":
                _unitEleLabel.text = "[A613DB]암속성";
                _unitEleSprite.color = new Color(0.6509804f, 0.07450981f, 0.8588235f, 1.0f);
                break;
            case "Light":
                _unitEleLabel.text = "[FCFF00]빛속성";
                _unitEleSprite.color = new Color(0.9882353f, 1.0f, 0.0f, 1.0f);
                break;
            case "Non":
                _unitEleLabel.text = "[FFFFFF]무속성";
                _unitEleSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
        }
    }
}

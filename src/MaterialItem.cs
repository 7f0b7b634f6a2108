/*
 * Holds an item's inspector-set data: rune and use flags, serial number, name, sprite name, count,
 * cost and explanation text. Awake turns '^' markers in the explanation into line breaks, so
 * ItemExplan is display-ready once the object has woken.
 */
using UnityEngine;

public class MaterialItem : MonoBehaviour {
    [SerializeField]
    private bool _runeItem;
    [SerializeField]
    private bool _useItem;
    [SerializeField]
    private int _serialNumber;
    [SerializeField]
    private string _itemName;
    [SerializeField]
    private string _spriteName;
    [SerializeField]
    private int _itemCnt;
    [SerializeField]
    private int _itemCost;
    [SerializeField]
    private string _itemExplan = string.Empty;

    public bool RuneItem => _runeItem;
    public bool UseItem => _useItem;
    public int SerialNumber {
        get { return _serialNumber; }
        set { _serialNumber = value; }
    }
    public string ItemName {
        get { return _itemName; }
        set { _itemName = value; }
    }
    public string ItemExplan {
        get { return _itemExplan; }
        set { _itemExplan = value; }
    }
    public string SpriteName {
        get { return _spriteName; }
        set { _spriteName = value; }
    }
    public int ItemCnt {
        get { return _itemCnt; }
        set { _itemCnt = value; }
    }
    public int ItemCost {
        get { return _itemCost; }
        set { _itemCost = value; }
    }

    /// <summary>
    /// Replaces every '^' with a newline; a second call changes nothing because no '^' remains.
    /// Text assigned through ItemExplan after Awake keeps its markers until this runs again.
    /// </summary>
    public void UpdateExplan() {
        if (_itemExplan != string.Empty && _itemExplan.Contains("^")) {
            _itemExplan = _itemExplan.Replace("^", "\n");
        }
    }

    private void Awake() {
        UpdateExplan();
    }
}

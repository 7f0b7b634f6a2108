/*
 * Plain data for one inventory slot: its scene object, sprite, enchant label, text and number,
 * plus a lock state that can be read and set by the enum's name.
 */
using UnityEngine;

public class ItemSlot
{
    public enum SlotState
    {
        Lock,
        Open
    }


    public GameObject _obj;
    public UISprite _slotSprite;
    public UILabel _enchantCntLabel;
    public string _label;
    public int _slotNumber;

    public SlotState _state;

    public string GetState()
    {
        return _state.ToString();
    }

    /// <summary>
    /// Accepts only the exact names Lock and Open; any other string leaves the state unchanged.
    /// </summary>
    public void State(string sta)
    {
        switch (sta)
        {
            case "Lock":
                _state = SlotState.Lock;
                break;
            case "Open":
                _state = SlotState.Open;
                break;
        }
    }
}

/*
 * Tracks the player's remaining lives and shows them on the HP UI element. Damage lowers the
 * current count, and reaching zero runs the defeat sequence once. Awake registers the element with
 * UIManager as "PlayerHp" and caches its sprite and label, and UpdateHP recomputes the maximum
 * from PlayerData's MyPlusHp. The _defeating flag blocks further damage once defeat starts, until
 * it is cleared through Defeating.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PlayerHp : BaseUI
{
    #region -- private --
    private int _currentLife, _maxLife;

    private UISprite _sprite;
    private TweenRotation _twrot;
    private UILabel _label;

    /// <summary>
    /// Elapsed time for DamageEffect. It counts up from its serialized value and is reset to 0 when
    /// the effect ends.
    /// </summary>
    [SerializeField]
    private float _efftime;
    private bool _effactive;

    /// <summary>
    /// Set to true by Defeat; SetDamage ignores all damage while it is true.
    /// </summary>
    private bool _defeating;
    #endregion

    #region -- get & set --
    public int CurrentLife
    {
        get { return _currentLife; }
        set { _currentLife = value; }
    }

    public int MaxLife
    {
        get { return _maxLife; }
        set { _maxLife = value; }
    }

    public bool Defeating
    {
        get { return _defeating; }
        set { _defeating = value; }
    }
    #endregion

    #region -- basic sys --
    private void OnClick()
    {

    }

    /// <summary>
    /// Closes each listed popup that is open, plays the defeat sound and sets _defeating before
    /// notifying TowerManager, then opens DefeatUI.
    /// </summary>
    public void Defeat()
    {
        if ( Singleton<UIManager>.Instance.ExportUI( "WaveStopWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "WaveStopWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "GameExitWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "GameExitWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "EnchantWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "EnchantWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "UpgradeWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "UpgradeWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "AwakenWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "AwakenWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "InfoDiceWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "InfoDiceWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "RuneSlotOpenWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "RuneSlotOpenWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "RuneSellWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "RuneSellWindow" );

        if ( Singleton<UIManager>.Instance.ExportUI( "RuneEnchantWindow" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActivePopUp( "RuneEnchantWindow" );


        if ( Singleton<UIManager>.Instance.ExportUI( "EnchantSuccess" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantSuccess", false );

        if ( Singleton<UIManager>.Instance.ExportUI( "EnchantFail" ).activeSelf == true )
            Singleton<UIManager>.Instance.DeActiveParentPopUp( "EnchantFail", false );

        Singleton<SoundManager>.Instance.PlaySound( "DefeatSound" );
        _defeating = true;

        Singleton<TowerManager>.Instance.Defeat();

        Singleton<UIManager>.Instance.ActivePopUp( "DefeatUI" );
    }

    /// <summary>
    /// Keeps the rotation tween on until _efftime exceeds twice its duration, so a 0.2 s tween runs
    /// for 0.4 s, then turns it off.
    /// </summary>
    private IEnumerator DamageEffect()
    {
        _twrot.enabled = true;
        _effactive = true;

        while ( true )
        {
            _efftime += Time.deltaTime;

            if ( _efftime > _twrot.duration * 2 )
                break;

            yield return null;
        }

        _effactive = false;
        _efftime = 0f;
        _twrot.enabled = false;
        // Back to the identity rotation, (0,0,0,1).
        _sprite.transform.rotation = Quaternion.identity;
    }

    public void UpdateHP()
    {
        // Only the maximum changes here. Current life is untouched, so raising MyPlusHp during
        // play widens the gap between current and maximum.
        _maxLife = 25 + Singleton<PlayerData>.Instance.MyPlusHp;
        _label.text = _currentLife.ToString() + " / " + _maxLife.ToString();
    }

    public void SetDamage( int damage )
    {
        if ( _defeating == true )
            return;

        // Damage that reaches or passes zero clamps life to 0, so life 3 with damage 5 gives 0 and
        // runs Defeat.
        if ( _currentLife - damage <= 0 )
        {
            _currentLife = 0;
            Defeat();
        }
        else
        {
            _currentLife -= damage;
        }
        _label.text = _currentLife.ToString() + " / " + _maxLife.ToString();
    }

    protected override void Awake()
    {
        base.Awake();

        Singleton<UIManager>.Instance.AddUI( gameObject, "PlayerHp" );

        _sprite = transform.Find( "Sprite - HP" ).GetComponent< UISprite >();
        _label = transform.Find( "Label - Value" ).GetComponent< UILabel >();

        transform.rotation = Quaternion.identity;

        // Current life is set to the base 25 before UpdateHP adds MyPlusHp to the maximum, so with
        // MyPlusHp 5 the label reads "25 / 30".
        _maxLife = 25;
        _currentLife = _maxLife;
        UpdateHP();
    }
    #endregion
}

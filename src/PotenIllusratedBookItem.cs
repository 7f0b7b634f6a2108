/*
 * One entry in the potential book. InitItem fills its sprite and name from a Poten prefab, and a
 * click passes the entry to PotenIllustratedBook.SelectPoten.
 */
using UnityEngine;

public class PotenIllusratedBookItem : BaseUI
{
    #region --- private ---
    private UISprite _sprite;
    private UILabel _label;
    private string _explan;

    #endregion

    #region --- get & set ---
    public string Explan { get { return _explan; } }

    #endregion

    #region --- basic sys ---
    void OnClick()
    {
        Singleton<UIManager>.Instance.ExportUI( "PotenIllustratedBook" ).GetComponent< PotenIllustratedBook >().SelectPoten( this.GetComponent< PotenIllusratedBookItem >() );
    }

    protected override void Awake()
    {
        base.Awake();
        _sprite = transform.Find( "Sprite" ).GetComponent< UISprite >();
        _label = transform.Find( "Label - Name" ).GetComponent< UILabel >();
    }

    public void InitItem( int number )
    {
        BasePoten item = ( Resources.Load( "Poten/Poten_" + number ) as GameObject ).GetComponent< BasePoten >();

        _sprite.spriteName = item.SpriteName;
        _label.text = item.TitleStr;
        // Builds the description with NGUI colour tags: the title in [09FF00], a blank line, then
        // the text in [FFFFFF].
        _explan = "[09FF00]" + item.TitleStr + "\n\n[FFFFFF]" + item.explanStr;
    }
    #endregion
}

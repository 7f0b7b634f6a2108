/*
 * Tutorial click area: InitSize sets the sprite size, collider size, local position and the value
 * that a click passes to TutorialManager.Click. Awake must run first to cache the sprite and the
 * collider.
 */
using UnityEngine;

public class TutorialClick : MonoBehaviour
{
    private UISprite _sprite;
    private BoxCollider _collider;
    private string _clickValue;

    private void OnClick()
    {
        TutorialManager.Instance.Click(_clickValue);
    }

    private void Awake()
    {
        _sprite = GetComponent<UISprite>();
        _collider = GetComponent<BoxCollider>();
    }

    public void InitSize(Vector3 size, Vector3 pos, string value)
    {
        //이미지 크기
        _sprite.width = (int)size.x;
        // The int casts drop the fraction, so 120.7 becomes 120, while the collider below keeps
        // the full size, including z.
        _sprite.height = (int)size.y;
        
        //콜라이더 크기
        _collider.size = size;
        
        //포지션 정리
        transform.localPosition = pos;
        
        //액션 설정
        _clickValue = value;
    }
}

/*
 * Base class for shop scroll cards. It holds the shared sprites, labels and buy button. Unity's
 * Awake forwards to the virtual _Awake, and SetUiData and the two click handlers are empty hooks
 * that each card type overrides.
 */
using UnityEngine;

public class Galaxy_Item : cUIScrollListBase
{
    protected ShopTabType m_TabType;

    public UISprite m_ItemSpriteTop;
    public UISprite m_ItemSpriteBottom;
    public UISprite m_ItemSpriteMain;
    public UISprite m_ItemSpriteMoney;

    public UILabel m_NameLabel;
    public UILabel m_ClassLabel;
    public UILabel m_TypeLabel;
    public UILabel m_PriceLabel;

    public UIButton m_ItemBuyButton;

    void Awake()
    {
        _Awake();
    }

    protected virtual void _Awake()
    {

    }

    protected virtual void SetUiData()
    {

    }

    public virtual void OnBuyButtonClick()
    {

    }

    public virtual void OnInfoButtonClick()
    {

    }
}

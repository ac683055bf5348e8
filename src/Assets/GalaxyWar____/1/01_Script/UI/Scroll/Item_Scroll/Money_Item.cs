/*
 * Base card for the gold, energy and chip offers: it holds the shared sprite, label and button
 * references plus virtual hooks that each subclass overrides.
 */
using UnityEngine;

public class Money_Item : cUIScrollListBase //골드, 에너지, 칩 기본 Item 베이스
{
    //UiJSonSetting
    public UISprite m_Item_LightSprite;
    public UISprite m_Item_CardBGSprite;
    public UISprite m_Item_MainSprite;
    public UISprite m_Item_MoneySprite;
    public UILabel m_Item_Name_Label;
    public UILabel m_Item_DescriptionLabel;
    public UILabel m_Item_PriceLabel;

    public UIButton m_BuyButton;

    /// <summary>
    /// Unity calls Awake, and passing it on to the virtual _Awake lets subclasses add their own
    /// setup.
    /// </summary>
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
}

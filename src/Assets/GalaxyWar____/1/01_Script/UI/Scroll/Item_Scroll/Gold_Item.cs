/*
 * Shows one gold offer built from ShopGoldData. Its m_Data row supplies the images, price and buy
 * type, and its m_Info row supplies the name and reward. SetGoldItem stores the data and fills the
 * card. A buy click runs the price check, and when that returns zero or below, it opens a
 * confirmation popup whose callback sends the shop buy item message.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Gold_Item : Money_Item //골드 상품 아이템
{
    /// <summary>
    /// Set only by SetGoldItem and needed by both SetUiData and OnBuyButtonClick.
    /// </summary>
    private ShopGoldData m_ShopGoldData;

    //override No Use
    protected override void _Awake()
    {

    }

    //데이터 세팅
    public void SetGoldItem(ShopGoldData p_Data)
    {
        m_ShopGoldData = p_Data;
        SetUiData();
    }

    protected override void SetUiData()
    {
        m_Item_LightSprite.spriteName = m_ShopGoldData.m_Data.CardTopImage;
        m_Item_CardBGSprite.spriteName = m_ShopGoldData.m_Data.CardBottomImage;
        m_Item_MainSprite.spriteName = m_ShopGoldData.m_Data.IconImage;
        m_Item_MoneySprite.spriteName = GallgUtility.GetUIPriceTypeStr(m_ShopGoldData.m_Data.BuyType);
        m_Item_Name_Label.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_ShopGoldData.m_Info.NameTextKey);
        // The reward amount is shown as the description text.
        m_Item_DescriptionLabel.text = m_ShopGoldData.m_Info.Reward.ToString();
        m_Item_PriceLabel.text = m_ShopGoldData.m_Data.Price.ToString();
    }

    public override void OnBuyButtonClick()
    {
        // No callback is given to the price check here.
        int tmpId = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_ShopGoldData.m_Data.BuyType, m_ShopGoldData.m_Data.Price, null);
        //재화가 부족할때 팝업 처리 체크
        if (tmpId <= 0)
        {
            // Passes m_Item_MoneySprite.spriteName, which SetUiData set, so the card must be
            // filled before a click. The confirm callback sends m_Data.Index and the buy button's
            // world position.
            NormalSingleton<UIPopupBuyInfo>.instance.SetPopupBuyInfo(m_ShopGoldData.m_Data.IconImage,//txtBuyIcon
                                                                    m_ShopGoldData.m_Info.NameTextKey,//txtBuyName
                                                                    "Contents_Shop_BuyQuestion",
                                                                    "Contents_Shop_Gedgold",
                                                                    m_ShopGoldData.m_Info.Reward,
                                                                    m_Item_MoneySprite.spriteName,
                                                                    m_ShopGoldData.m_Data.Price,
                                                                    delegate
                                                                    {
                                                                         //정상처리
                                                                        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_buyitem, new mm_axf_ShopBuyItem(m_ShopGoldData.m_Data.Index, this.m_BuyButton.transform.position), null);
                                                                    });
        }
    }
}

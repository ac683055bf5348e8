/*
 * Shows one planet shop energy offer, taken straight from a table_PlanetShop_Info row, and handles
 * its purchase. SetEnergy_Item stores the row and fills the card sprites, name, reward amount and
 * price. A buy click runs the price check first and then asks for confirmation. Only the confirm
 * callback sends the stamina buy message.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Energy_Item : Money_Item //에너지 상품 아이템
{
    /// <summary>
    /// Set by SetEnergy_Item and used again on the buy click, so the item must be set before it is
    /// clicked.
    /// </summary>
    private table_PlanetShop_Info m_Info; //인포 정보 확인

    //데이터 세팅
    public void SetEnergy_Item(table_PlanetShop_Info p_Info)
    {
        m_Info = p_Info;
        SetUiData();
    }

    protected override void SetUiData()
    {
        m_Item_LightSprite.spriteName = m_Info.CardTopImage; //카드탑이미지
        m_Item_CardBGSprite.spriteName = m_Info.CardBottomImage; //카드바닥이미지
        m_Item_MainSprite.spriteName = m_Info.IconTopImage; //에너지 이미지
        m_Item_MoneySprite.spriteName = GallgUtility.GetUIPriceTypeStr(m_Info.BuyType); //화폐이미지 
        m_Item_Name_Label.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_Info.NameTextKey); //이름
        // The description shows the Reward number, not localized text.
        m_Item_DescriptionLabel.text = m_Info.Reward.ToString(); //설명
        m_Item_PriceLabel.text = m_Info.Price.ToString();
    }

    public override void OnBuyButtonClick()
    {
        // The delegate passed here closes the planet shop popup if the price check calls it.
        int tmpId = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_Info.BuyType, m_Info.Price, delegate
        {
            NormalSingleton<UIPopupPlanetShop>.instance.OnExitButtonClick();
        });
        //재화가 부족할때 팝업 처리 체크
        if (tmpId <= 0)
        {
            // The price icon is worked out again from BuyType rather than read from the sprite. On
            // confirm, the row Index and the buy button's world position are sent.
            NormalSingleton<UIPopupBuyInfo>.instance.SetPopupBuyInfo(m_Info.IconTopImage,//txtBuyIcon
                                                                    m_Info.NameTextKey,//txtBuyName
                                                                    "Contents_Shop_BuyQuestion",
                                                                    string.Empty,
                                                                    m_Info.Reward,
                                                                    GallgUtility.GetUIPriceTypeStr(m_Info.BuyType),
                                                                    m_Info.Price,
                                                                    delegate
                {
                    //정상처리
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_planet_stamina_buy, new mm_axf_ShopBuyItem(m_Info.Index, this.m_BuyButton.transform.position), null);
                });
        }
    }
}

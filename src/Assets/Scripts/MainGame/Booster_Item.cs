/*
 * Shop card for boosters, built on Money_Item. SetBooster_Item stores the table row and fills the
 * card, formatting the expire time into the description. The buy click refuses a booster the
 * player already holds, then runs the price check and a confirmation popup. The booster buy
 * message is sent only from the confirm callback.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Booster_Item : Money_Item
{
    private table_BoosterShop_Info m_Info;

	//Init
    public void SetBooster_Item(table_BoosterShop_Info p_Info)
    {
        m_Info = p_Info;
        SetUiData();
    }

	protected override void SetUiData()     
	{
        m_Item_LightSprite.spriteName = m_Info.CardTopImage;
        m_Item_CardBGSprite.spriteName = m_Info.CardBottomImage;
        m_Item_MainSprite.spriteName = m_Info.IconImage;
        m_Item_MoneySprite.spriteName = GallgUtility.GetUIPriceTypeStr(m_Info.BuyType);
        m_Item_Name_Label.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_Info.NameTextKey);
        // The table's ExpireTime is formatted into the localized "Booster_Day" text.
        m_Item_DescriptionLabel.text = string.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Booster_Day"), m_Info.ExpireTime);
        m_Item_PriceLabel.text = m_Info.Price.ToString();
    }
    public override void OnBuyButtonClick()
    {
        //이미 구매한 상태
        for(int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBoosterList.Count; ++i)
        {
            // A booster whose Index is already in the player's list cannot be bought again. The
            // return skips the price check altogether.
            if(m_Info.Index == DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBoosterList[i].Index)
            {
                NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(
                    UIPopupInfo.PopupInfoType.Button1,
                    DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice),
                    DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Shop_UnableBuy")
                    );

                return;
            }
        }

        // The price check is given a callback that closes the planet shop popup.
        int _Check = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_Info.BuyType, m_Info.Price, ()=>{NormalSingleton<UIPopupPlanetShop>.instance.OnExitButtonClick();});

        if (_Check <= 0)
        {
            NormalSingleton<UIPopupBuyInfo>.instance.SetPopupBuyInfo(m_Info.IconImage, m_Info.NameTextKey,
                "Contents_Shop_BuyQuestion", "", 0, GallgUtility.GetUIPriceTypeStr(m_Info.BuyType), m_Info.Price,
                () =>
                {                   
                    // A booster-specific message is used here, not the general shop buy message.
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_booster_item_buy, new mm_axf_ShopBuyItem(m_Info.Index, m_BuyButton.transform.position));
                }
                );
        }
    }
}

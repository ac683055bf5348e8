/*
 * Shop card for in-app purchases, built on Money_Item. SetCashItem stores the table row and fills
 * the card, with the ruby amount as the description and the store's localized price. The buy click
 * records the selected item on IAPManager and sends a payment request message with the item index
 * and the button position.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Cash_Item : Money_Item
{
    public table_InappItem_Info m_InAppItemInfo;

    protected override void _Awake()
    {
    }

	//Init
    public void SetCashItem(table_InappItem_Info p_Data)
    {
        m_InAppItemInfo = p_Data;
        SetUiData();
    }

    protected override void SetUiData()
    {
        m_Item_LightSprite.spriteName = m_InAppItemInfo.CardTopImage;
        m_Item_CardBGSprite.spriteName = m_InAppItemInfo.CardBottomImage;
        m_Item_MainSprite.spriteName = m_InAppItemInfo.IconImage;
        m_Item_Name_Label.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_InAppItemInfo.NameTextKey);
        // The description shows the ruby amount this item grants.
        m_Item_DescriptionLabel.text = m_InAppItemInfo.GetRuby.ToString();
        // The Google product ID is used on the Google store type, and the Apple ID otherwise.
        m_Item_PriceLabel.text = DontDestroySingleton<IAPManager>.instance.GetPriceLocalStr(GallgUtility.GetDeviceInappType() == InappStoreType.google ? m_InAppItemInfo.GoogleID : m_InAppItemInfo.AppleID);

    }
    public override void OnBuyButtonClick()
    {
        // The selected item is recorded before the payment message goes out.
        DontDestroySingleton<IAPManager>.instance.setSelectInappItemInfo(m_InAppItemInfo);

        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_inapp_payment_server, new InappPaymentServerRequestData(m_InAppItemInfo.Index, m_BuyButton.transform.position));

    }

}

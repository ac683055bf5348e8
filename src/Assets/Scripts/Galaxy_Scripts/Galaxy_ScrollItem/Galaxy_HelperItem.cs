/*
 * Shop scroll card for helpers. SetHelperItem stores the shop entry and calls SetUiData, which
 * fills the card and shows a retention marker when the player already owns the helper. The buy
 * click runs the price check and then a confirmation popup, and the buy message is sent only from
 * that popup's callback. The info click opens the helper info popup with the owned data, or a
 * zeroed placeholder when the helper is not owned.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Linq;

public class Galaxy_HelperItem : Galaxy_Item
{
    public GameObject m_RetentionObject;

    private ShopHelperData m_HelperData;
    private User_HelperData m_HelperDeckData;
    private DeckHelperData m_DeckHelperData;

    protected override void _Awake()
    {
        m_TabType = ShopTabType.Helper;
    }

    public void SetHelperItem(ShopHelperData p_Data)
    {
        m_HelperData = p_Data;
        SetUiData();
    }

    protected override void SetUiData()
    {
        TextLocalizeManager _TextLocalizeManager = DontDestroySingleton<TextLocalizeManager>.instance;

        m_ItemSpriteTop.spriteName = m_HelperData.m_Data.CardTopImage;
        m_ItemSpriteBottom.spriteName = m_HelperData.m_Data.CardBottomImage;
        m_ItemSpriteMain.spriteName = m_HelperData.m_Data.IconImage;
        m_ItemSpriteMoney.spriteName = GallgUtility.GetUIPriceTypeStr(m_HelperData.m_Data.BuyType);
        // The localized text is trimmed, not the key.
        m_NameLabel.text = _TextLocalizeManager.GetLocalizeText(m_HelperData.m_Info.NameTextKey).Trim();
        m_ClassLabel.text = _TextLocalizeManager.GetLocalizeText(m_HelperData.m_Info.ClassTextKey).Trim();
        m_TypeLabel.text = _TextLocalizeManager.GetLocalizeText(m_HelperData.m_Info.TypeTextKey).Trim();

        m_PriceLabel.text = m_HelperData.m_Data.Price.ToString();

        // Null when the player does not own this helper. The result is kept for OnInfoButtonClick.
        m_HelperDeckData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList
                                    .SingleOrDefault(x => x.Index == m_HelperData.m_Data.ItemIndex);

        SetRetentionActive(m_HelperDeckData != null);
    }

    private void SetRetentionActive(bool p_Active)
    {
        m_RetentionObject.SetActive(p_Active);
    }

    public override void OnBuyButtonClick()
    {
        // Only a result of zero or below leads to the confirmation popup.
        int _Check = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_HelperData.m_Data.BuyType, m_HelperData.m_Data.Price);

        if (_Check <= 0)
        {
            // The buy message goes out only when the confirm callback runs, using the shop entry
            // Index and the button position.
            NormalSingleton<UIPopupBuyInfo>.instance.SetPopupBuyInfo(m_HelperData.m_Data.IconImage, m_HelperData.m_Info.NameTextKey,
                "Contents_Shop_BuyQuestion", "", 0, m_ItemSpriteMoney.spriteName, m_HelperData.m_Data.Price,
                () =>
                {
                    DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_buyitem, new mm_axf_ShopBuyItem(m_HelperData.m_Data.Index, m_ItemBuyButton.transform.position));
                    return;
                }
                );
        }
    }

    public override void OnInfoButtonClick()
    {
        if (m_HelperDeckData != null)
        {
            m_DeckHelperData.m_Data = m_HelperDeckData;
        }
        else
        {
            // A placeholder with zero and empty values, so the popup always gets data even when
            // the helper is not owned.
            m_DeckHelperData.m_Data = new User_HelperData(0, 0, 0, string.Empty, 0);
        }
        m_DeckHelperData.m_Info = m_HelperData.m_Info;

        NormalSingleton<UIPopupHelperInfo>.instance.SetHelperInfo(m_DeckHelperData);
    }
}

/*
 * Shop scroll card for bomb, shield and nitro consumables. SetETCItem stores the shop entry and
 * calls SetUiData, which fills the sprites, localized labels and price. It then looks up how many
 * of the item the player owns and the table maximum, and uses them to drive the gauge and the full
 * marker. The buy click runs the price check and, for nitro, also requires the player's stage to
 * reach the nitro distance before it sends the buy message. The info click copies the entry's text
 * keys into deck data and opens the info popup.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Linq;

public class Galaxy_ETCItem : Galaxy_Item
{
    public UISprite m_ItemGaugeSprite;
    public UILabel m_GaugeItemCountLabel;
    public UILabel m_GaugeItemMaxLabel;
    public GameObject m_FullObject;

    /// <summary>
    /// Set by SetETCItem and read by every other method, so SetETCItem must run before either
    /// button handler is used.
    /// </summary>
    private ShopETCData m_ShopETCData;

    private int m_CurrentCount;
    private int m_MaxCount;
    private User_BombData m_BombData;
    private User_NitroData m_NitroData;
    private User_SheildData m_SheildData;
    /// <summary>
    /// Assigned only in the Nitro case of SetETCItemCount and read only for nitro purchases in
    /// OnBuyButtonClick.
    /// </summary>
    private int m_NitroDistance;

    private DeckETCData m_DeckETCData;

    protected override void _Awake()
    {
    }

    public void SetETCItem(ShopETCData p_Data)
    {
        m_ShopETCData = p_Data;
        SetUiData();
    }

    protected override void SetUiData()
    {
        TextLocalizeManager _TextLocalizeManager = DontDestroySingleton<TextLocalizeManager>.instance;

        m_ItemSpriteTop.spriteName = m_ShopETCData.m_Data.CardTopImage;
        m_ItemSpriteBottom.spriteName = m_ShopETCData.m_Data.CardBottomImage;
        m_ItemSpriteMain.spriteName = m_ShopETCData.m_Data.IconImage;
        m_ItemSpriteMoney.spriteName = GallgUtility.GetUIPriceTypeStr(m_ShopETCData.m_Data.BuyType);
        // Here the keys are trimmed before the lookup, while the helper, ship and wing cards trim
        // the localized result instead.
        m_NameLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopETCData.m_NameTextKey.Trim());
        m_ClassLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopETCData.m_ClassTextKey.Trim());
        m_TypeLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopETCData.m_TypeTextKey.Trim());

        m_PriceLabel.text = m_ShopETCData.m_Data.Price.ToString();

        SetETCItemCount(m_ShopETCData.m_Type);
    }

    private void SetETCItemCount(ShopETCType p_Type)
    {
        // Reset so that an item the player does not own shows 0. m_MaxCount is not reset, so a
        // type outside the three cases keeps its earlier maximum.
        m_CurrentCount = 0;

        switch (p_Type)
        {
            case ShopETCType.Bomb:
                // SingleOrDefault gives null when the player owns none of this item, and it throws
                // if two entries share the index.
                m_BombData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList.SingleOrDefault(x => x.Index == m_ShopETCData.m_Data.ItemIndex);
                // The maximum is the table row's TotalNum for the same ItemIndex that was used in
                // the ownership lookup.
                m_MaxCount = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>()
                                    .get_object<table_Bomb_Info>(m_ShopETCData.m_Data.ItemIndex).TotalNum;

                if (m_BombData != null)
                {
                    m_CurrentCount = m_BombData.Count;
                }
                break;
            case ShopETCType.Shield:
                m_SheildData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList.SingleOrDefault(x => x.Index == m_ShopETCData.m_Data.ItemIndex);
                m_MaxCount = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>()
                                    .get_object<table_Shield_Info>(m_ShopETCData.m_Data.ItemIndex).TotalNum;

                if (m_SheildData != null)
                {
                    m_CurrentCount = m_SheildData.Count;
                }
                break;
            case ShopETCType.Nitro:
                m_NitroData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList.SingleOrDefault(x => x.Index == m_ShopETCData.m_Data.ItemIndex);
                table_Nitro_Info _NitroInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>()
                                    .get_object<table_Nitro_Info>(m_ShopETCData.m_Data.ItemIndex);
                m_MaxCount = _NitroInfo.TotalNum;
                m_NitroDistance = _NitroInfo.Distance;

                if (m_NitroData != null)
                {
                    m_CurrentCount = m_NitroData.Count;
                }
                break;
        }

        m_GaugeItemCountLabel.text = m_CurrentCount.ToString();
        m_GaugeItemMaxLabel.text = m_MaxCount.ToString();
        
        // The float casts avoid integer division. For example, 3 owned with a maximum of 5 gives a
        // fill of 0.6, where integer division would give 0.
        m_ItemGaugeSprite.fillAmount = (float)m_CurrentCount / (float)m_MaxCount;

        // The full marker shows whenever the owned count has reached or passed the maximum.
        if (m_CurrentCount >= m_MaxCount)
        {
            m_FullObject.SetActive(true);
        }
        else
        {
            m_FullObject.SetActive(false);
        }
    }

    public override void OnBuyButtonClick()
    {
        // A positive result stops the purchase. Only zero or below continues.
        int _Check = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_ShopETCData.m_Data.BuyType, m_ShopETCData.m_Data.Price);

        if (_Check <= 0)
        {
            // Nitro needs stage progress. For example, with a distance of 10 and a stage of 7, the
            // notice is shown with 10 formatted into the message and nothing is bought.
            if (m_ShopETCData.m_Type == ShopETCType.Nitro
                && DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Stage < m_NitroDistance)
            {
                NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Title_Notice"), string.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Shop_NitroMessage"), m_NitroDistance));
            }
            else
            {
                // The message carries the shop entry's own Index, not ItemIndex, and the buy
                // button's world position.
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_buyitem, new mm_axf_ShopBuyItem(m_ShopETCData.m_Data.Index, m_ItemBuyButton.transform.position));
            }
        }
    }

    public override void OnInfoButtonClick()
    {
        m_DeckETCData.m_Index = m_ShopETCData.m_Data.ItemIndex;
        // This cast depends on ShopETCType and DeckETCType sharing numeric values.
        m_DeckETCData.m_Type = (DeckETCType)m_ShopETCData.m_Type;
        m_DeckETCData.m_ClassTextKey = m_ShopETCData.m_ClassTextKey;
        m_DeckETCData.m_NameTextKey = m_ShopETCData.m_NameTextKey;
        m_DeckETCData.m_TypeTextKey = m_ShopETCData.m_TypeTextKey;
        m_DeckETCData.m_ContentsTextKey = m_ShopETCData.m_ContentTextKey;

        NormalSingleton<UIPopupHelperInfo>.instance.SetETCInfo(m_DeckETCData, m_ShopETCData.m_Data.IconImage);
    }
}

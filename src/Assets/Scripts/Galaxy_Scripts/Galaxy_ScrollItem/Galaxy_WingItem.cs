/*
 * Shop scroll card for wings, working the same way as the ship card but on card type 102 upgrade
 * rows and the wing info popup. SetUiData combines the shop entry with the player's owned wing to
 * get the level, card count and rising price. It then fills the upgrade gauge and the full and
 * arrow markers. The buy click checks the price and the class stage distance before sending the
 * buy message.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Linq;
using System.Collections.Generic;

public class Galaxy_WingItem : Galaxy_Item
{
    public GameObject m_CardBackObject;
    public GameObject m_CardFullObject;
    public GameObject m_CardUpgradeArrowObject;
    public UISprite m_ItemGaugeSprite;
    public UILabel m_GaugeItemCountLabel;
    public UILabel m_GaugeItemMaxLabel;

    /// <summary>
    /// Taken from this GameObject in _Awake.
    /// </summary>
    private Animation m_Animator;
    private table_Card_Upgrade_Info m_CardUpgradeInfo;
    private ShopWingData m_ShopWingData;

    private int m_Level;
    private int m_CardCount;
    private int m_CardMaxCount;
    private int m_Price;

    private User_WingData m_WingData;
    private DeckWingData m_DeckWingData;
    private List<table_Card_Upgrade_Info> m_PreCardUpgradeInfoList = new List<table_Card_Upgrade_Info>();

    protected override void _Awake()
    {
        m_Animator = this.GetComponent<Animation>();
        m_TabType = ShopTabType.Wing;
    }

    public void SetWingItem(ShopWingData p_Data, bool p_AniPlay = false)
    {
        // Unlike the ship card, the animation starts before the data is filled in.
        if (p_AniPlay)
        {
            m_Animator.Play();
        }

        m_ShopWingData = p_Data;
        SetUiData();
        
    }

    protected override void SetUiData()
    {
        TextLocalizeManager _TextLocalizeManager = DontDestroySingleton<TextLocalizeManager>.instance;

        m_ItemSpriteTop.spriteName = m_ShopWingData.m_Data.CardTopImage;
        m_ItemSpriteBottom.spriteName = m_ShopWingData.m_Data.CardBottomImage;
        m_ItemSpriteMain.spriteName = m_ShopWingData.m_Data.IconImage;
        m_ItemSpriteMoney.spriteName = GallgUtility.GetUIPriceTypeStr(m_ShopWingData.m_Data.BuyType);
        m_NameLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopWingData.m_Info.NameTextKey).Trim();
        m_ClassLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopWingData.m_Info.ClassTextKey).Trim();
        m_TypeLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopWingData.m_Info.TypeTextKey).Trim();
        // The gauge colour follows the wing's class.
        m_ItemGaugeSprite.color = GallgUtility.GetClassTypeColor((ClassType)m_ShopWingData.m_Info.Class);

        m_WingData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList
                                    .SingleOrDefault(x => x.Index == m_ShopWingData.m_Data.ItemIndex);

        if(m_WingData != null)
        {
            m_Level = m_WingData.Level;
            m_CardCount = m_WingData.Count;
            // The price rises by PriceIncrease for each past purchase. For example, 50 + 2 * 10 =
            // 70.
            m_Price = m_ShopWingData.m_Data.Price + m_WingData.BuyCount * m_ShopWingData.m_Data.PriceIncrease;
        }
        else
        {
            // A wing that is not owned is treated as level 1 with no cards, at the base price.
            m_Level = 1;
            m_CardCount = 0;
            m_Price = m_ShopWingData.m_Data.Price;
        }

        m_PriceLabel.text = m_Price.ToString();

        // The row for card type 102 at the current level, or null when none exists.
        m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>()
                                .get_object<table_Card_Upgrade_Info>(x => x.CardType == 102 && x.Level == m_Level);

        int _PreCount = 0;
        // The list is replaced by a new one on each call. Rows below the current level give the
        // cards already spent on upgrades.
        m_PreCardUpgradeInfoList = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>()
                                    .get_objects(x => x.CardType == 102 && x.Level < m_Level).ToList();
        for (int i = 0; i < m_PreCardUpgradeInfoList.Count; i++)
        {
            _PreCount += m_PreCardUpgradeInfoList[i].CardNum;
        }

        // Full when the wing is at MaxLevel, or when held cards plus spent cards reach TotalNum.
        if (m_Level >= m_ShopWingData.m_Info.MaxLevel || m_CardCount + _PreCount >= m_ShopWingData.m_Info.TotalNum)
        {
            m_CardFullObject.SetActive(true);
        }
        else
        {
            m_CardFullObject.SetActive(false);
        }

        if (m_CardUpgradeInfo != null)
        {
            m_CardMaxCount = m_CardUpgradeInfo.CardNum;
        }
        else
        {
            // A fallback of 1 that keeps the gauge division away from zero when there is no
            // upgrade row.
            m_CardMaxCount = 1;
        }

        SetItemGaugeFill(m_CardCount, m_CardMaxCount);

        m_GaugeItemCountLabel.text = m_CardCount.ToString();
        m_GaugeItemMaxLabel.text = m_CardMaxCount.ToString();

        // The upgrade arrow shows once held cards reach the current level's requirement.
        m_CardUpgradeArrowObject.SetActive(m_CardCount >= m_CardMaxCount);
    }

    private void SetItemGaugeFill(int p_Count, int p_Max)
    {
        m_ItemGaugeSprite.fillAmount = (float)p_Count / (float)p_Max;
    }

    public override void OnBuyButtonClick()
    {
        // The price check uses the increased m_Price.
        int _Check = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_ShopWingData.m_Data.BuyType, m_Price);

        if (_Check <= 0)
        {
            // The stage distance check for the wing's class runs only after the price check
            // passes.
            _Check = DontDestroySingleton<data_manager>.instance.BuyStageDistanceCheck((ClassType)m_ShopWingData.m_Info.Class);

            if (_Check <= 0)
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_buyitem, new mm_axf_ShopBuyItem(m_ShopWingData.m_Data.Index, m_ItemBuyButton.transform.position));
            }
        }
    }

    public override void OnInfoButtonClick()
    {
        if (m_WingData != null)
        {
            m_DeckWingData.m_Data = m_WingData;
        }
        else
        {
            // A placeholder wing for the popup when the player does not own this one.
            m_DeckWingData.m_Data = new User_WingData(0, 0, 1, 0, 0, 0, 0, string.Empty, 0, 0);
        }

        m_DeckWingData.m_Info = m_ShopWingData.m_Info;

        NormalSingleton<UIPopupWingInfo>.instance.SetWingDataInfo(m_DeckWingData, m_CardUpgradeInfo);
    }
}

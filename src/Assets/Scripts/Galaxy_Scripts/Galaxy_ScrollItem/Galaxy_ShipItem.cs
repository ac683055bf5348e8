/*
 * Shop scroll card for ships. SetUiData combines the shop entry with the player's owned ship to
 * get the level, card count and a price that rises with each purchase. It then reads upgrade table
 * rows of card type 101 to size the upgrade gauge and to decide the full and upgrade-arrow
 * markers. The buy click checks the price and the stage distance for the ship's class before
 * sending the buy message. The info click opens the machine info popup with the owned or
 * placeholder data and the current level's upgrade row.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Linq;
using System.Collections.Generic;

public class Galaxy_ShipItem : Galaxy_Item
{
    public GameObject m_CardBackObject;
    public GameObject m_CardFullObject;
    public GameObject m_CardUpgradeArrowObject;
    public UISprite m_ItemGaugeSprite;
    public UILabel m_GaugeItemCountLabel;
    public UILabel m_GaugeItemMaxLabel;

    /// <summary>
    /// Taken from this GameObject in _Awake and played by SetShipItem when it is asked to animate.
    /// </summary>
    private Animation m_Animator;
    private table_Card_Upgrade_Info m_CardUpgradeInfo;
    private ShopShipData m_ShopShipData;

    private int m_Level;
    private int m_CardCount;
    private int m_CardMaxCount;
    private int m_Price;

    private User_ShipData m_ShipData;
    private DeckShipData m_DeckShipData;
    /// <summary>
    /// Upgrade rows below the current level, refilled on every SetUiData.
    /// </summary>
    private List<table_Card_Upgrade_Info> m_PreCardUpgradeInfoList = new List<table_Card_Upgrade_Info>();

    protected override void _Awake()
    {
        m_Animator = this.GetComponent<Animation>();
        m_TabType = ShopTabType.Ship;
    }

    public void SetShipItem(ShopShipData p_Data, bool p_AniPlay = false)
    {
        m_ShopShipData = p_Data;
        SetUiData();

        // The animation starts only after the card's data has been filled in.
        if(p_AniPlay)
        {
            m_Animator.Play();
        }
    }

    protected override void SetUiData()
    {
        TextLocalizeManager _TextLocalizeManager = DontDestroySingleton<TextLocalizeManager>.instance;

        m_ItemSpriteTop.spriteName = m_ShopShipData.m_Data.CardTopImage;
        m_ItemSpriteBottom.spriteName = m_ShopShipData.m_Data.CardBottomImage;
        m_ItemSpriteMain.spriteName = m_ShopShipData.m_Data.IconImage;
        m_ItemSpriteMoney.spriteName = GallgUtility.GetUIPriceTypeStr(m_ShopShipData.m_Data.BuyType);
        m_NameLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopShipData.m_Info.NameTextKey).Trim();
        m_ClassLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopShipData.m_Info.ClassTextKey).Trim();
        m_TypeLabel.text = _TextLocalizeManager.GetLocalizeText(m_ShopShipData.m_Info.TypeTextKey).Trim();
        // The gauge colour follows the ship's class.
        m_ItemGaugeSprite.color = GallgUtility.GetClassTypeColor((ClassType)m_ShopShipData.m_Info.Class);

        m_ShipData = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList
                                    .SingleOrDefault(x => x.Index == m_ShopShipData.m_Data.ItemIndex);

        if(m_ShipData != null)
        {
            m_Level = m_ShipData.Level;
            m_CardCount = m_ShipData.Count;
            // The price grows linearly with past purchases. For example, a price of 100, an
            // increase of 20 and 3 purchases give 100 + 3 * 20 = 160.
            m_Price = m_ShopShipData.m_Data.Price + m_ShipData.BuyCount * m_ShopShipData.m_Data.PriceIncrease;
        }
        else
        {
            // A ship that is not owned is treated as level 1 with no cards, at the base price.
            m_Level = 1;
            m_CardCount = 0;
            m_Price = m_ShopShipData.m_Data.Price;
        }

        m_PriceLabel.text = m_Price.ToString();

        // The row for card type 101 at the current level. Null means no row, which leads to the
        // fallback below.
        m_CardUpgradeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>()
                                .get_object<table_Card_Upgrade_Info>(x => x.CardType == 101 && x.Level == m_Level);

        // _PreCount adds up the cards that lower levels need. For example, at level 3 with rows
        // needing 2 and 4 cards, _PreCount is 6.
        int _PreCount = 0;
        m_PreCardUpgradeInfoList.Clear();
        m_PreCardUpgradeInfoList = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Card_Upgrade>()
                                    .get_objects(x => x.CardType == 101 && x.Level < m_Level).ToList();
        for (int i = 0; i < m_PreCardUpgradeInfoList.Count; i++)
        {
            _PreCount += m_PreCardUpgradeInfoList[i].CardNum;
        }

        // Full when the ship is at MaxLevel, or when held cards plus cards already spent reach
        // TotalNum. For example, 5 + 6 = 11 cards against a TotalNum of 10 gives full.
        if (m_Level >= m_ShopShipData.m_Info.MaxLevel || m_CardCount + _PreCount >= m_ShopShipData.m_Info.TotalNum)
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
            // A maximum of 1 when no row exists, which keeps the gauge division away from zero.
            m_CardMaxCount = 1;
        }

        SetItemGaugeFill(m_CardCount, m_CardMaxCount);

        m_GaugeItemCountLabel.text = m_CardCount.ToString();
        m_GaugeItemMaxLabel.text = m_CardMaxCount.ToString();

        // The arrow shows once there are enough cards for the next upgrade.
        m_CardUpgradeArrowObject.SetActive(m_CardCount >= m_CardMaxCount);
    }

    private void SetItemGaugeFill(int p_Count, int p_Max)
    {
        m_ItemGaugeSprite.fillAmount = (float)p_Count / (float)p_Max;
    }

    public override void OnBuyButtonClick()
    {
        // The check uses the increased m_Price, not the base table price.
        int _Check = DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup(m_ShopShipData.m_Data.BuyType, m_Price);

        if(_Check <= 0)
        {
            // A second gate by class. Only when both checks give zero or below is the buy message
            // sent.
            _Check = DontDestroySingleton<data_manager>.instance.BuyStageDistanceCheck((ClassType)m_ShopShipData.m_Info.Class);

            if(_Check <= 0)
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_shop_buyitem, new mm_axf_ShopBuyItem(m_ShopShipData.m_Data.Index, m_ItemBuyButton.transform.position));
            }
        }
    }

    public override void OnInfoButtonClick()
    {
        if (m_ShipData != null)
        {
            m_DeckShipData.m_Data = m_ShipData;
        }
        else
        {
            // A placeholder ship for the popup when the player does not own this one.
            m_DeckShipData.m_Data = new User_ShipData(0, 0, 1, 0, 0, 0, 0, string.Empty, 0, 0);
        }

        m_DeckShipData.m_Info = m_ShopShipData.m_Info;

        // m_CardUpgradeInfo may be null here when the level has no upgrade row.
        NormalSingleton<UIPopupMachineInfo>.instance.SetShipDataInfo(m_DeckShipData, m_CardUpgradeInfo);
    }
}

/*
 * Builds the galaxy lounge ETC tab for one item kind, chosen by m_ShopETCType. SetDataList walks
 * the player's Tab04 shop entries and keeps only those whose ItemIndex falls in that kind's range.
 * It joins each kept entry with its shield, bomb or nitro table row and localized content text.
 * SetScrollList then sizes the view to the kept entries, and Delegate_List hands each one to a
 * Galaxy_ETCItem. m_TableLoadManager is cached in _Awake, so _Awake must have run before
 * SetShopScroll.
 */
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;
using System.Collections.Generic;

public class UIShopETCScroll : UIShopGalaxyScroll //은하라운지 기타(방어막, 폭탄, 니트로)
{
    /// <summary>
    /// Public so it can be set per instance, and it chooses which ItemIndex range is kept.
    /// </summary>
    public ShopETCType m_ShopETCType;
    private ShopETCData m_ShopETCData;
    private List<ShopETCData> m_ShopETCList = new List<ShopETCData>();

    private TableLoadManager m_TableLoadManager;
    private List<ShopTabData> m_ShopETCDataList;

    private table_Shield_Info m_ShieldInfo;
    private table_Bomb_Info m_BombInfo;
    private table_Nitro_Info m_NitroInfo;

    protected override void _Awake()
    {
        m_TableLoadManager = DontDestroySingleton<TableLoadManager>.instance;
    }

    public override void SetShopScroll()
    {
        SetDataList();
        SetScrollList();
    }

    private void SetDataList()
    {
        // Cleared first so that repeated calls do not add to an old list.
        m_ShopETCList.Clear();
        m_ShopETCDataList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04;

        for (int i = 0; i < m_ShopETCDataList.Count; ++i)
        {
            // Each entry starts from default so that no field carries over from the previous
            // entry.
            m_ShopETCData = default(ShopETCData);
            m_ShopETCData.m_Data = m_ShopETCDataList[i];

            if (m_ShopETCType == ShopETCType.Shield)
            {
                // The bounds are exclusive, so 60001 to 60999 count as shields, and 60000 and
                // 61000 match no kind.
                if (m_ShopETCDataList[i].ItemIndex > 60000 && m_ShopETCDataList[i].ItemIndex < 61000)
                {
                    m_ShieldInfo = m_TableLoadManager.get_table<table_Shield>().get_object<table_Shield_Info>(m_ShopETCDataList[i].ItemIndex);
                    m_ShopETCData.m_NameTextKey = m_ShieldInfo.NameTextKey;
                    m_ShopETCData.m_ClassTextKey = m_ShieldInfo.ClassTextKey;
                    m_ShopETCData.m_TypeTextKey = m_ShieldInfo.TypeTextKey;
                    m_ShopETCData.m_ContentTextKey = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_ShieldInfo.ContentsTextKey);
                    m_ShopETCData.m_Type = ShopETCType.Shield;
                    m_ShopETCList.Add(m_ShopETCData);
                }
            }
            else if (m_ShopETCType == ShopETCType.Bomb)
            {
                // Only 61001 to 61999 count here, with 61000 itself excluded.
                if (m_ShopETCDataList[i].ItemIndex > 61000 && m_ShopETCDataList[i].ItemIndex < 62000)
                {
                    m_BombInfo = m_TableLoadManager.get_table<table_Bomb>().get_object<table_Bomb_Info>(m_ShopETCDataList[i].ItemIndex);
                    m_ShopETCData.m_NameTextKey = m_BombInfo.NameTextKey;
                    m_ShopETCData.m_ClassTextKey = m_BombInfo.ClassTextKey;
                    m_ShopETCData.m_TypeTextKey = m_BombInfo.TypeTextKey;
                    m_ShopETCData.m_ContentTextKey = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_BombInfo.ContentsTextKey);
                    m_ShopETCData.m_Type = ShopETCType.Bomb;
                    m_ShopETCList.Add(m_ShopETCData);
                }
            }
            else if (m_ShopETCType == ShopETCType.Nitro)
            {
                // Every index from 62000 up counts as nitro.
                if (m_ShopETCDataList[i].ItemIndex >= 62000)
                {                    
                    m_NitroInfo = m_TableLoadManager.get_table<table_Nitro>().get_object<table_Nitro_Info>(m_ShopETCDataList[i].ItemIndex);
                    m_ShopETCData.m_NameTextKey = m_NitroInfo.NameTextKey;
                    m_ShopETCData.m_ClassTextKey = m_NitroInfo.ClassTextKey;
                    m_ShopETCData.m_TypeTextKey = m_NitroInfo.TypeTextKey;
                    // The nitro content text is a format string filled in with the row's Distance.
                    m_ShopETCData.m_ContentTextKey = String.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_NitroInfo.ContentsTextKey), m_NitroInfo.Distance);
                    m_ShopETCData.m_Type = ShopETCType.Nitro;
                    m_ShopETCList.Add(m_ShopETCData);
                }
            }
        }
    }

    void SetScrollList()
    {
        // Uses the filtered count, which can be smaller than the Tab04 count, and Delegate_List
        // indexes the same filtered list.
        m_ScrollView.Init(m_ShopETCList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        // Resets the view directly, without calling base.Reflash.
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Galaxy_ETCItem>().SetETCItem(m_ShopETCList[i]);
    }
}

/*
 * Builds the galaxy lounge helper tab from the player's Tab03 shop entries. It pairs each entry
 * with its table_Helper row by ItemIndex, with no filtering, and shows one Galaxy_HelperItem per
 * entry.
 */
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;
using System.Collections.Generic;

public class UIShopHelperScroll : UIShopGalaxyScroll //은하라운지 헬퍼
{
    private ShopHelperData m_ShopHelperData;
    private List<ShopHelperData> m_ShopHelperList = new List<ShopHelperData>();

    private List<ShopTabData> m_ShopHelperDataList;

    protected override void _Awake()
    {

    }

    public override void SetShopScroll()
    {
        SetDataList();
        SetScrollList();
    }

    private void SetDataList()
    {
        // Cleared first so that a second SetShopScroll rebuilds the list rather than adding to it.
        m_ShopHelperList.Clear();
        m_ShopHelperDataList = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab03;

        for (int i = 0; i < m_ShopHelperDataList.Count; ++i)
        {
            m_ShopHelperData = default(ShopHelperData);
            m_ShopHelperData.m_Data = m_ShopHelperDataList[i];
            m_ShopHelperData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(m_ShopHelperDataList[i].ItemIndex);
            m_ShopHelperList.Add(m_ShopHelperData);
        }
    }

    void SetScrollList()
    {
        m_ScrollView.Init(m_ShopHelperList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        // Resets the view directly, without calling base.Reflash.
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Galaxy_HelperItem>().SetHelperItem(m_ShopHelperList[i]);
    }
}

/*
 * Fills the wing tab of the galaxy shop from server tab data. Each entry is paired with its wing
 * table row by ItemIndex and kept in server order, without sorting. Delegate_List passes each
 * Galaxy_WingItem a refresh flag that is true only while m_ShopRefresh is set and the row's
 * component is active and enabled. Reflash resets the scroll view's values rather than rebuilding
 * the data.
 */
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using UnityEngine;

public class UIShopWingScroll : UIShopGalaxyScroll
{
    private List<ShopWingData> m_ShopWingList = new List<ShopWingData>(); //화면에 출력할 리스트

    private ShopWingData m_ShopWingData;
    private List<ShopTabData> m_ShopWingDataList; //갤럭시샵 데이터리스트(서버)

    [HideInInspector]
    public bool m_ShopRefresh; //강제 리플레쉬 플레그

    private bool m_Refresh;

    protected override void _Awake()
    {
    }
    public override void SetShopScroll()
    {
        SetDataList();
        SetScrollList();
    }

    public void SetDataList()
    {
        m_ShopWingList.Clear();

        m_ShopWingDataList = data_manager.instance.user_info.m_UserData.data.UserShopData.Tab02;

        // With no entries the scroll view is emptied here, because the loop below adds nothing and
        // SetScrollList would only be given a count of zero.
        if (m_ShopWingDataList.Count == 0)
        {
            m_ScrollView.RemoveAll();
        }

        for (int i = 0; i < m_ShopWingDataList.Count; i++)
        {
            m_ShopWingData = new ShopWingData();
            m_ShopWingData.m_Data = m_ShopWingDataList[i];
            m_ShopWingData.m_Info = TableLoadManager.instance.get_table<table_Wing>().get_object<table_Wing_Info>(m_ShopWingDataList[i].ItemIndex);
            m_ShopWingList.Add(m_ShopWingData);
        }
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_ShopWingList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        Galaxy_WingItem zType = item.Target.GetComponent<Galaxy_WingItem>();

        if (m_ShopRefresh && zType.isActiveAndEnabled)
        {
            m_Refresh = true;
        }
        else
        {
            m_Refresh = false;
        }

        // The flag is read before it is cleared. With m_ShopRefresh set, rows 0, 1, 2 and 3 all
        // get a refresh if active. Binding row 3 then clears the flag, so later rows get false
        // until someone sets it again.
        if (i >= 3)
        {
            m_ShopRefresh = false;
        }

        zType.SetWingItem(m_ShopWingList[i], m_Refresh);
    }
}

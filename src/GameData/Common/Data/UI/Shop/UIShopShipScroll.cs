/*
 * Fills the fighter tab of the galaxy shop from server tab data. Each entry is paired with its
 * ship table row by ItemIndex and kept in server order, without sorting. Delegate_List passes each
 * Galaxy_ShipItem a refresh flag that is true only while m_ShopRefresh is set and the row's
 * component is active and enabled. Reflash resets the scroll view's values rather than rebuilding
 * the data.
 */
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using UnityEngine;

public class UIShopShipScroll : UIShopGalaxyScroll
{
    private List<ShopShipData> m_ShopShipList = new List<ShopShipData>(); //화면에 출력할 리스트

    private ShopShipData m_ShopShipData;
    private List<ShopTabData> m_ShopShipDataList; //갤럭시샵 데이터리스트(서버)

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
        m_ShopShipList.Clear();

        m_ShopShipDataList = data_manager.instance.user_info.m_UserData.data.UserShopData.Tab01;

        // With no entries the scroll view is emptied here, because the loop below adds nothing and
        // SetScrollList would only be given a count of zero.
        if (m_ShopShipDataList.Count == 0)
        {
            m_ScrollView.RemoveAll();
        }

        for (int i = 0; i < m_ShopShipDataList.Count; i++)
        {
            m_ShopShipData = new ShopShipData();
            m_ShopShipData.m_Data = m_ShopShipDataList[i];
            m_ShopShipData.m_Info = TableLoadManager.instance.get_table<table_Ship>().get_object<table_Ship_Info>(m_ShopShipDataList[i].ItemIndex);

            m_ShopShipList.Add(m_ShopShipData);
        }
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_ShopShipList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        Galaxy_ShipItem zType = item.Target.GetComponent<Galaxy_ShipItem>();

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

        zType.SetShipItem(m_ShopShipList[i], m_Refresh);
    }
}

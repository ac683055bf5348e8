/*
 * Builds the gold shop tab from server tab data. Each server entry is paired with its gold table
 * row, looked up by ItemIndex, and the pairs are sorted by the table row's Index. The scroll view
 * then shows one Gold_Item per pair in that order. SetDataList must run before SetScrollList,
 * because the scroll count comes from the rebuilt list.
 */
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using System.Linq;

public class UIShopGoldScroll : UIShopGalaxyScroll
{
    private List<ShopGoldData> m_ShopGoldList = new List<ShopGoldData>(); //화면에 출력할 리스트

    private ShopGoldData m_ShopGoldData;
    private List<ShopTabData> m_ShopGoldDataList; //갤럭시샵 데이터리스트(서버)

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
        m_ShopGoldList.Clear();

        m_ShopGoldDataList = data_manager.instance.user_info.m_UserData.data.UserShopData.Tab05;

        for (int i = 0; i < m_ShopGoldDataList.Count; i++)
        {
            m_ShopGoldData = new ShopGoldData();
            m_ShopGoldData.m_Data = m_ShopGoldDataList[i];
            m_ShopGoldData.m_Info = TableLoadManager.instance.get_table<table_Gold>().get_object<table_Gold_Info>(m_ShopGoldDataList[i].ItemIndex);

            m_ShopGoldList.Add(m_ShopGoldData);
        }

        // Display order follows the gold table's Index, not the order in which the server sent the
        // entries.
        m_ShopGoldList.Sort((x1, x2) => x1.m_Info.Index.CompareTo(x2.m_Info.Index));
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_ShopGoldList.Count, Delegate_List, true);
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Gold_Item>().SetGoldItem(m_ShopGoldList[i]);
    }
}

/*
 * Builds the chip shop tab from server tab data. Each server entry is paired with its chip table
 * row, looked up by ItemIndex, and the pairs are sorted by the table row's Index. The scroll view
 * then shows one Chip_Item per pair in that order. SetDataList must run before SetScrollList,
 * because the scroll count comes from the rebuilt list.
 */
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using System.Linq;

public class UIShopChipScroll : UIShopGalaxyScroll
{
    private List<ShopChipData> m_ShopChipList = new List<ShopChipData>(); //화면에 출력할 리스트

    private ShopChipData m_ShopChipData;
    private List<ShopTabData> m_ShopChipDataList; //갤럭시샵 데이터리스트(서버)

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
        m_ShopChipList.Clear();

        m_ShopChipDataList = data_manager.instance.user_info.m_UserData.data.UserShopData.Tab07;

        for (int i = 0; i < m_ShopChipDataList.Count; i++)
        {
            m_ShopChipData = new ShopChipData();
            m_ShopChipData.m_Data = m_ShopChipDataList[i];
            m_ShopChipData.m_Info = TableLoadManager.instance.get_table<table_Chip>().get_object<table_Chip_Info>(m_ShopChipDataList[i].ItemIndex);

            m_ShopChipList.Add(m_ShopChipData);
        }

        // Display order follows the chip table's Index, not the order in which the server sent the
        // entries.
        m_ShopChipList.Sort((x1, x2) => x1.m_Info.Index.CompareTo(x2.m_Info.Index));
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_ShopChipList.Count, Delegate_List, true);
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Chip_Item>().SetChipItem(m_ShopChipList[i]);
    }
}

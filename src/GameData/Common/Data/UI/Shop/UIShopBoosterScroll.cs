/*
 * Fills a shop scroll view with booster shop table rows. SetShopScroll first rebuilds the list
 * from game data and sorts it by Index ascending, then initializes the scroll view with that
 * count. Delegate_List then binds row i to a Booster_Item by position, so the two steps must run
 * in that order.
 */
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using System.Linq;

public class UIShopBoosterScroll : UIShopGalaxyScroll
{
    private List<table_BoosterShop_Info> m_ShopBoosterInfoList = new List<table_BoosterShop_Info>(); //화면에 출력할 리스트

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
        m_ShopBoosterInfoList.Clear();

        // ToList makes a new list, so the sort below reorders this copy and leaves the game data
        // array as it is.
        m_ShopBoosterInfoList = data_manager.instance.user_info.m_GameData.data.BoosterShopInfo.ToList();
        m_ShopBoosterInfoList.Sort((x1, x2) => x1.Index.CompareTo(x2.Index));
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_ShopBoosterInfoList.Count, Delegate_List, true);
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Booster_Item>().SetBooster_Item(m_ShopBoosterInfoList[i]);
    }
}

/*
 * Fills a shop scroll view with planet shop table rows. SetShopScroll rebuilds the list from game
 * data, sorts it by Index ascending and then initializes the scroll view with its count.
 * Delegate_List binds row i to an Energy_Item.
 */
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using System.Linq;

public class UIShopEnergyScroll : UIShopGalaxyScroll
{
    private List<table_PlanetShop_Info> m_ShopPlanetInfoList = new List<table_PlanetShop_Info>(); //화면에 출력할 리스트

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
        m_ShopPlanetInfoList.Clear();

        // ToList makes a new list, so the sort below reorders this copy and leaves the game data
        // array as it is.
        m_ShopPlanetInfoList = data_manager.instance.user_info.m_GameData.data.PlanetShopInfo.ToList();
        m_ShopPlanetInfoList.Sort((x1, x2) => x1.Index.CompareTo(x2.Index));
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_ShopPlanetInfoList.Count, Delegate_List, true);
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Energy_Item>().SetEnergy_Item(m_ShopPlanetInfoList[i]);
    }
}

/*
 * Shows in-app purchase items in a shop scroll. The item array is taken once in _Awake, so every
 * later SetShopScroll reuses that reference, and row i is bound to element i of the array without
 * any sorting.
 */
using CYNOVIA.Common.Utils;

public class UIShopCashScroll : UIShopGalaxyScroll
{
    private table_InappItem_Info[] m_InappItemInfoArr; //인앱아이템 데이터 수

    protected override void _Awake()
    {
        m_InappItemInfoArr = data_manager.instance.user_info.m_GameData.data.InAppItemInfo;
    }
    public override void SetShopScroll()
    {
        SetScrollList();
    }

    private void SetScrollList()
    {
        m_ScrollView.Init(m_InappItemInfoArr.Length, Delegate_List, true);
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<Cash_Item>().SetCashItem(m_InappItemInfoArr[i]);
    }
}

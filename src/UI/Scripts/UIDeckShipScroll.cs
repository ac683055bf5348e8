/*
 * Lists the user's ships as DeckShipData entries, sorts them by the option picked in the sort
 * control and binds rows to DeckShipItem. SetDeckInven builds the list, installs a callback that
 * sorts and reinitialises the scroll, calls SetDeckSort(true) and then ManualSort. Level
 * descending is the first or second key in each of the four sort modes. Reflash only resets the
 * scroll view and leaves the list as last sorted.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CYNOVIA.Common.Utils;

public class UIDeckShipScroll : UIDeckInvenScroll
{
    List<DeckShipData> m_ShipDataList = new List<DeckShipData>();
    private DeckShipData m_DeckShipData;
    /// <summary>
    /// Scratch value for the comparers; each path assigns it before it is returned.
    /// </summary>
    private int m_SortValue;

    protected override void _Awake()
    {
        base._Awake();
    }

    public override void Init()
    {

    }

    public override void SetDeckInven()
    {
        base.SetDeckInven();

        SetDataList();

        // Installed before ManualSort is called. Each call sorts m_ShipDataList in place and then
        // rebuilds the scroll from the list's count.
        m_DectSort.m_DeckSortAction = (DeckInvenSortType p_Type) =>
        {
            ShipDeckSort(p_Type);
            SetScrollList();
        };

        // As in the ETC scroll, SetDeckSort(true) runs before ManualSort; the helper and wing
        // scrolls do not call it.
        m_DectSort.SetDeckSort(true);
        m_DectSort.ManualSort();
    }

    void SetDataList()
    {
        m_ShipDataList.Clear();

        // Pairs each user ship with its table_Ship row, looked up by the ship's Index.
        for (int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList.Count; i++)
        {
            m_DeckShipData.m_Data = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList[i];
            m_DeckShipData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_object<table_Ship_Info>(m_DeckShipData.m_Data.Index);
            m_ShipDataList.Add(m_DeckShipData);
        }
    }

    void SetScrollList()
    {
        m_ScrollView.Init(m_ShipDataList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        m_ScrollView.ResetValue();
    }

    /// <summary>
    /// Row i shows entry i of the list as last sorted.
    /// </summary>
    protected override void Delegate_List(UIListItem item, int i)
    {
        item.Target.GetComponent<DeckShipItem>().SetDeckShipItem(m_ShipDataList[i]);
    }

    void ShipDeckSort(DeckInvenSortType p_Type)
    {
        switch (p_Type)
        {
            case DeckInvenSortType.Level:
                // Level descending, then Class descending, then PrefabName ascending: (level 5,
                // class 2), (5, 3), (7, 1) order as (7, 1), (5, 3), (5, 2).
                m_ShipDataList.Sort(delegate(DeckShipData p1, DeckShipData p2)
                {
                    if (p1.m_Data.Level > p2.m_Data.Level)
                    {
                        m_SortValue = -1;
                    }
                    else if (p1.m_Data.Level < p2.m_Data.Level)
                    {
                        m_SortValue = 1;
                    }
                    else
                    {
                        int a = p1.m_Info.Class;
                        int b = p2.m_Info.Class;

                        if (a < b)
                        {
                            m_SortValue = 1;
                        }
                        else if (a > b)
                        {
                            m_SortValue = -1;
                        }
                        else
                        {
                            m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);
                        }
                    }

                    return m_SortValue;
                });

                break;

            case DeckInvenSortType.Name:

                // PrefabName ascending, then Level descending. A pair with equal name and level
                // returns 0, and because List.Sort is not stable, such pairs may swap between
                // sorts.
                m_ShipDataList.Sort(delegate(DeckShipData p1, DeckShipData p2)
                {
                    m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);

                    if (m_SortValue == 0)
                    {
                        if (p1.m_Data.Level > p2.m_Data.Level)
                        {
                            m_SortValue = -1;
                        }
                        else if (p1.m_Data.Level < p2.m_Data.Level)
                        {
                            m_SortValue = 1;
                        }
                        else
                        {
                            m_SortValue = 0;
                        }
                    }
                    return m_SortValue;
                });
                break;

            case DeckInvenSortType.Class:

                // Class descending, then Level descending, then PrefabName.
                m_ShipDataList.Sort(delegate(DeckShipData p1, DeckShipData p2)
                {
                    int a = p1.m_Info.Class;
                    int b = p2.m_Info.Class;

                    if (a < b)
                    {
                        m_SortValue = 1;
                    }
                    else if (a > b)
                    {
                        m_SortValue = -1;
                    }
                    else
                    {
                        if (p1.m_Data.Level > p2.m_Data.Level)
                        {
                            m_SortValue = -1;
                        }
                        else if (p1.m_Data.Level < p2.m_Data.Level)
                        {
                            m_SortValue = 1;
                        }
                        else
                        {
                            m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);
                        }
                    }

                    return m_SortValue;
                });

                break;
            case DeckInvenSortType.Type:

                // Type ascending, opposite to the Class direction, then Level descending, then
                // PrefabName.
                m_ShipDataList.Sort(delegate(DeckShipData p1, DeckShipData p2)
                {
                    int a = p1.m_Info.Type;
                    int b = p2.m_Info.Type;

                    if (a < b)
                    {
                        m_SortValue = -1;
                    }
                    else if (a > b)
                    {
                        m_SortValue = 1;
                    }
                    else
                    {
                        if (p1.m_Data.Level > p2.m_Data.Level)
                        {
                            m_SortValue = -1;
                        }
                        else if (p1.m_Data.Level < p2.m_Data.Level)
                        {
                            m_SortValue = 1;
                        }
                        else
                        {
                            m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);
                        }
                    }

                    return m_SortValue;
                });
                break;
        }
    }
}

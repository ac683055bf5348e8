/*
 * Lists the user's wings as DeckWingData entries, sorts them with the same four orderings as the
 * ship scroll and binds rows to DeckWingItem. SetDeckInven rebuilds the list, installs the sort
 * callback and calls ManualSort without calling SetDeckSort first. Each callback invocation sorts
 * m_WingDataList in place and reinitialises the scroll with its count, while Reflash only resets
 * the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CYNOVIA.Common.Utils;

public class UIDeckWingScroll : UIDeckInvenScroll
{
    List<DeckWingData> m_WingDataList = new List<DeckWingData>();
    private DeckWingData m_DeckWingData;
    /// <summary>
    /// Temporary result shared by the comparers; each branch assigns it before returning.
    /// </summary>
    private int m_SortValue;

    protected override void _Awake()
    {
        base._Awake();
    }

    public override void SetDeckInven()
    {
        base.SetDeckInven();

        SetDataList();

        m_DectSort.m_DeckSortAction = (DeckInvenSortType p_Type) =>
        {
            WingDeckSort(p_Type);
            SetScrollList();
        };

        m_DectSort.ManualSort();

    }

    void SetDataList()
    {
        m_WingDataList.Clear();

        for (int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList.Count; i++)
        {
            // A new DeckWingData is created for each user wing and filled with the user entry and
            // its table_Wing row, looked up by Index.
            m_DeckWingData = new DeckWingData();
            m_DeckWingData.m_Data = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserWingList[i];
            m_DeckWingData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_object<table_Wing_Info>(m_DeckWingData.m_Data.Index);
            m_WingDataList.Add(m_DeckWingData);
        }
    }

    void SetScrollList()
    {
        m_ScrollView.Init(m_WingDataList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        // Row i takes entry i of the sorted list; the row target must carry a DeckWingItem
        // component.
        DeckWingItem info = item.Target.GetComponent<DeckWingItem>();
        info.SetDeckWingItem(m_WingDataList[i]);
    }

    void WingDeckSort(DeckInvenSortType p_Type)
    {
        switch (p_Type)
        {
            case DeckInvenSortType.Level:

                // Level descending, then Class descending, then name: (level 3, class 1), (3, 4),
                // (2, 9) sort as (3, 4), (3, 1), (2, 9).
                m_WingDataList.Sort(delegate(DeckWingData p1, DeckWingData p2)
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
                            // string.Compare here is culture-sensitive and orders null before any
                            // name.
                            m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);
                        }
                    }

                    return m_SortValue;
                });
                break;

            case DeckInvenSortType.Name:

                // Name ascending first; only identical names fall back to Level descending, and a
                // full tie returns 0.
                m_WingDataList.Sort(delegate(DeckWingData p1, DeckWingData p2)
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

                // Class descending, then Level descending: class 2, plus class 5 at levels 1 and
                // 4, sort as (5, level 4), (5, level 1), then 2.
                m_WingDataList.Sort(delegate(DeckWingData p1, DeckWingData p2)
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

                // Type ascending, with Level descending and PrefabName as tie-breakers: types 2
                // and 1 sort as 1, 2.
                m_WingDataList.Sort(delegate(DeckWingData p1, DeckWingData p2)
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

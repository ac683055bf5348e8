/*
 * Builds the helper deck list from the user's helper entries, sorts it by the option chosen in the
 * sort control and binds its rows to DeckHelperItem. SetDeckInven builds the list, installs a sort
 * callback that re-sorts m_HelperDataList and reinitialises the scroll with its count, then calls
 * ManualSort. Reflash only resets the scroll view and does not rebuild or re-sort the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CYNOVIA.Common.Utils;

public class UIDeckHelperScroll : UIDeckInvenScroll
{
    List<DeckHelperData> m_HelperDataList = new List<DeckHelperData>();
    private DeckHelperData m_DeckHelperData;
    /// <summary>
    /// Scratch value for the comparers; every branch sets it before returning.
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

        // The callback is installed before ManualSort is called. Each call re-sorts the list in
        // place and rebuilds the scroll from its current count.
        m_DectSort.m_DeckSortAction = (DeckInvenSortType p_Type) =>
        {
            HelperDectSort(p_Type);
            SetScrollList();
        };

        m_DectSort.ManualSort();
    }

    void SetDataList()
    {
        m_HelperDataList.Clear();

        // Each user helper is paired with its table_Helper row by Index, and a new DeckHelperData
        // is created for every entry.
        for (int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList.Count; i++)
        {
            m_DeckHelperData = new DeckHelperData();
            m_DeckHelperData.m_Data = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList[i];
            m_DeckHelperData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_object<table_Helper_Info>(m_DeckHelperData.m_Data.Index);
            m_HelperDataList.Add(m_DeckHelperData);
        }
    }

    void SetScrollList()
    {
        m_ScrollView.Init(m_HelperDataList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        m_ScrollView.ResetValue();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        DeckHelperItem info = item.Target.GetComponent<DeckHelperItem>();
        // i comes from the scroll that was set up with m_HelperDataList.Count, so it indexes this
        // list.
        info.SetDeckHelperItem(m_HelperDataList[i]);
    }

    void HelperDectSort(DeckInvenSortType p_Type)
    {
        switch (p_Type)
        {
            case DeckInvenSortType.Level:
                // Level and Name both order by PrefabName ascending. string.Compare is
                // culture-sensitive and puts null before any string.
                m_HelperDataList.Sort(delegate(DeckHelperData p1, DeckHelperData p2)
                {
                    m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);

                    return m_SortValue;
                });

                break;
            case DeckInvenSortType.Name:

                m_HelperDataList.Sort(delegate(DeckHelperData p1, DeckHelperData p2)
                {
                    m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);

                    return m_SortValue;
                });
                break;
            case DeckInvenSortType.Class:

                // Higher Class comes first, then PrefabName ascending: classes 1, 3, 3 sort as 3,
                // 3, 1.
                m_HelperDataList.Sort(delegate(DeckHelperData p1, DeckHelperData p2)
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

                    return m_SortValue;
                });

                break;
            case DeckInvenSortType.Type:

                // Lower Type comes first, the reverse of the Class direction, with PrefabName
                // breaking ties.
                m_HelperDataList.Sort(delegate(DeckHelperData p1, DeckHelperData p2)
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
                        m_SortValue = string.Compare(p1.m_Info.PrefabName, p2.m_Info.PrefabName);
                    }

                    return m_SortValue;
                });
                break;
        }
    }
}

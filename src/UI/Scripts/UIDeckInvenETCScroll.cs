/*
 * Builds one combined list of the user's bombs, shields and nitros, moves the chosen kind to the
 * front and binds rows to DeckInvenETCItem. SetDataList flattens the three user lists into
 * DeckETCData entries, copying the user fields plus the names and text from the matching table
 * row. SetDeckInven installs a sort callback that regroups the list and reinitialises the scroll,
 * calls SetDeckSort(true) and then ManualSort. Unlike the other deck scrolls, Reflash rebuilds the
 * whole list from user data before sorting again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using CYNOVIA.Common.Utils;

public class UIDeckInvenETCScroll : UIDeckInvenScroll
{
    /// <summary>
    /// ETCDeckSort replaces this list rather than sorting it in place, so code must read it through
    /// this field and not hold an earlier reference.
    /// </summary>
    List<DeckETCData> m_EtcDataList = new List<DeckETCData>();
    private DeckETCData m_DeckETCData;
    private table_Bomb_Info m_BombInfo;
    private table_Shield_Info m_ShieldInfo;
    private table_Nitro_Info m_NitroInfo;
    private int m_SortValue;

    /// <summary>
    /// Keeps its value between sorts and starts at Bomb.
    /// </summary>
    private DeckETCType m_ETCType = DeckETCType.Bomb;

    protected override void _Awake()
    {
        base._Awake();
    }

    public override void SetDeckInven()
    {
        SetDataList();
        m_DectSort.m_DeckSortAction = (DeckInvenSortType p_Type) =>
        {
            ETCDeckSort(p_Type);
            // The scroll is reinitialised with the new count after each regroup.
            SetScrollList(false);
        };

        m_DectSort.SetDeckSort(true);
        m_DectSort.ManualSort();
    }

    void SetDataList()
    {
        // Entries are appended as bombs, then shields, then nitros, and this order survives within
        // each group after ETCDeckSort.
        m_EtcDataList.Clear();

        for (int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList.Count; i++)
        {
            m_DeckETCData = new DeckETCData();
            m_DeckETCData.m_Type = DeckETCType.Bomb;
            m_DeckETCData.m_ListSN = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList[i].ListSN;
            m_DeckETCData.m_Index = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList[i].Index;
            m_DeckETCData.m_Count = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList[i].Count;
            m_DeckETCData.m_Deck = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList[i].Deck;
            m_DeckETCData.m_CreateTime = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList[i].CreateTime;

            // get_object is keyed by the item's Index, and each kind reads its own table type.
            m_BombInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>().get_object<table_Bomb_Info>(m_DeckETCData.m_Index);
            m_DeckETCData.m_Name = m_BombInfo.PrefabName;
            m_DeckETCData.m_NameTextKey = m_BombInfo.NameTextKey;
            m_DeckETCData.m_ClassTextKey = m_BombInfo.ClassTextKey;
            m_DeckETCData.m_TypeTextKey = m_BombInfo.TypeTextKey;
            // m_ContentsTextKey receives already localised text, not a key.
            m_DeckETCData.m_ContentsTextKey = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_BombInfo.ContentsTextKey);
            m_EtcDataList.Add(m_DeckETCData);
        }

        for (int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList.Count; i++)
        {
            m_DeckETCData = new DeckETCData();
            m_DeckETCData.m_Type = DeckETCType.Shield;
            m_DeckETCData.m_ListSN = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList[i].ListSN;
            m_DeckETCData.m_Index = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList[i].Index;
            m_DeckETCData.m_Count = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList[i].Count;
            m_DeckETCData.m_Deck = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList[i].Deck;
            m_DeckETCData.m_CreateTime = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShieldList[i].CreateTime;

            m_ShieldInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>().get_object<table_Shield_Info>(m_DeckETCData.m_Index);
            m_DeckETCData.m_Name = m_ShieldInfo.PrefabName;
            m_DeckETCData.m_NameTextKey = m_ShieldInfo.NameTextKey;
            m_DeckETCData.m_ClassTextKey = m_ShieldInfo.ClassTextKey;
            m_DeckETCData.m_TypeTextKey = m_ShieldInfo.TypeTextKey;
            m_DeckETCData.m_ContentsTextKey = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_ShieldInfo.ContentsTextKey);
            m_EtcDataList.Add(m_DeckETCData);
        }

        for (int i = 0; i < DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList.Count; i++)
        {
            m_DeckETCData = new DeckETCData();
            m_DeckETCData.m_Type = DeckETCType.Nitro;
            m_DeckETCData.m_ListSN = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList[i].ListSN;
            m_DeckETCData.m_Index = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList[i].Index;
            m_DeckETCData.m_Count = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList[i].Count;
            m_DeckETCData.m_Deck = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList[i].Deck;
            m_DeckETCData.m_CreateTime = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserNitroList[i].CreateTime;

            m_NitroInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>().get_object<table_Nitro_Info>(m_DeckETCData.m_Index);
            // Nitro rows take Name, rather than PrefabName, for m_Name.
            m_DeckETCData.m_Name = m_NitroInfo.Name;
            m_DeckETCData.m_NameTextKey = m_NitroInfo.NameTextKey;
            m_DeckETCData.m_ClassTextKey = m_NitroInfo.ClassTextKey;
            m_DeckETCData.m_TypeTextKey = m_NitroInfo.TypeTextKey;
            // The localised nitro text is used as a format string, and the table's Distance is
            // passed as argument 0.
            m_DeckETCData.m_ContentsTextKey = string.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_NitroInfo.ContentsTextKey), m_NitroInfo.Distance);
            m_EtcDataList.Add(m_DeckETCData);
        }
    }

    void SetScrollList(bool p_Refresh = true)
    {
        m_ScrollView.Init(m_EtcDataList.Count, Delegate_List, true);
    }

    public override void Reflash()
    {
        SetDataList();

        // Rebuilding restores the unsorted three-group order, and ManualSort is then called to
        // regroup it.
        m_DectSort.ManualSort();
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        DeckInvenETCItem info = item.Target.GetComponent<DeckInvenETCItem>();
        // Row i is bound to entry i of the list as last regrouped.
        info.SetDeckInvenItem(m_EtcDataList[i]);
    }

    void ETCDeckSort(DeckInvenSortType p_Type)
    {
        // Sort types other than Bomb, Shield and Booster keep the previous m_ETCType; Booster maps
        // to Nitro.
        switch (p_Type)
        {
            case DeckInvenSortType.Bomb:
                m_ETCType = DeckETCType.Bomb;
                break;
            case DeckInvenSortType.Shield:
                m_ETCType = DeckETCType.Shield;
                break;
            case DeckInvenSortType.Booster:
                m_ETCType = DeckETCType.Nitro;
                break;
        }

        // Ordering by a bool descending puts matching entries first, and LINQ ordering is stable:
        // [B1, B2, S1, N1] with Shield becomes [S1, B1, B2, N1].
        m_EtcDataList = m_EtcDataList.OrderByDescending(x => x.m_Type == m_ETCType).ToList();
    }
}

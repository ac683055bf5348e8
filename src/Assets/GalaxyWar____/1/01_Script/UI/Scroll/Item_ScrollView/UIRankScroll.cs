/*
 * Base for the ranking scrolls. SetRank stores the sub type and the player's own rank, then picks
 * the day, week or month list from the ranking data at index p_Mode. Subclasses build the scroll
 * view afterwards.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System.Collections.Generic;

public class UIRankScroll : UIScrollViewObject
{
    protected UIRank.RankSubType m_RankType;
    protected RankData m_MyRankData;
    protected List<RankingListData> m_RankingDataList = new List<RankingListData>();

    protected override void _Awake()
    {

    }

    public virtual void SetRank(UIRank.RankSubType p_Type, int p_Mode, RankData p_MyRankData)
    {
        m_RankType = p_Type;
        m_MyRankData = p_MyRankData;

        switch (p_Type)
        {
            case UIRank.RankSubType.Daily:
                // p_Mode indexes m_RankingListDataArr directly, so it must be within the array's
                // range.
                m_RankingDataList = DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[p_Mode].data.List.Day;
                break;
            case UIRank.RankSubType.Weekly:
                m_RankingDataList = DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[p_Mode].data.List.Week;
                break;
            case UIRank.RankSubType.Monthly:
                m_RankingDataList = DontDestroySingleton<data_manager>.instance.user_info.m_RankingListDataArr[p_Mode].data.List.Month;
                // A sub type other than these three leaves the previous list in place.
                break;
        }
    }

    void ReFlashList()
    {
        m_ScrollView.ResetValue();
    }

    public override void Reflash()
    {
        base.Reflash();
    }
}

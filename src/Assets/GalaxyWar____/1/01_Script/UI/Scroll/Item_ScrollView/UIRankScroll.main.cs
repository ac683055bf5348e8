/*
 * Story ranking scroll: once the base picks the list, SetRank sizes the view to it, and each row
 * becomes a RankItem given its entry and the player's own rank.
 */
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;

public class UIStoryRankScroll : UIRankScroll //스토리 랭킹
{
    protected override void _Awake()
    {
        base._Awake();
    }

    public override void SetRank(UIRank.RankSubType p_Type, int p_Mode, RankData p_MyRankData)
    {
        // The base call must come first, because it selects the m_RankingDataList that SetRankList
        // counts.
        base.SetRank(p_Type, p_Mode, p_MyRankData);
        SetRankList();
    }

    private void SetRankList()
    {
        m_ScrollView.Init(m_RankingDataList.Count, Delegate_List, true);
    }

    protected override void Delegate_List(UIListItem item, int i)
    {
        RankItem _item = item.Target.GetComponent<RankItem>();
        _item.SetRankItem(m_RankingDataList[i], m_MyRankData);
    }
}

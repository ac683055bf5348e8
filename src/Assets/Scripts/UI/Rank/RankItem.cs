/*
 * Fills one ranking row from a RankingListData and marks it when it matches the player's own rank.
 * SetRankItem stores the data first, since the best and badge helpers read the stored field. The
 * rank number label is always shown, and ranks of 5 and under also get a rank badge sprite.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYNOVIA.Common.Utils;

/// <summary>
/// 랭킹 리스트 아이템
/// </summary>
public class RankItem : cUIScrollListBase
{
    public UILabel m_RankLabel;
    public UILabel m_NameLabel;
    public UILabel m_ScoreLabel;
    public UISprite m_MyRankSprite;
    public UISprite m_FlagSprite;
    public UISprite m_BestSprite;
    public UISprite m_RankerSprite;
    public UISprite[] m_BadgeSpriteArr;

    private RankingListData m_RankingListData;
    private StringBuilder m_StrBuilder = new StringBuilder();

    /// <summary>
    /// 셋팅함수
    /// </summary>
    /// <param name="p_Data"></param>
    public void SetRankItem(RankingListData p_Data, 
        RankData p_MyRankData)
    {
        m_RankingListData = p_Data;

        m_RankLabel.text = m_RankingListData.Rank.ToString();
        m_NameLabel.text = m_RankingListData.NickName;
        m_ScoreLabel.text = m_RankingListData.Score.ToString();

        // The own-rank mark needs a positive score in p_MyRankData and an equal rank; with a score
        // of 0 it stays off even when the ranks match.
        if (p_MyRankData.Score > 0 && p_MyRankData.Rank.Equals(m_RankingListData.Rank))
        {
            m_MyRankSprite.enabled = true;
        }
        else
        {
            m_MyRankSprite.enabled = false;  
        }

        // Ranks of 5 and under get a sprite such as Ui_Badge_Rank02; for other ranks the object is
        // hidden and its sprite name left unchanged.
        if(m_RankingListData.Rank <= 5)
        {
            m_RankerSprite.cachedGameObject.SetActive(true);
            SetRankSpirte(m_RankingListData.Rank);
        }
        else
        {
            m_RankerSprite.cachedGameObject.SetActive(false);
        }

        m_FlagSprite.spriteName = p_Data.NationType.ToLower();
        SetBestSprite();
        SetBadgeSprite();
    }

    /// <summary>
    /// 순위스프라이트 셋팅函數
    /// </summary>
    /// <param name="p_Rank">순위</param>
    private void SetRankSpirte(int p_Rank)
    {
        // The builder is reused across calls, so it is cleared before each name is built.
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_RankerSprite.spriteName = m_StrBuilder.AppendFormat("Ui_Badge_Rank{0:D2}", p_Rank).ToString();
    }

    /// <summary>
    /// 베스트여부 셋팅函數
    /// </summary>
    private void SetBestSprite()
    {
        // The best mark shows only for a positive BestUser.
        m_BestSprite.cachedGameObject.SetActive((m_RankingListData.BestUser > 0));
    }

    private void SetBadgeSprite()
    {
        int t_Length = m_BadgeSpriteArr.Length;
        for (int i = 0; i < t_Length; i++)
        {
            // Slot i shows badge i while i is below the BadgeList length, e.g. 3 slots and 1 badge
            // show slot 0 and hide slots 1 and 2.
            if (i <= m_RankingListData.BadgeList.Length - 1)
            {
                m_BadgeSpriteArr[i].cachedGameObject.SetActive(true);
                m_BadgeSpriteArr[i].spriteName = DontDestroySingleton<TableLoadManager>.instance
                    .get_table<table_Badge>().get_object<table_Badge_Info>(m_RankingListData.BadgeList[i]).IconImage;
            }
            else
            {
                m_BadgeSpriteArr[i].cachedGameObject.SetActive(false);
            }

        }
    }
}

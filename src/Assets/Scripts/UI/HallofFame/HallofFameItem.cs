/*
 * Fills one hall-of-fame row from a HonorRankListData: nickname, message, score, flag, rank
 * sprite, best mark and badge icons. SetHallofFameItem stores the data first because the best and
 * badge helpers read m_Data rather than a parameter. SetMessage can later replace only the message
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYNOVIA.Common.Utils;

/// <summary>
/// 명예의 전당 리스트에 들어가는 정보
/// </summary>
public class HallofFameItem : cUIScrollListBase
{
    public UILabel m_UserIDLabel;               // 유저닉네임
    public UILabel m_TotalScoreLabel;           // 유저승점
    public UILabel m_MessageLabel;              // 메세지
    public UISprite m_FlagSprite;               // 유저국기
    public UISprite m_BestSprite;               // 유저베스트여부
    public UISprite m_RankerSprite;             // 랭크스프라이트
    public UISprite[] m_BadgeSpriteArr;         // 유저보유뱃지

    public HonorRankListData m_Data;            // 리스트데이터
    private StringBuilder m_StrBuilder = new StringBuilder();

    /// <summary>
    /// 명전 리스트에 들어가는 리스트셋팅
    /// </summary>
    /// <param name="p_Data">명전리스트데이터</param>
    public void SetHallofFameItem(HonorRankListData p_Data)
    {
        m_Data = p_Data;
        m_UserIDLabel.text = m_Data.NickName;		
        m_MessageLabel.text = m_Data.Message;		
		m_TotalScoreLabel.text = m_Data.Score.ToString();
        // The flag sprite name is the nation code in lower case, e.g. US becomes us.
        m_FlagSprite.spriteName = p_Data.NationType.ToLower();
        SetRankSpirte(m_Data.Rank);
        SetBestSprite();
        SetBadgeSprite();
    }

    /// <summary>
    /// 메세지 셋팅
    /// </summary>
    public void SetMessage(string p_Message)
    {
        m_MessageLabel.text = p_Message;
    }

    /// <summary>
    /// 순위스프라이트 셋팅函數
    /// </summary>
    /// <param name="p_Rank">순위</param>
    private void SetRankSpirte(int p_Rank)
    {
        // Every rank gets a sprite here with no top-five limit; rank 12 asks for Ui_Badge_Rank12.
        m_StrBuilder.Remove(0, m_StrBuilder.Length);
        m_RankerSprite.spriteName = m_StrBuilder.AppendFormat("Ui_Badge_Rank{0:D2}", p_Rank).ToString();
    }

    /// <summary>
    /// 베스트여부 셋팅函數
    /// </summary>
    private void SetBestSprite()
    {
        // The best mark shows only when BestUser is positive.
        m_BestSprite.cachedGameObject.SetActive(m_Data.BestUser > 0);
    }

    private void SetBadgeSprite()
    {
        int t_Length = m_BadgeSpriteArr.Length;
        for (int i = 0; i < t_Length; i++)
        {
            // Slot i shows badge i, looked up by id in the badge table, while i is below the
            // BadgeList length; remaining slots are hidden and badges past the slot count are not
            // shown, e.g. 4 slots and 2 badges show slots 0 and 1 and hide 2 and 3.
            if(i <= m_Data.BadgeList.Length - 1)
            {
                m_BadgeSpriteArr[i].cachedGameObject.SetActive(true);
                m_BadgeSpriteArr[i].spriteName = DontDestroySingleton<TableLoadManager>.instance
                    .get_table<table_Badge>().get_object<table_Badge_Info>(m_Data.BadgeList[i]).IconImage;
            }
            else
            {
                m_BadgeSpriteArr[i].cachedGameObject.SetActive(false);
            }
        }
    }
}

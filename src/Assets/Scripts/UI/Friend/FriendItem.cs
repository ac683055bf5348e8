/*
 * Shows one friend row with photo, name and score, and shows the rank either as a badge sprite or
 * as a number label.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CYNOVIA.Common.Utils;


/// <summary>
/// 친구목록 
/// </summary>
public class FriendItem : cUIScrollListBase
{
    public UILabel m_Label_Num;      // 순위텍스트
    public UILabel m_Label_Score;    // 승점텍스트
    public UILabel m_Label_Name;     // 닉네임텍스트
    public string m_Id;              // 계정ID

    public UITexture m_Texture_Photo;   // 프로필이미지

    public UISprite m_RankerSprite;     // 순위이미지

    private StringBuilder m_StrBuilder = new StringBuilder();

    public void SetFriendItem(Texture p_Photo, int p_Num, string p_Id, string p_name, int p_Score)
    {
        m_Texture_Photo.mainTexture = p_Photo;
        m_Id = p_Id;
        m_Label_Num.text = p_Num.ToString();
        SetRankerSprite(p_Num);
        m_Label_Name.text = p_name;
        m_Label_Score.text = p_Score.ToString();
    }

    private void SetRankerSprite(int p_Num)
    {
        // Ranks of 5 and below swap the number label for a badge sprite named by the two-digit
        // rank, e.g. rank 3 gives Ui_Badge_Rank03; higher ranks show the plain number.
        if (p_Num <= 5)
        {
            m_RankerSprite.cachedGameObject.SetActive(true);
            m_Label_Num.cachedGameObject.SetActive(false);
            // The builder is reused across calls, so it is emptied before each sprite name is
            // built.
            m_StrBuilder.Remove(0, m_StrBuilder.Length);
            m_RankerSprite.spriteName = m_StrBuilder.AppendFormat("Ui_Badge_Rank{0:D2}", p_Num).ToString();
        }
        else
        {
            m_RankerSprite.cachedGameObject.SetActive(false);
            m_Label_Num.cachedGameObject.SetActive(true);
        }
            
    }
}

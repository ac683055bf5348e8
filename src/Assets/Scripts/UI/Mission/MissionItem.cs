/*
 * Draws one mission row and sends its reward request. Awake hides the completion box and caches
 * its tween and a string builder, which SetMissionItem then uses, so setup must come after Awake.
 * SetMissionItem fills icon, text, a colored progress gauge with a percent label, and the reward
 * state: claimed, ready or incomplete. CompleteBoxOn shows or hides the completion box, optionally
 * with a scale tween and a sound, and OnRewardButtonClick registers this row on the UIMission
 * instance before sending the reward message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYNOVIA.Common.Utils;
using UnityEngine;

/// <summary>
/// 미션리스트 아이템
/// </summary>
public class MissionItem : cUIScrollListBase
{
    public UISprite m_MissionSprite;                        // 미션이미지
    public UILabel m_DescriptionLabel;                      // 미션설명
    public UISprite m_GaugeSprite;                          // 현재미션진행상황
    public GameObject m_RewardLockObject;                   // 미수령 퍼센트 표시 오브젝트
    public UISprite m_RewardTypeSprite;                     // 보상타입
    public UILabel m_RewardNumLabel;                        // 보상횟
    public UILabel m_RewardIncompleteLabel;                 // 미수령 퍼센트 텍스트
    public UILabel m_PercentLabel;                          // 달성률 텍스트
    public UIButton m_RewardButton;                         // 보상획득버튼
    public GameObject m_CompleteBox;                        // 완료박스
    public UILabel m_CompleteBoxLabel;                      // 완료박스레이블
    private TweenScale m_CompleteTweenScale;                // 완료시 트위닝
    [HideInInspector]
    public MissionData m_MissionData;                       // 미션데이터

    private StringBuilder m_Strbuil;                        // 스트링빌드
    
    /// <summary>
    /// 초기화
    /// </summary>
    void Awake()
    {
        m_CompleteBox.SetActive(false);
        m_CompleteTweenScale = m_CompleteBox.GetComponent<TweenScale>();
        m_Strbuil = new StringBuilder();
    }

    /// <summary>
    /// 미션호출시 셋팅
    /// </summary>
    /// <param name="P_data">미션데이터</param>
    public void SetMissionItem(MissionData P_data)
    {
        m_MissionData = P_data;

        m_MissionSprite.spriteName = m_MissionData.m_Info.IconImage;
        // The localized text is a format string whose {0} receives the mission Number.
        m_DescriptionLabel.text = string.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_MissionData.m_Info.TextKey), m_MissionData.m_Info.Number);
        string[] t_Color = m_MissionData.m_Info.Color.Split('.');
        m_GaugeSprite.color = new Color((float.Parse(t_Color[0]) / 255f), (float.Parse(t_Color[1]) / 255f), (float.Parse(t_Color[2]) / 255f), (float.Parse(t_Color[3]) / 255f));
        // Progress is current value over complete value, e.g. 7 of 20 gives 0.35.
        m_GaugeSprite.fillAmount = (float)m_MissionData.m_Data.CurrentValue / (float)m_MissionData.m_Data.CompleteValue;
        m_Strbuil.Remove(0, m_Strbuil.Length);
        // The percent is read back from the gauge's fillAmount and floored, so 0.35 shows 35% and
        // 0.999 shows 99%.
        m_Strbuil.AppendFormat("{0}%", Mathf.FloorToInt(m_GaugeSprite.fillAmount*100.0f));
        m_PercentLabel.text = m_Strbuil.ToString();

        // 보상을 받았는지 체크
        if (m_MissionData.m_Data.IsReward > 0)
        {
            // When IsReward is positive the box appears at once without tween or sound, and the
            // lock overlay shows the Mission_Complete text.
            CompleteBoxOn(true, false, false);
            m_RewardLockObject.SetActive(true);
            m_RewardIncompleteLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Mission_Complete");
        }
        else
        {
            CompleteBoxOn(false, false, false);
            // Unclaimed missions drop the lock overlay only once CurrentValue reaches
            // CompleteValue; otherwise it shows Mission_Incomplete.
            if (m_MissionData.m_Data.CurrentValue >= m_MissionData.m_Data.CompleteValue)
            {
                m_RewardLockObject.SetActive(false);
            }
            else
            {
                m_RewardLockObject.SetActive(true);
                m_RewardIncompleteLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Mission_Incomplete");
            }
        }

        m_RewardTypeSprite.spriteName = GallgUtility.GetUIItemTypeStr(m_MissionData.m_Info.GiveType);
        m_RewardNumLabel.text = m_MissionData.m_Info.Get.ToString();
    }

    /// <summary>
    /// 완료박스 on/off
    /// </summary>
    public void CompleteBoxOn(bool p_Active, bool p_Ani = false, bool p_Sound = false)
    {
        // Hiding the box skips the tween and sound handling entirely.
        m_CompleteBox.SetActive(p_Active);
        if (p_Active)
        {
            if(!p_Ani)
            {
                // Without animation the tween is stopped and the scale forced to one, so a box
                // shown after an interrupted tween does not keep a partial scale.
                m_CompleteTweenScale.enabled = false;
                m_CompleteBox.transform.localScale = Vector3.one;
            }
            else
            {
                m_CompleteTweenScale.enabled = true;
                // Rewinding before PlayForward makes each call play the whole tween from its
                // start.
                m_CompleteTweenScale.ResetToBeginning();
                m_CompleteTweenScale.PlayForward();          
            }

            if(p_Sound)
            {
                DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ui_complete);
            }
        }
    }

    /// <summary>
    /// 보상획득
    /// </summary>
    public void OnRewardButtonClick()
    {
        // Stores this row on the UIMission instance, then sends the reward request carrying the
        // mission Index.
        NormalSingleton<UIMission>.instance.m_RewardItem = this;
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_mission_reward, new mm_axf_MissionReward(m_MissionData.m_Data.Index));
    }
}

/*
 * Drives the daily, weekly and monthly mission tabs. SetMissionData splits each period's user
 * mission list into a box-reward entry (the first item) and the remaining missions, each paired
 * with its table_Mission row. A tab toggle sets m_MissionDateType; MissionRewardCheck then picks
 * one of three present-box states and the scroll shows that period's missions. Clicking the box
 * sends a reward message and disables the button until MissionDataRefresh rebuilds from
 * data_manager and re-enables it.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System;
using System.Collections.Generic;
using System.Text;

public class UIMission : UiBaseObject<UIMission>
{
    public UIToggle[]       m_MissionToggleArr;
    private UIToggle        m_CurruntToggle;
    public MissionType      m_MissionDateType;

    public UIMissionScroll  m_MissionScroll;

    public GameObject[]     m_MissionCompleteArr;

    public GameObject[]     m_PresentBoxArr;
    public UISprite         m_PresentPercentGaugeSprite;
    public UILabel          m_PresentPercentLabel;
    public UIButton         m_PresentButton;
    public UISprite         m_PresentBoxOffSprite;
    public UISprite[]       m_PresentBoxOpenEffectArr;
    public TweenScale[]     m_PresentBoxOpenEffectTweenArr;
    public TweenAlpha[]     m_PresentBoxOpenEffectTweenAlphaArr;

    public GameObject[]     m_DateBadgeObjectArr;

    /// <summary>
    /// Per period, the first list entry, treated as the box reward whose progress drives the gauge.
    /// </summary>
    private Dictionary<MissionType, User_MissionTabData> m_MissionRewardDic = new Dictionary<MissionType, User_MissionTabData>();
    /// <summary>
    /// Per period, the entries after the first, each joined with its table row.
    /// </summary>
    private Dictionary<MissionType, List<MissionData>> m_MissionDataDic = new Dictionary<MissionType, List<MissionData>>();

    private MissionData m_MissionData;
    private List<User_MissionTabData> m_MissionTabList;
    private User_MissionTabData m_MissionRewardData;

    /// <summary>
    /// Reused to build the box sprite names; it is emptied at the start of each use.
    /// </summary>
    private StringBuilder m_StrBuilder = new StringBuilder();
    private float m_Prgress;
    private Color m_BoxEffectColor = Color.white;

    [HideInInspector]
    public MissionItem m_RewardItem;

    protected override void __Awake()
    {
        base.__Awake();
        Init();
    }

    protected override void __Destroy()
    {
        base.__Destroy();
    }

    public override void Init()
    {
        SetMissionData(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList);
    }

    public override void Reflash()
    {
        // 미션데이터만 새로 json 받자
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_mission_list_load, new mm_axf_MissionLoad(1));
    }

    /// <summary>
    /// Rebuilds both dictionaries from scratch; clearing first matters because Dictionary.Add
    /// throws on a key that is already present. A period with an empty list gets no reward entry,
    /// so later indexer lookups for that period throw KeyNotFoundException.
    /// </summary>
    private void SetMissionData(User_MissionData p_Data)
    {
        m_MissionDataDic.Clear();
        m_MissionRewardDic.Clear();

        for (int i = (int)MissionType.DAY; i <= (int)MissionType.MONTH; i++)
        {
            switch ((MissionType)i)
            {
                case MissionType.DAY:
                    m_MissionTabList = p_Data.Day;
                    break;
                case MissionType.WEEK:
                    m_MissionTabList = p_Data.Week;
                    break;
                case MissionType.MONTH:
                    m_MissionTabList = p_Data.Month;
                    break;
            }

            List<MissionData> missionList = new List<MissionData>();
            for (int j = 0; j < m_MissionTabList.Count; j++)
            {
                if (j <= 0)
                {
                    m_MissionRewardDic.Add((MissionType)i, m_MissionTabList[j]);
                }
                else
                {
                    m_MissionData = new MissionData();
                    m_MissionData.m_Data = m_MissionTabList[j];
                    m_MissionData.m_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Mission>().get_object<table_Mission_Info>(m_MissionTabList[j].Index);
                    missionList.Add(m_MissionData);
                }
            }
            m_MissionDataDic.Add((MissionType)i, missionList);
        }
    }

    private List<MissionData> GetMissionListType(MissionType p_Type)
    {
        return m_MissionDataDic[p_Type];
    }

    public void MissionDataRefresh()
    {
        SetMissionData(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserMissionList);
        // Reward
        MissionRewardCheck(m_MissionDateType);
        m_PresentButton.enabled = true;
        // Scroll
        m_MissionScroll.SetMission(GetMissionListType(m_MissionDateType));
    }

    /// <summary>
    /// Adds progress to the current period's reward entry and re-evaluates the box; writing the
    /// entry back keeps the change even if User_MissionTabData is a value type.
    /// </summary>
    public void MissionRewardRefresh(int p_Value)
    {
        m_MissionRewardData = m_MissionRewardDic[m_MissionDateType];
        m_MissionRewardData.CurrentValue += p_Value;
        m_MissionRewardDic[m_MissionDateType] = m_MissionRewardData;
        MissionRewardCheck(m_MissionDateType);
    }

    /// <summary>
    /// Marks the first mission with a matching Index in the current period as rewarded, writing the
    /// element back in case MissionData is a struct; if nothing matches, the list is unchanged.
    /// </summary>
    public void MissionTabRewardRefresh(int p_Index, int p_Value)
    {
        List<MissionData> missionList = m_MissionDataDic[m_MissionDateType];

        for (int i=0;i< missionList.Count;i++)
        {
            MissionData missionSub = missionList[i];
            if (missionSub.m_Data.Index == p_Index)
            {
                MissionData missionData = missionList[i];
                missionData.m_Data.IsReward = 1;
                missionList[i] = missionData;
                break;
            }
        }
        m_MissionDataDic[m_MissionDateType] = missionList;
    }

    /// <summary>
    /// Progress at or above the target with IsReward 0 or less is claimable, with IsReward above 0
    /// it is already collected, and anything below the target is incomplete.
    /// </summary>
    private void MissionRewardCheck(MissionType p_Type)
    {
        m_MissionRewardData = m_MissionRewardDic[p_Type];
        if (m_MissionRewardData.CurrentValue >= m_MissionRewardData.CompleteValue )
        {
            if (m_MissionRewardData.IsReward <= 0)
            {
                MissionCompleteBoxActive(MissionRewardActiveType.CompleteNotGetReward);
            }
            else
            {
                MissionCompleteBoxActive(MissionRewardActiveType.CompleteGetReward);
            }
        }
        else
        {
            MissionCompleteBoxActive(MissionRewardActiveType.IncompleteReward);
        }
    }

    /// <summary>
    /// Styling follows m_MissionDateType rather than the period passed to MissionRewardCheck; every
    /// call in this class passes the same value. It sets the box sprite name, tint and scale
    /// ranges, then restarts both open-effect tweens.
    /// </summary>
    private void MissionCompleteBoxActive(MissionRewardActiveType p_Type)
    {
        m_StrBuilder.Remove(0, m_StrBuilder.Length);

        switch (m_MissionDateType)
        {
            case MissionType.DAY:
                m_StrBuilder.Append(GallgDefine.m_PresentBoxTypeArr[0]);
                // Components are written on a 0 to 255 scale and divided by 255; for example,
                // alpha 50 becomes about 0.196.
                m_BoxEffectColor = new Color(222, 222, 255, 50) / 255;  // 흰색
                m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 0.8f;
                m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1;
                m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 0.8f;
                m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.2f;
                break;
            case MissionType.WEEK:
                m_StrBuilder.Append(GallgDefine.m_PresentBoxTypeArr[1]);
                m_BoxEffectColor = new Color(255, 255, 100, 50) / 255;  // 노란색
                m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 0.9f;
                m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1.1f;
                m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 0.9f;
                m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.3f;
                break;
            case MissionType.MONTH:
                m_StrBuilder.Append(GallgDefine.m_PresentBoxTypeArr[2]);
                m_BoxEffectColor = new Color(255, 150, 100, 50) / 255;  // 주황색
                m_PresentBoxOpenEffectTweenArr[0].from = Vector3.one * 1.0f;
                m_PresentBoxOpenEffectTweenArr[0].to = Vector3.one * 1.2f;
                m_PresentBoxOpenEffectTweenArr[1].from = Vector3.one * 1.1f;
                m_PresentBoxOpenEffectTweenArr[1].to = Vector3.one * 1.4f;
                break;
        }

        // The tween arrays are indexed in step with the sprite array, so they need at least as
        // many entries, and the switch above writes indices 0 and 1.
        for (int i = 0; i < m_PresentBoxOpenEffectArr.Length; i++)
        {
            m_PresentBoxOpenEffectArr[i].color = m_BoxEffectColor;
            m_PresentBoxOpenEffectTweenArr[i].ResetToBeginning();
            m_PresentBoxOpenEffectTweenArr[i].PlayForward();
            m_PresentBoxOpenEffectTweenAlphaArr[i].ResetToBeginning();
            m_PresentBoxOpenEffectTweenAlphaArr[i].PlayForward();
        }

        m_PresentBoxOffSprite.spriteName = m_StrBuilder.ToString();
        // Append changes the builder in place, so the off sprite name must be read first; the
        // button then gets the same name with "_On" added.
        m_PresentButton.normalSprite = m_StrBuilder.Append("_On").ToString();

        switch (p_Type)
        {
            case MissionRewardActiveType.IncompleteReward:// 미완료 미수령 상태
                m_MissionCompleteArr[0].SetActive(true);
                m_MissionCompleteArr[1].SetActive(false);
                m_PresentBoxArr[0].SetActive(true);
                m_PresentBoxArr[1].SetActive(false);
                m_PresentPercentGaugeSprite.enabled = true;
                m_PresentPercentLabel.enabled = true;
                // Float ratio of progress: 3 of 8 gives 0.375, which fills the gauge to 0.375 and
                // shows "37%" after flooring.
                m_Prgress = (float)m_MissionRewardData.CurrentValue / m_MissionRewardData.CompleteValue;
                m_PresentPercentGaugeSprite.fillAmount = m_Prgress;
                m_PresentPercentLabel.text = string.Format("{0}%", Mathf.FloorToInt(m_Prgress * 100));
                break;
            case MissionRewardActiveType.CompleteNotGetReward:// 조건달성 미수령 상태
                m_MissionCompleteArr[0].SetActive(false);
                m_MissionCompleteArr[1].SetActive(true);
                m_MissionCompleteArr[1].transform.localPosition = Vector3.zero;
                m_PresentBoxArr[0].SetActive(false);
                m_PresentBoxArr[1].SetActive(true);
                m_PresentPercentGaugeSprite.enabled = false;
                m_PresentPercentLabel.enabled = false;
                break;
            case MissionRewardActiveType.CompleteGetReward:// 조건달성 수령완료 상태
                m_MissionCompleteArr[0].SetActive(false);
                m_MissionCompleteArr[1].SetActive(true);
                m_MissionCompleteArr[1].transform.localPosition = new Vector3(110f, 0, 0);
                m_PresentBoxArr[0].SetActive(false);
                m_PresentBoxArr[1].SetActive(false);
                m_PresentPercentGaugeSprite.enabled = false;
                m_PresentPercentLabel.enabled = false;
                break;
        }
    }

    /// <summary>
    /// Flags and badge objects are matched by index, so p_ActiveArr needs at least as many entries
    /// as there are badges.
    /// </summary>
    public void MissionDateBadgeObjectActive(int[] p_ActiveArr)
    {
        for (int i = 0; i < m_DateBadgeObjectArr.Length; i++)
        {
            m_DateBadgeObjectArr[i].SetActive((p_ActiveArr[i] > 0));
        }
    }

    public void OnMissionDailyToggle()
    {
        UIToggle toggle = UIToggle.current;

        if (false == toggle.value)
            return;

        for (int i = 0; i < m_MissionToggleArr.Length; i++)
        {
            if (m_MissionToggleArr[i] == toggle)
            {
                // The toggle at index i selects the MissionType whose value is DAY's plus i.
                m_MissionDateType = (MissionType)(i + (int)MissionType.DAY);
                m_CurruntToggle = m_MissionToggleArr[i];
            }
        }

        MissionRewardCheck(m_MissionDateType);
        // Scroll
        m_MissionScroll.SetMission(GetMissionListType(m_MissionDateType));
    }

    /// <summary>
    /// Saves the current box sprite name for the reward view and sends the period as an int. The
    /// button stays disabled until MissionDataRefresh, so repeated clicks cannot send again.
    /// </summary>
    public void OnMissionPresentBoxClick()
    {
        DontDestroySingleton<data_manager>.instance.m_RewardBoxNameStr = m_PresentBoxOffSprite.spriteName;
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_mission_box_reward, new mm_axf_MissionBoxReward((int)m_MissionDateType));
        m_PresentButton.enabled = false;
    }
}

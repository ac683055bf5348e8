/*
 * Fills one info popup, either from helper deck data or from other deck item data. For helpers in
 * an event, it shows a trial panel with a price and a countdown to the entry's expire time. The
 * countdown is a coroutine kept in m_Timer that ticks once per second; outside an event the OK
 * button is shown instead. After an event open, the buy button checks the ruby price, asks for
 * confirmation and sends a buy message for this helper. Exit stops the countdown and hides the
 * popup.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UIPopupHelperInfo : UiBaseObject<UIPopupHelperInfo>
{
    public UILabel m_LabelClass;
    public UILabel m_LabelType;
    public UILabel m_LabelName;
    public UILabel m_LabelDescription;
    public UILabel m_LabelExperienceTime;
    public UILabel m_LabelExperiencePrice;
    public UISprite m_SpriteTarget;
    public UIButton m_OKButton;
    public UIButton m_ExitButton;
    public GameObject m_TrialVersionObject;

    /// <summary>
    /// Remaining trial time: set once from the clock, then lowered by the countdown instead of
    /// being read again.
    /// </summary>
    private System.TimeSpan m_Timespan;
    private System.DateTime m_ExperienceTime;
    private IEnumerator m_Timer;
    private DeckHelperData m_HelperData;
    /// <summary>
    /// Reused for every time string, so no new builder is made on each tick.
    /// </summary>
    StringBuilder m_StrBuil = new StringBuilder();
    /// <summary>
    /// Set only in the event branch of SetHelperInfo, and read by OnEventBuyButton.
    /// </summary>
    private table_FreeExperience_Info m_FreeExperienceInfo;

    protected override void __Awake()
    {
        m_GO.SetActive(false);
    }

    public void SetHelperInfo(DeckHelperData p_Data, MachineEventType p_EventType = MachineEventType.Normal)
    {
        m_GO.SetActive(true);
        m_HelperData = p_Data;

        m_SpriteTarget.spriteName = p_Data.m_Info.PrefabName;
        m_LabelClass.text = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_Info.ClassTextKey);
        m_LabelType.text = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_Info.TypeTextKey);
        m_LabelName.text = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_Info.NameTextKey);
        // The localized content is a format string that takes power, bullet number, gold increase,
        // score increase and magnet as {0} to {4}.
        m_LabelDescription.text = string.Format(CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_Info.ContentsTextKey), 
            p_Data.m_Info.Power, p_Data.m_Info.BulletNumber, p_Data.m_Info.GoldIncrease, p_Data.m_Info.ScoreIncrease, p_Data.m_Info.Magnet);

        if (p_EventType == MachineEventType.Event)
        {
            m_FreeExperienceInfo = CYNOVIA.Common.Utils.DontDestroySingleton<TableLoadManager>.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(m_HelperData.m_Data.Index);
            m_TrialVersionObject.SetActive(true);
            m_OKButton.gameObject.SetActive(false);
            // If parsing fails, m_ExperienceTime becomes DateTime.MinValue, the span comes out
            // negative and the label shows 00:00:00.
            System.DateTime.TryParse(p_Data.m_Data.ExpireTime, out m_ExperienceTime);
            m_Timespan = m_ExperienceTime - System.DateTime.Now;
            if (m_Timespan.TotalSeconds <= 0)
            {
                m_Timespan = System.TimeSpan.Zero;
                m_StrBuil.Remove(0, m_StrBuil.Length);
                // Days are folded into hours: 1 day, 2 hours, 3 minutes and 4 seconds shows as
                // 26:03:04.
                m_StrBuil.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_Timespan.Hours + m_Timespan.Days * 24, m_Timespan.Minutes, m_Timespan.Seconds);
                m_LabelExperienceTime.text = m_StrBuil.ToString();
            }
            else
            {
                ExperienceTimer();
            }

            m_LabelExperiencePrice.text = m_FreeExperienceInfo.BuyValue.ToString();
            // Returns early so the event layout keeps the OK button hidden.
            return;
        }
        
        m_TrialVersionObject.SetActive(false);
        m_OKButton.gameObject.SetActive(true);
    }

    public void SetETCInfo(DeckETCData p_Data, string p_IconName)
    {
        m_GO.SetActive(true);
        m_TrialVersionObject.SetActive(false);
        m_OKButton.gameObject.SetActive(true);

        m_SpriteTarget.spriteName = p_IconName;
        m_LabelClass.text = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_ClassTextKey);
        m_LabelType.text = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_TypeTextKey);
        m_LabelName.text = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Data.m_NameTextKey);

        if (p_Data.m_Type == DeckETCType.Nitro)
        {
            table_Nitro_Info nitroInfo = CYNOVIA.Common.Utils.DontDestroySingleton<TableLoadManager>.instance.get_table<table_Nitro>().get_object<table_Nitro_Info>(p_Data.m_Index);
            // The contents key is placed here as given, not looked up, followed by a localized
            // line formatted with the nitro table score.
            m_LabelDescription.text = string.Format("{0}\n{1}", p_Data.m_ContentsTextKey, 
                string.Format(CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Common_NitroScore"), nitroInfo.Score));
        }
        else
        {
            m_LabelDescription.text = p_Data.m_ContentsTextKey;
        }
    }

    public void ExperienceTimer()
    {
        // Stops any running countdown first so that two coroutines never lower the same span.
        if (m_Timer != null)
        {
            StopCoroutine(m_Timer);
            m_Timer = null;
        }

        m_Timer = _ExperienceTimer();
        StartCoroutine(m_Timer);
    }

    private IEnumerator _ExperienceTimer()
    {
        while(true)
        {
            m_StrBuil.Remove(0, m_StrBuil.Length);
            m_StrBuil.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_Timespan.Hours + m_Timespan.Days * 24, m_Timespan.Minutes, m_Timespan.Seconds);
            m_LabelExperienceTime.text = m_StrBuil.ToString();

            // The label is written before this check, so the final pass shows 00:00:00 and then
            // ends.
            if (m_Timespan.TotalSeconds <= 0)
            {
                m_Timespan = System.TimeSpan.Zero;
                m_StrBuil.Remove(0, m_StrBuil.Length);
                m_StrBuil.AppendFormat("{0:D2}:{1:D2}:{2:D2}", m_Timespan.Hours, m_Timespan.Minutes, m_Timespan.Seconds);
                m_LabelExperienceTime.text = m_StrBuil.ToString();
                yield break;
            }
            yield return Yielders.Get(1f);
            // Each pass subtracts one second after the wait instead of reading the clock again.
            m_Timespan -= System.TimeSpan.FromSeconds(1);
        }
    }

    public void OnEventBuyButton()
    {
        int priceState = CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.PriceBuyCheckPopup((int)GallgUserPriceType.Ruby, m_FreeExperienceInfo.BuyValue, delegate ()
        {
            OnExitButton();
        }
        );

        // A state above 0 skips the confirmation. PriceBuyCheckPopup is given a callback that
        // closes this popup.
        if (priceState <= 0)
        {
            CYNOVIA.Common.Utils.NormalSingleton<UIPopupBuyInfo>.instance.SetPopupBuyInfo(m_HelperData.m_Info.PrefabName, m_HelperData.m_Info.NameTextKey, "Contents_Shop_BuyQuestion", string.Empty,0,
    GallgUtility.GetUIPriceTypeStr((int)GallgUserPriceType.Ruby), m_FreeExperienceInfo.BuyValue,
                delegate ()
                {
                    OnExitButton();
                    // On confirm, closes the popup and sends the helper's ListSN with the HELPER
                    // item type as a buy message.
                    CYNOVIA.Common.Utils.DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_game_event_experience_buy,
                        new DeckUpgradeSendPacket(m_HelperData.m_Data.ListSN, (int)ItemType.HELPER), null);
                });
        }
    }

    public void OnExitButton()
    {
        if (m_Timer != null)
        {
            StopCoroutine(m_Timer);
            m_Timer = null;
        }
        m_GO.SetActive(false);
    }
}

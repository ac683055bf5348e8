/*
 * Drives the game-over popup. It fills in score, gold, box count and the ruby price to continue,
 * then offers an ad button whose meaning depends on InGameManager.m_IngameAdRewardType. The type
 * moves from AdContinue to AdRewardx2 once an ad continue is granted, and from AdRewardx2 to
 * AdRewardx2Complete once the doubled reward is granted; the popup is then refilled without ad or
 * money buttons and without replaying its animation. OnADButtonClick stores a result callback for
 * Unity Ads and a close callback used in the Windows editor and for the AdMob fallback, and both
 * apply the same state change. Showing the popup also reports achievements and leaderboard scores
 * to Google Play.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using System;
using System.Text;

public class UIIngameOver : MonoBehaviour
{
    protected Transform m_Trans;
    protected GameObject m_GO;

    public UILabel m_Label_Result;
    public UILabel m_Label_Score;
    public UILabel m_Label_Gold;
    public UILabel m_Label_Box;
    public UILabel m_Label_ADButton;
    public UILabel m_Label_MoneyButton;
    public UILabel m_Label_Exit;
    public UILabel m_Label_RubyCountFront;
    public UILabel m_Label_RubyCountBack;
    public UILabel m_Label_Ads;

    public UIButton m_Button_AD;
    public UISprite m_Button_NotAD;
    public GameObject m_Button_Continue_Money;
    public GameObject m_Button_Exit;

    private Animator m_Animator;
    private BoxCollider m_ButtonADCollider;
    /// <summary>
    /// Tells whether the ad button takes taps. OnADButtonClick turns it off and SetIngameOverData
    /// turns it back on.
    /// </summary>
    public BoxCollider ButtonADCollider
    {
        get { return m_ButtonADCollider; }
    }

    /// <summary>
    /// Set by OnADButtonClick. The result callback goes to Unity Ads. The close callback runs
    /// directly in the Windows editor, or is handed to AdMob when Unity Ads is not ready.
    /// </summary>
    private Action<UnityEngine.Advertisements.ShowResult> m_AdReultAction;
    private Action m_AdCloseAction;

    /// <summary>
    /// One builder is reused for the score and ruby texts. It is emptied before each use; otherwise
    /// the ruby label would carry the score digits in front.
    /// </summary>
    private StringBuilder m_TempStrBuil = new StringBuilder();
    /// <summary>
    /// Ruby price of a continue. It is set in SetIngameOverData and read in
    /// OnMoneyContinueButtonClick, so the popup must be filled before the money button is used.
    /// </summary>
    private int m_ContinueRubyCount;

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
        // m_Button_AD must be assigned in the Inspector, since its collider is fetched here.
        m_ButtonADCollider = m_Button_AD.GetComponent<BoxCollider>();

        m_Trans = transform;
        m_GO = gameObject;

        // Comes after m_GO is set because SetActive goes through m_GO. The popup stays hidden
        // until SetIngameOverData shows it.
        SetActive(false);
        DontDestroySingleton<UnityAdsManager>.instance.InitializeAction();        
    }

    public void SetIngameOverData(int p_Score, int p_Gold, int p_Box)
    {
        m_TempStrBuil.Remove(0, m_TempStrBuil.Length);
        // "{0:0,0}" groups thousands with the current culture's separator and keeps at least two
        // digits: 1234567 gives "1,234,567" and 5 gives "05".
        m_Label_Score.text = m_TempStrBuil.AppendFormat("{0:0,0}", p_Score).ToString();
        m_Label_Gold.text = p_Gold.ToString();
        m_Label_Box.text = p_Box.ToString();
        m_TempStrBuil.Remove(0, m_TempStrBuil.Length);
        // The price rises by 5 for each earlier ruby continue: a count of 0 costs 5, and a count
        // of 2 costs 15, shown on both labels as "-15".
        m_ContinueRubyCount = (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_RubyContinueCount * 5) + 5;
        m_Label_RubyCountBack.text = m_Label_RubyCountFront.text = m_TempStrBuil.AppendFormat("-{0}", m_ContinueRubyCount).ToString();

        // Re-enabled on every fill because OnADButtonClick turns the collider off after a tap.
        m_Button_AD.enabled = true;
        m_ButtonADCollider.enabled = true;
        m_Button_NotAD.enabled = false;

        // When an ad is ready, the label names the offer for the current type. Any other type,
        // AdRewardx2Complete included, hides the ad and money buttons and moves Exit to (0, -58,
        // 0) so it stands alone.
        if (DontDestroySingleton<UnityAdsManager>.instance.IsAdsViewReady())
        {
            if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
            {
                m_Label_Ads.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_ADContinue");
            }
            else if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdRewardx2)
            {
                m_Label_Ads.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_Reward2");
            }
            else
            {
                m_Button_AD.gameObject.SetActive(false);
                m_Button_Continue_Money.SetActive(false);
                m_Button_Exit.transform.localPosition = new Vector3(0, -58, 0);
            }
        }
        else
        {
            // Without a ready Unity Ads view, the button still offers the current reward, because
            // OnADButtonClick then falls back to AdMob. Only the completed state hides the
            // buttons.
            if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdRewardx2Complete)
            {
                m_Button_AD.gameObject.SetActive(false);
                m_Button_Continue_Money.SetActive(false);
                m_Button_Exit.transform.localPosition = new Vector3(0, -58, 0);
            }
            else
            {
                if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
                {
                    m_Label_Ads.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_ADContinue");
                }
                else if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdRewardx2)
                {
                    m_Label_Ads.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Gameover_Reward2");
                }
            }
        }

        SetActive(true);

        // The refill after the doubled reward runs in AdRewardx2Complete. In that state the
        // animation is stopped rather than replayed, and achievements and scores are not sent
        // again.
        if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType != IngameAdRewardType.AdRewardx2Complete)
        {
            SocialAchievemenetGoogleSend();
            m_Animator.Play("GameOver");
        }
        else
        {
            m_Animator.Stop();
        }
    }

    public void SetActive(bool p_Active)
    {
        m_GO.SetActive(p_Active);
    }

    public void OnADButtonClick()
    {
        // For AdContinue, closing the ad grants the continue and moves the type to AdRewardx2, so
        // the next game over offers the doubled reward instead.
        if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdContinue)
        {
            m_AdReultAction = ADContinueShowResult;
            m_AdCloseAction = () =>
            {
                NormalSingleton<UiIngameController>.instance.m_UIIngameOver.SetActive(false);
                NormalSingleton<InGameManager>.instance.m_IngameAdRewardType = IngameAdRewardType.AdRewardx2;
                NormalSingleton<InGameManager>.instance.ContinueGameStart();

                DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount, null);
            };
        }
        else if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdRewardx2)
        {
            m_AdReultAction = ADRewardX2ShowResult;
            m_AdCloseAction = () =>
            {
                // Checked again at close time, so the doubling runs only while the type is still
                // AdRewardx2. The type is switched before the refill so that SetIngameOverData
                // shows the completed layout.
                if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdRewardx2)
                {
                    NormalSingleton<InGameManager>.instance.m_IngameAdRewardType = IngameAdRewardType.AdRewardx2Complete;
                    DontDestroySingleton<InGameDataManager>.instance.AdRewardX2Data(2);

                    Ingame_Infomation_Data data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
                    NormalSingleton<UiIngameController>.instance.m_UIIngameOver.SetIngameOverData(data.m_Score, data.m_Gold, data.m_ItemBox);

                    DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount, null);
                }
            };
        }
        
        // In the Windows editor no ad is shown; the close callback runs at once, as if an ad had
        // been watched.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (m_AdCloseAction != null)
            {
                m_AdCloseAction();
            }
        }
        else
        {
            // Unity Ads is preferred and reports through the result callback. Otherwise AdMob
            // receives the close callback, which applies the same outcome.
            if (DontDestroySingleton<UnityAdsManager>.instance.IsAdsViewReady())
            {
                DontDestroySingleton<UnityAdsManager>.instance.ShowRewardedAd(m_AdReultAction);
            }
            else
            {
                DontDestroySingleton<GoogleAdmobManager>.instance.SetRewardAction(m_AdCloseAction);
                DontDestroySingleton<GoogleAdmobManager>.instance.RewardShow();
            }
        }
        
        // Blocks repeated taps while the ad is up; SetIngameOverData re-enables the collider.
        m_ButtonADCollider.enabled = false;
    }

    public void OnMoneyContinueButtonClick()
    {
        int p_Ruby = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserGameData.Cash;

        // With too few rubies, only a one-button notice appears. Otherwise a two-button confirm
        // shows the price in the localized text. Only its confirm callback sends the cash-continue
        // message, and no ruby balance is changed in this class.
        if (p_Ruby < m_ContinueRubyCount)
        {
            NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, 
                DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), 
                DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Ingame_NoRuby"), null, null);
        }
        else
        {
            NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button2, 
                DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), 
                string.Format(DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Ingame_3Ruby"), m_ContinueRubyCount), () =>
            {
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_ingame_cash_continue, null, null);
            }, null);
        }
    }

    public void OnExitButtonClick()
    {
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_exit, null, null);
    }

    /// <summary>
    /// Only Finished grants anything. It mirrors the AdContinue close callback: it moves the type
    /// to AdRewardx2, restarts play, counts the ad view and hides the popup. Skipped and Failed
    /// only log, and the popup stays as it is.
    /// </summary>
    public void ADContinueShowResult(UnityEngine.Advertisements.ShowResult p_Result)
    {
        switch(p_Result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                {
                    NormalSingleton<InGameManager>.instance.m_IngameAdRewardType = IngameAdRewardType.AdRewardx2;
                    NormalSingleton<InGameManager>.instance.ContinueGameStart();

                    DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount, null);
                    SetActive(false);
                    break;
                }
            case UnityEngine.Advertisements.ShowResult.Skipped:
                {
                    UnityEngine.Debug.Log("The ad was skipped before reaching the end.");
                    break;
                }

            case UnityEngine.Advertisements.ShowResult.Failed:
                {
                    UnityEngine.Debug.LogError("The ad failed to be shown.");
                    break;
                }
        }
    }

    /// <summary>
    /// Finished mirrors the AdRewardx2 close callback, including its state guard; Skipped and
    /// Failed do nothing.
    /// </summary>
    public void ADRewardX2ShowResult(UnityEngine.Advertisements.ShowResult p_Result)
    {
        switch (p_Result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                {
                    if (NormalSingleton<InGameManager>.instance.m_IngameAdRewardType == IngameAdRewardType.AdRewardx2)
                    {
                        NormalSingleton<InGameManager>.instance.m_IngameAdRewardType = IngameAdRewardType.AdRewardx2Complete;
                        DontDestroySingleton<InGameDataManager>.instance.AdRewardX2Data(2);

                        Ingame_Infomation_Data data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
                        // Refills with the updated data. Since the type is now AdRewardx2Complete,
                        // this hides the ad and money buttons and skips the animation and
                        // achievements.
                        SetIngameOverData(data.m_Score, data.m_Gold, data.m_ItemBox);

                        DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_advertisement_accumulatecount, null);
                    }
                    break;
                }
            case UnityEngine.Advertisements.ShowResult.Skipped:
                {
                    break;
                }

            case UnityEngine.Advertisements.ShowResult.Failed:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Sends each accumulated count to every tier of its achievement, passing the same number to
    /// each tier.
    /// </summary>
    private void SocialAchievemenetGoogleSend()
    {
        GooglePlayManager p_Social = DontDestroySingleton<GooglePlayManager>.instance;

        Ingame_Infomation_Data m_Data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;

        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUG_1", m_Data.m_Social_BugAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUG_2", m_Data.m_Social_BugAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUG_3", m_Data.m_Social_BugAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUG_4", m_Data.m_Social_BugAccumulateCount);

        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BLOWFLY_1", m_Data.m_Social_BlowFlyAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BLOWFLY_2", m_Data.m_Social_BlowFlyAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BLOWFLY_3", m_Data.m_Social_BlowFlyAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BLOWFLY_4", m_Data.m_Social_BlowFlyAccumulateCount);

        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BEETLE_1", m_Data.m_Social_BeetleAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BEETLE_2", m_Data.m_Social_BeetleAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BEETLE_3", m_Data.m_Social_BeetleAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BEETLE_4", m_Data.m_Social_BeetleAccumulateCount);

        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUGKING_1", m_Data.m_Social_BugKingAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUGKING_2", m_Data.m_Social_BugKingAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUGKING_3", m_Data.m_Social_BugKingAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BUGKING_4", m_Data.m_Social_BugKingAccumulateCount);

        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BOSS_1", m_Data.m_Social_BossAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_BOSS_2", m_Data.m_Social_BossAccumulateCount);

        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_ITEMBOX_1", m_Data.m_Social_ItemBoxAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_ITEMBOX_2", m_Data.m_Social_ItemBoxAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_ITEMBOX_3", m_Data.m_Social_ItemBoxAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_ITEMBOX_4", m_Data.m_Social_ItemBoxAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_ITEMBOX_5", m_Data.m_Social_ItemBoxAccumulateCount);
        p_Social.SetIncenmentAchievement("ACHIEVEMENT_ID_ITEMBOX_6", m_Data.m_Social_ItemBoxAccumulateCount);

        // Runs only after every increment above has been read from m_Data. The stage achievements
        // and the leaderboard score follow.
        DontDestroySingleton<InGameDataManager>.instance.InitSocialAchievementData();
        SetStageAchievementGoogle();

        // Only story and boss modes post a score; other modes post nothing.
        if(m_Data.m_IngameType == IngameType.StoryMode)
        {
            p_Social.SetLeaderBoardData("LEADERBOARD_ID_STORY_MODE", m_Data.m_Score);
        }
        else if(m_Data.m_IngameType == IngameType.BossMode)
        {
            p_Social.SetLeaderBoardData("LEADERBOARD_ID_BOSS_MODE", m_Data.m_Score);
        }
    }

    /// <summary>
    /// Each threshold is checked on its own: 35 stages unlock the 10, 20 and 30 ids, and 100 stages
    /// unlock all nine.
    /// </summary>
    private void SetStageAchievementGoogle()
    {
        GooglePlayManager p_Google = DontDestroySingleton<GooglePlayManager>.instance;

        int m_AccumulateStageNumber = NormalSingleton<StageManager>.instance.AccumelageStageNumber;

        if (m_AccumulateStageNumber >= 10) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_10"); }
        if (m_AccumulateStageNumber >= 20) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_20"); }
        if (m_AccumulateStageNumber >= 30) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_30"); }
        if (m_AccumulateStageNumber >= 40) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_40"); }
        if (m_AccumulateStageNumber >= 50) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_50"); }
        if (m_AccumulateStageNumber >= 60) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_60"); }
        if (m_AccumulateStageNumber >= 70) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_70"); }
        if (m_AccumulateStageNumber >= 80) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_80"); }
        if (m_AccumulateStageNumber >= 100) { p_Google.SetNormalAchievement("ACHIEVEMENT_ID_STAGE_100"); }
    }
}

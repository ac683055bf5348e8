/*
 * Maps error result codes from the reply handlers to popups. Each handler picks a popup type, a
 * localized title and message, and an optional button action for the codes it knows, stores them
 * in shared fields and sets m_IsErrorCode. SetErrorPopupInfoAction then passes those fields to
 * UIPopupInfo. Unknown codes set the flag to false and show nothing here, so they get only the
 * shared handling in ServerResponseErrorCode. Handlers with empty switches do nothing for any
 * code.
 */
using UnityEngine;
using ArabicSupport;
using CYNOVIA.Common.Utils;

public partial class ServerManager
{
    /// <summary>
    /// Button action for the next popup; null shows the popup with no action.
    /// </summary>
    UIPopupInfo.ButtonHandler m_ErrorAction;
    /// <summary>
    /// Title and message, localized through m_TextLocalManager just before the popup is shown.
    /// </summary>
    string m_ErrorTitleStr;
    string m_ErrorMessageStr;
    UIPopupInfo.PopupInfoType m_PopupType;
    /// <summary>
    /// Set by every handler that has a default branch; true means the fields above were just filled
    /// for this code.
    /// </summary>
    bool m_IsErrorCode;

    /// <summary>
    /// Shows the popup from the shared fields, so each handler must fill all four fields before
    /// calling it.
    /// </summary>
    void SetErrorPopupInfoAction()
    {
        NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(m_PopupType, m_ErrorTitleStr, m_ErrorMessageStr, m_ErrorAction, null);
    }

    /// <summary>
    /// State check errors only get the shared handling.
    /// </summary>
    void OnServerStateErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {

        }
    }

    /// <summary>
    /// Code 102 shows a one-button popup whose action quits; other codes show nothing here.
    /// </summary>
    void OnLoginErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 102:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Error");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Errorcode_999");
                    // Method group conversion: the button calls Application.Quit directly.
                    m_ErrorAction = Application.Quit;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    /// <summary>
    /// Codes 104 and 105 show notices whose action clears the nickname field and selects it, so the
    /// player can type again.
    /// </summary>
    void OnNickNameErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 104:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Errorcode_104");
                    // The same action is built for both codes; only the message key differs.
                    m_ErrorAction = () =>
                    {
                        NormalSingleton<UIPopupSingleInputField>.instance.m_UserNameInput.isSelected = true;
                        NormalSingleton<UIPopupSingleInputField>.instance.m_UserNameInput.value = string.Empty;
                    };
                    m_IsErrorCode = true;
                }
                break;
            case 105:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Errorcode_105");
                    m_ErrorAction = () =>
                    {
                        NormalSingleton<UIPopupSingleInputField>.instance.m_UserNameInput.isSelected = true;
                        NormalSingleton<UIPopupSingleInputField>.instance.m_UserNameInput.value = string.Empty;
                    };
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    /// <summary>
    /// Codes 114 and 999 are listed but do nothing, so user data errors only get the shared
    /// handling.
    /// </summary>
    void OnUserDataErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 114:
                break;
            case 999:
                break;
        }
    }

    /// <summary>
    /// Game data errors only get the shared handling.
    /// </summary>
    void OnGameDataErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 999:
                break;
        }
    }

    /// <summary>
    /// Handles game start errors. For code 322 in the lobby, the message joins two texts on two
    /// lines, and the action returns from an open planet view to the battle screen and reloads user
    /// data. In the game scene, only the end text is shown, with no action. Code 323 shows a
    /// two-button energy shortage notice with no action.
    /// </summary>
    void OnGameStartErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 322:
                if (string.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene"))
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    // For example, the two localized lines are joined with a newline between them.
                    m_ErrorMessageStr = string.Format("{0}\n{1}", m_TextLocalManager.GetLocalizeText("Event_ExperienceEnd"), m_TextLocalManager.GetLocalizeText("Event_ChangeDeck"));
                    m_ErrorAction = () =>
                    {
                        // With the planet screen open, it and its popup are hidden and the battle
                        // screen and main menu are shown, as well as reloading user data.
                        if (NormalSingleton<UIPlanet>.instance.isActiveAndEnabled)
                        {
                            NormalSingleton<UIBattle>.instance.m_GO.SetActive(true);
                            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);
                            NormalSingleton<UIMainMenu>.instance.m_GO.SetActive(true);
                            NormalSingleton<UIPopupPlanet>.instance.m_GO.SetActive(false);
                            NormalSingleton<UIPlanet>.instance.m_GO.SetActive(false);
                            DontDestroySingleton<GoogleAdmobManager>.instance.BannerActive(false);
                        }
                        else
                        {
                            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);
                        }
                    };
                }
                else if (string.Equals(GallgUtility.GetCurrentSceneName(), "IngameScene"))
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Event_ExperienceEnd");
                    m_ErrorAction = null;
                }

                // The flag is set after the scene checks, for both scene branches.
                m_IsErrorCode = true;
                break;
            case 323:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button2;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Shop_LackEnergy");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    /// <summary>
    /// Game end errors only get the shared handling and the indicator hide done in OnGameEndResult.
    /// </summary>
    void OnGameEndErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {

        }
    }

    void OnGamePauseEndErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
        }
    }

    /// <summary>
    /// Error handler for the continue purchase. It shares its name with the reply handler but takes
    /// an int. Code 303 shows a notice that there are not enough rubies.
    /// </summary>
    void OnGameCashContinueResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 303:
                m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Ingame_NoRuby");
                m_ErrorAction = null;
                m_IsErrorCode = true;
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    void OnRankErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnRankRewardErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameMissionListErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameMissionRewardErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameMissionBoxRewardErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    /// <summary>
    /// Shop purchase errors. Code 303 is a two-button notice about lacking gold, whose action opens
    /// the shop on its gold tab and switches the main menu first when the shop is closed. Code 305
    /// says the item cannot be bought.
    /// </summary>
    void OnGameShopBuyItemErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 303:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button2;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Shop_Lackgold");
                    m_ErrorAction = () =>
                    {
                        if (!NormalSingleton<UIShop>.instance.isActiveAndEnabled)
                        {
                            NormalSingleton<UIMainMenu>.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Shop);
                        }
                        NormalSingleton<UIShop>.instance.ForceShopMoneyToggle(UIShop.ShopMoneyType.Gold);
                    };
                    m_IsErrorCode = true;
                }
                break;
            case 305:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Shop_UnableBuy");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    /// <summary>
    /// Codes 307 and 308 share Contents_Shop_Message01, and code 320 uses Contents_Shop_Message02;
    /// none of them has an action.
    /// </summary>
    void OnGameShopCashRefreshItemErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 307:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Shop_Message01");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            case 308:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Shop_Message01");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            case 320:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Shop_Message02");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    void OnGameShopTimeRefreshItemErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameShopChipUpgradeErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameDeckUpgradeErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
			
        }
    }

    /// <summary>
    /// Code 322 during equip shows the experience-ended notice with no action.
    /// </summary>
    void OnGameDeckEquipSendErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 322:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Event_ExperienceEnd");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    void OnGameDeckClearSendErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {

        }
    }

    /// <summary>
    /// Code 301 shows a one-button notice with no action.
    /// </summary>
    void OnGameMaxlevelRewardErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 301:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Popup_Username_NotUse");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    void OnGameItemBoxRewardErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameInappPaymentServerErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameInappPaymentCompleteErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    /// <summary>
    /// Codes 317, 318 and 319 each show their own coupon message. Each action clears the coupon
    /// field and selects it again.
    /// </summary>
    void OnGameCouponRewardCompleteErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 317:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Errorcode_Coupon01");
                    m_ErrorAction = () =>
                    {
                        NormalSingleton<UIPopupSetting>.instance.m_CouponInput.isSelected = true;
                        NormalSingleton<UIPopupSetting>.instance.m_CouponInput.value = string.Empty;
                    };
                    m_IsErrorCode = true;
                }
                break;
            case 318:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Errorcode_Coupon02");
                    m_ErrorAction = () =>
                    {
                        NormalSingleton<UIPopupSetting>.instance.m_CouponInput.isSelected = true;
                        NormalSingleton<UIPopupSetting>.instance.m_CouponInput.value = string.Empty;
                    };
                    m_IsErrorCode = true;
                }
                break;
            case 319:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Errorcode_Coupon03");
                    m_ErrorAction = () =>
                    {
                        NormalSingleton<UIPopupSetting>.instance.m_CouponInput.isSelected = true;
                        NormalSingleton<UIPopupSetting>.instance.m_CouponInput.value = string.Empty;
                    };
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    void OnGameTutorialCompleteErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameFaceBookFriendsListErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameFaceBookActionErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameSocialLoginLogoutErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameNoticeStatusErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameEventExperienceSendErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameEventExperienceBuyErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameEventExperienceConfirmErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGamePlanetStaminaBuyErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGamePlanetStaminaChargeErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    /// <summary>
    /// Code 304 shows the cannot-buy notice for boosters.
    /// </summary>
    void OnGameBoosterItemBuyErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            case 304:
                {
                    m_PopupType = UIPopupInfo.PopupInfoType.Button1;
                    m_ErrorTitleStr = m_TextLocalManager.GetLocalizeText("Popup_Title_Notice");
                    m_ErrorMessageStr = m_TextLocalManager.GetLocalizeText("Contents_Shop_UnableBuy");
                    m_ErrorAction = null;
                    m_IsErrorCode = true;
                }
                break;
            default:
                m_IsErrorCode = false;
                break;
        }
        if (m_IsErrorCode)
        {
            SetErrorPopupInfoAction();
        }
    }

    /// <summary>
    /// Compose errors only get the shared handling.
    /// </summary>
    void OnGameComposeErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    void OnGameHonorRankListErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }

    /// <summary>
    /// Hall of fame message errors only get the shared handling; the cached list is left unchanged.
    /// </summary>
    void OnGameHonorRankMessageErrorResult(int p_ResultError)
    {
        switch (p_ResultError)
        {
            
        }
    }
}

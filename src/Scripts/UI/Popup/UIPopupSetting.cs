/*
 * Drives the settings popup: music and sound-effect toggles saved to local data, the language
 * picker, Facebook and Google Play connection buttons, coupon entry and policy pages. InitSetting
 * runs at Awake and fills every control from stored data and the login data, so both must be ready
 * before this object wakes. Toggle handlers act only for the toggle being switched on, and they
 * map its array index to off (0) or on (1). A language change asks for confirmation. On OK it
 * saves the choice and restarts from the logo scene.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class UIPopupSetting : UiBaseObject<UIPopupSetting>
{
  public UIToggle[] m_MusicToggleArr;
  public UIToggle[] m_SfxToggleArr;
  public UIPopupList m_LanguagePopupList;
  public UIButton m_CreaditsButton;
  public UIButton m_FaceBookButton;
  public UIButton m_SnsCenterButton;
  public UIButton m_PrivaceButton;
  public UIButton m_TeamsOfServiceButton;
  public UIButton m_CouponButton;
  public UIInput m_CouponInput;
  public UILabel m_CouponLabel;
  public UILabel m_PlayerIDLabel;
  public UILabel m_LanguageLabel;
  public UILabel m_FaceBookConnectedLabel;
  public UILabel m_SnsCenterTitleLabel;
  public UILabel m_SnsCenterConnectedLabel;
  public UISprite m_SnsCenterTitleSprite;

  /// <summary>
  /// Google Play login state, cached by OnSnsCenterConnectedCheck(true). The SNS button reads it to
  /// choose between login and logout.
  /// </summary>
  private bool m_SocialCenterConnected;
  /// <summary>
  /// Position of the chosen language in the popup list, read later by the confirm callback.
  /// </summary>
  private int m_PopupIdx;
  private string m_SelectLanguageStr = string.Empty;
  /// <summary>
  /// The language in effect when the popup was built. It is restored if a change is cancelled.
  /// </summary>
  private string m_CurrntLanguageStr = string.Empty;
  private string m_NotFocusText = string.Empty;

  protected override void __Awake()
  {
    Init();
  }

  public override void Init()
  {
    InitSetting();
    m_GO.SetActive(false);
  }

  private void InitSetting()
  {
    m_PlayerIDLabel.text = DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN.ToString();

    m_LanguagePopupList.Clear();

    // Items are added in m_UserLanguageArr order. OnChangeLanguagePopupList relies on this to map
    // a list index back to a language.
    for (int i = 0; i < GallgDefine.m_UserLanguageArr.Length; i++)
    {
      m_LanguagePopupList.AddItem(GallgUtility.GetLocalLanguagePopuptext(GallgDefine.m_UserLanguageArr[i]));
    }

    string l_System = game_local_data.get_local_data_string(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Language));

    // If no language is saved, English is used.
    if (string.IsNullOrEmpty(l_System))
    {
      l_System = SystemLanguage.English.ToString();
    }

    string l_GetLanguage = GallgUtility.GetLocalLanguagePopuptext(GallgUtility.GetStringToSystemLanguage(l_System));

    m_SelectLanguageStr = l_GetLanguage;
    m_CurrntLanguageStr = l_GetLanguage;
    m_LanguagePopupList.value = l_GetLanguage;

    m_LanguageLabel.text = l_GetLanguage;

    int l_MusicCheck = game_local_data.get_local_data_int(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Music));

    // The stored 0 or 1 is used directly as the toggle index, which matches the handlers, where
    // index 0 means off.
    m_MusicToggleArr[l_MusicCheck].value = true;

    int l_SfxCheck = game_local_data.get_local_data_int(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Sfx));

    m_SfxToggleArr[l_SfxCheck].value = true;

    OnFacebookConnectedCheck(true);

    m_SnsCenterTitleLabel.text = "Google Play";
    m_SnsCenterTitleSprite.spriteName = "Ui_Icon_Google";
    OnSnsCenterConnectedCheck(true);

    m_NotFocusText = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Setting_Coupon");
  }

  public void OpenSettingPopup()
  {
    this.m_GO.SetActive(true);
  }

  public void OnChangedMusicToggle()
  {
    UIToggle l_Toggle = UIToggle.current;

    // Both the toggle turning off and the one turning on may call this. Only the one that is now
    // on is handled.
    if (!l_Toggle.value)
    {
      return;
    }

    for (int i = 0; i < m_MusicToggleArr.Length; i++)
    {
      if (m_MusicToggleArr[i] == l_Toggle)
      {
        // Index 0 turns music off, and any higher index turns it on.
        OnMusicOnOff(i > 0);
      }
    }
  }

  public void OnChangedSfxToggle()
  {
    UIToggle l_Toggle = UIToggle.current;

    if (!l_Toggle.value)
    {
      return;
    }

    for (int i = 0; i < m_SfxToggleArr.Length; i++)
    {
      if (m_SfxToggleArr[i] == l_Toggle)
      {
        OnSfxOnOff(i > 0);
      }
    }
  }

  public void OnFacebookConnectedCheck(bool p_Check)
  {
    // false sets the Disconnected label without asking the Facebook manager.
    if (p_Check)
    {
      if (DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
      {
        m_FaceBookConnectedLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Connected.ToString());
      }
      else
      {
        m_FaceBookConnectedLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Disconnected.ToString());
      }
    }
    else
    {
      m_FaceBookConnectedLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Disconnected.ToString());
    }
  }

  public void OnSnsCenterConnectedCheck(bool p_Check)
  {
    if (p_Check)
    {
      // Updates the cached flag as well as the label.
      m_SocialCenterConnected = DontDestroySingleton<GooglePlayManager>.instance.IsLogin();
      if (!m_SocialCenterConnected)
      {
        m_SnsCenterConnectedLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Disconnected.ToString());
      }
      else
      {
        m_SnsCenterConnectedLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Connected.ToString());
      }
    }
    else
    {
      m_SnsCenterConnectedLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Setting_Btn_Disconnected.ToString());
    }
  }

  public void OnCreditsButtonClick()
  {
    NormalSingleton<UIPopupCredits>.instance.OpenCredits();
  }

  /// <summary>
  /// Logs in or out depending on the current Facebook state. This method does not refresh the
  /// connected label.
  /// </summary>
  public void OnFackBookButtonClick()
  {
    if (!DontDestroySingleton<FaceBookManager>.instance.IsFBLogin())
    {
      DontDestroySingleton<FaceBookManager>.instance.FBLogin(null);
    }
    else
    {
      DontDestroySingleton<FaceBookManager>.instance.LogOut();
    }
  }

  public void OnSnsCenterButtonClick()
  {
    if (!m_SocialCenterConnected)
    {
      // The callback runs after the login attempt. Only on success does it refresh the label and
      // send the social login message with the platform user id and the device id.
      DontDestroySingleton<GooglePlayManager>.instance.LoginGooglePlayAction((bool p_Success) =>
    {
      if (p_Success)
      {
        OnSnsCenterConnectedCheck(true);
        DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_Social_LoginLogout, new SocialLoginLogoutRequestPacket(Social.localUser.id, GallgUtility.GetDeviceID()), null);
      }
    });
    }
    else
    {
      // Logout leaves m_SocialCenterConnected and the label as they are until
      // OnSnsCenterConnectedCheck(true) runs again.
      DontDestroySingleton<GooglePlayManager>.instance.LogoutGooglePlay();
    }
  }

  public void OnPrivaceButtonClick()
  {
    Application.OpenURL("http://studio.example/info/private_info/galaxybug");
  }

  public void OnServiceButtonClick()
  {
    Application.OpenURL("http://studio.example/info/access_terms/galaxybug");
  }

  public void OnButtonOKClick()
  {
    // 쿠폰 내역 잘못 입력했다면 다시 입력 시키도록 안내
    if (string.IsNullOrEmpty(m_CouponInput.value))
    {
      // Confirming the notice clears the field and puts the focus back in it.
      NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1,
                                                         DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Title_Notice"),
                                                         DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Popup_Setting_Coupon"),
                                                         () => { m_CouponInput.value = string.Empty; m_CouponInput.isSelected = true; });
    }
    else
    {
      // Non-empty text is sent unchanged through the message manager, and the field is cleared at
      // once, before any reply.
      DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_coupon_reward_send, m_CouponInput.value, null);
      m_CouponInput.value = string.Empty;
    }
  }

  public void OnButtonCancelClick()
  {
    m_GO.SetActive(false);
  }

  /// <summary>
  /// Saves 1 or 0 under the Music key and sends the same value to the sound manager, so the toggle
  /// index read at startup matches.
  /// </summary>
  private void OnMusicOnOff(bool p_bool)
  {
    if (p_bool)
    {
      game_local_data.set_local_data_int(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Music), 1);
      DontDestroySingleton<GalaxySoundManager>.instance.MusicOnOff(1);
    }
    else
    {
      game_local_data.set_local_data_int(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Music), 0);
      DontDestroySingleton<GalaxySoundManager>.instance.MusicOnOff(0);
    }
  }

  /// <summary>
  /// Works like OnMusicOnOff, but for the Sfx key.
  /// </summary>
  private void OnSfxOnOff(bool p_bool)
  {
    if (p_bool)
    {
      game_local_data.set_local_data_int(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Sfx), 1);
      DontDestroySingleton<GalaxySoundManager>.instance.SfxOnOff(1);
    }
    else
    {
      game_local_data.set_local_data_int(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Sfx), 0);
      DontDestroySingleton<GalaxySoundManager>.instance.SfxOnOff(0);
    }
  }

  public void OnChangeLanguagePopupList()
  {
    // Returns when the selection equals the last one handled, for example after the cancel branch
    // writes m_CurrntLanguageStr back into the list.
    if (m_SelectLanguageStr == m_LanguagePopupList.value)
    {
      return;
    }

    m_SelectLanguageStr = m_LanguagePopupList.value;
    TextLocalizeManager l_TextManager = DontDestroySingleton<TextLocalizeManager>.instance;
    // This index into items is valid for m_UserLanguageArr because InitSetting gives both the same
    // order.
    m_PopupIdx = m_LanguagePopupList.items.IndexOf(m_LanguagePopupList.value);

    NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button2,
                                                       l_TextManager.GetLocalizeText(TextKeyType.Popup_Setting_Language),
                                                       l_TextManager.GetLocalizeText(TextKeyType.Popup_Setting_LanguageMessage),
                                                       () => {
      // Saves, by its string name, the language at the chosen index in m_UserLanguageArr.
      game_local_data.set_local_data_string(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Language), GallgUtility.GetSystemLanguageToString(GallgDefine.m_UserLanguageArr[m_PopupIdx]));

      // 추가적인 외국어 사용 시 그 언어의 폰트를 각각의 버튼에 추가해 줘야하는 문제가 발생하여 언어 변경 시 다시 레벨을 로드하는 방식으로 변경
      DontDestroySingleton<data_manager>.instance.m_LobbyPageType = LobbyPageType.Lobby_Page;
      DontDestroySingleton<GalaxySoundManager>.instance.StopMusic();// 언어 변경 시 사운드 끊김 수정
      GallgPreafabCacshe.ClearCache();
      SceneManager.LoadScene("LogoScene");
    },
    () => {
      // Cancel sets both the tracked selection and the visible list back to the language in
      // effect.
      m_SelectLanguageStr = m_CurrntLanguageStr;
      m_LanguagePopupList.value = m_CurrntLanguageStr;
    });
  }
}

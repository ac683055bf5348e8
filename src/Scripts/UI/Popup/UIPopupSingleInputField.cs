/*
 * Checks a single user-name input and runs a stored callback when the check passes.
 * SetPopupUserName stores the callback, and OpenPopup shows or hides the popup. OnOkButtonClick
 * calls OnCheckInputField, which reports failures through the shared info popup and returns false.
 */
using CYNOVIA.Common.Utils;
using System.Text;
using UnityEngine;

public class UIPopupSingleInputField : UiBaseObject<UIPopupSingleInputField>
{
  public delegate void m_DelegateFunc();

  public UILabel m_TitleLabel;
  public UILabel m_InputLabel;
  public UIInput m_UserNameInput;

  public UIButton m_OKButton;

  private m_DelegateFunc m_Func;

  protected override void __Awake()
  {
    Init();
  }

  public override void Init()
  {
    this.m_GO.SetActive(false);
  }

  public void SetPopupUserName(string p_Title = "", string p_InputLabel = "", m_DelegateFunc p_Func = null)
  {
    m_Func = p_Func;
  }

  public void OpenPopup(bool p_Active)
  {
    m_GO.SetActive(p_Active);
  }

  public void OnOkButtonClick()
  {
    if (OnCheckInputField())
    {
      // The callback runs only after the check passes. The popup is not hidden here.
      if (m_Func != null)
      {
        m_Func();
      }
    }
  }

  private void InputFieldClear()
  {
    m_UserNameInput.value = string.Empty;
    m_InputLabel.text = string.Empty;
  }

  public bool OnCheckInputField()
  {
    if (string.IsNullOrEmpty(m_UserNameInput.value))
    {
      NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1,
                                                         DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice),
                                                         DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_UserName"),
                                                         () => { InputFieldClear(); m_UserNameInput.isSelected = true; });
      return false;
    }

    // Length is counted in bytes under Encoding.Default, so one character may count as more than
    // one.
    int l_UserNameByteCount = Encoding.Default.GetByteCount(m_UserNameInput.value);
    int l_UserNameMinByte = 0;
    int l_UserNameMaxByte = 0;

    // A Korean system language doubles both limits.
    if (Application.systemLanguage != SystemLanguage.Korean)
    {
      l_UserNameMinByte = 2;
      l_UserNameMaxByte = 12;
    }
    else
    {
      l_UserNameMinByte = 4;
      l_UserNameMaxByte = 24;
    }

    // The minimum is exclusive and the maximum inclusive. Outside Korean, 2 bytes fails, 3 to 12
    // pass and 13 fails. In Korean the accepted range is 5 to 24.
    if (l_UserNameByteCount <= l_UserNameMinByte ||
         l_UserNameByteCount > l_UserNameMaxByte)
    {
      NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1,
                                                         DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice),
                                                         DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Errorcode_105"),
                                                         () => { m_UserNameInput.isSelected = true; });
      return false;
    }

    return true;
  }
}

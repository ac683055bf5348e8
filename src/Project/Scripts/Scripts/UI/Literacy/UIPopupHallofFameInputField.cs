/*
 * Runs a name entry popup that shows a price and holds two callbacks. SetPopupUserName sets the
 * price and callbacks, and OpenPopup only shows or hides the popup. OK runs the stored callback
 * only after OnCheckInputField accepts the text. Cancel runs its callback and then hides the
 * popup.
 */
using UnityEngine;

public class UIPopupHallofFameInputField : UiBaseObject<UIPopupHallofFameInputField>
{
    public UILabel m_InputLabel;
    public UILabel m_PriceLabel;

    public UIInput m_HallofFameInput;

    private m_DelegateFunc m_Func;
    private m_DelegateFunc m_CancelFunc;

    public delegate void m_DelegateFunc();

    protected override void __Awake()
    {
        m_GO.SetActive(false);
    }

    public void SetPopupUserName(int p_Price, m_DelegateFunc p_Func = null,m_DelegateFunc p_CancelFunc = null)
    {
        m_PriceLabel.text = p_Price.ToString();
        m_Func = p_Func;
        m_CancelFunc = p_CancelFunc;
    }

    public void OpenPopup(bool p_Active)
    {
        m_GO.SetActive(p_Active);
    }

    public void OnOkButtonClick()
    {
        // The popup stays open here on both outcomes; closing it is left to m_Func.
        if (OnCheckInputField())
        {
            if (m_Func != null)
                m_Func();
        }
    }

    public void OnCancleButtonClick()
    {
        if (m_CancelFunc != null)
            m_CancelFunc();
        m_GO.SetActive(false);
    }

    private void InputFieldClear()
    {
        m_HallofFameInput.value = string.Empty;
        m_InputLabel.text = string.Empty;
    }

    public bool OnCheckInputField()
    {
        if (string.IsNullOrEmpty(m_HallofFameInput.value))
        {
            // Empty input shows a notice whose OK clears both fields and puts focus back on the
            // input.
            CYNOVIA.Common.Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice),
                CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Contents_Message"),
                delegate () {
                    InputFieldClear();
                    m_HallofFameInput.isSelected = true;
                }
                );
            return false;
        }

        // Length is measured in bytes of the platform default encoding, not in characters.
        int u = System.Text.Encoding.Default.GetByteCount(m_HallofFameInput.value); // default

        int u_Max = 0;
        int other_Max = 0;
        // Korean systems accept more than 6 and up to 40 bytes; other systems accept more than 12
        // and up to 20. For example, outside Korean, 12 bytes is rejected, 13 passes and 21 is
        // rejected.
        if (Application.systemLanguage != SystemLanguage.Korean)
        {
            u_Max = 12;
            other_Max = 20;
        }
        else
        {
            u_Max = 6;
            other_Max = 40;
        }

        if (u <= u_Max || u > other_Max)
        {
            CYNOVIA.Common.Utils.NormalSingleton<UIPopupInfo>.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice),
                CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText("Errorcode_Message"),
                delegate ()
                {
                    m_HallofFameInput.isSelected = true;
                }
                );
            return false;
        }
        return true;
    }
}

/*
 * Drives a shared notice popup with three layouts, chosen by PopupInfoType. Each setter stores the
 * type, switches button groups through ActiveButtonObject, fills the labels, stores its handlers
 * and shows the popup. Each click method runs its stored handler, if there is one, and then hides
 * the popup. Other scripts reach it as a singleton, as the name entry popup does.
 */
using UnityEngine;

public class UIPopupInfo : UiBaseObject<UIPopupInfo>
{
    public enum PopupInfoType
    {
        Button1,
        Button2,
        Button2Price
    }

    /// <summary>
    /// The enum values also serve as indexes into m_ButtonObjectArr and m_PopupInfoTypeObject.
    /// </summary>
    private PopupInfoType m_PopupInfoType;

    public UILabel m_TitleLabel;
    public UILabel m_ContentLabel;

    public UILabel m_PriceLabel;

    public UILabel m_Ok1Label;
    public UILabel m_Ok2Label;
    public UILabel m_CancelLabel;

    public UISprite m_PriceTypeSprite;

    public delegate void ButtonHandler();

    /// <summary>
    /// Each setter replaces only the handlers it takes; the others keep whatever an earlier call
    /// stored.
    /// </summary>
    private ButtonHandler m_OKButtonHandler;
    private ButtonHandler m_CancleButtonHandler;
    private ButtonHandler m_PriceButtonHandler;

    public GameObject[] m_ButtonObjectArr;

    public GameObject[] m_PopupInfoTypeObject;

    protected override void __Awake()
    {
        Init();
    }

    public override void Init()
    {
        m_GO.SetActive(false);
    }

    public void SetPopupInfo(PopupInfoType p_Type, string p_Title = "", string p_Content = "", ButtonHandler p_OkHandler = null, ButtonHandler p_CancleHandler = null)
    {
        m_PopupInfoType = p_Type;
        

        ActiveButtonObject(m_PopupInfoType);

        m_TitleLabel.text = p_Title;
        m_ContentLabel.text = p_Content;
        m_OKButtonHandler = p_OkHandler;
        m_CancleButtonHandler = p_CancleHandler;

        m_GO.SetActive(true);
    }

    public void SetPopupInfoPrice(PopupInfoType p_Type, string p_Title = "", string p_Content = "", ButtonHandler p_PriceHandler = null, 
        ButtonHandler p_CancleHandler = null, int p_PriceValue = 0, int p_PriceType = 0)
    {
        m_PopupInfoType = p_Type;


        ActiveButtonObject(m_PopupInfoType);

        m_TitleLabel.text = p_Title;
        m_ContentLabel.text = p_Content;
        m_PriceButtonHandler = p_PriceHandler;
        m_CancleButtonHandler = p_CancleHandler;
        m_PriceLabel.text = p_PriceValue.ToString();
        // The sprite name comes from GallgUtility for the given price type number.
        m_PriceTypeSprite.spriteName = GallgUtility.GetUIPriceTypeStr(p_PriceType);

        m_GO.SetActive(true);
    }

    public void SetPopupErrorInfo(PopupInfoType p_Type, string p_Title = "", string p_Content = "", string p_Ok1 = "", string p_Ok2 = "", string p_Cancle = "", ButtonHandler p_OkHandler = null, ButtonHandler p_CancleHandler = null)
    {
        m_PopupInfoType = p_Type;


        ActiveButtonObject(m_PopupInfoType);

        m_TitleLabel.text = p_Title;
        m_ContentLabel.text = p_Content;
        // The error variant also relabels all three buttons.
        m_Ok1Label.text = p_Ok1;
        m_Ok2Label.text = p_Ok2;
        m_CancelLabel.text = p_Cancle;
        m_OKButtonHandler = p_OkHandler;
        m_CancleButtonHandler = p_CancleHandler;

        m_GO.SetActive(true);
    }

    private void ActiveButtonObject(PopupInfoType p_Type)
    {
        // Button1 shows group 0 and hides group 1. Every other type shows group 1 and then picks a
        // sub-object: index 0 for Button2, index 1 for Button2Price. Both arrays need at least two
        // entries.
        if (p_Type.Equals(PopupInfoType.Button1))
        {
            m_ButtonObjectArr[(int)PopupInfoType.Button1].SetActive(true);
            m_ButtonObjectArr[(int)PopupInfoType.Button2].SetActive(false);
        }
        else
        {
            m_ButtonObjectArr[(int)PopupInfoType.Button1].SetActive(false);
            m_ButtonObjectArr[(int)PopupInfoType.Button2].SetActive(true);
            if (p_Type == PopupInfoType.Button2)
            {
                m_PopupInfoTypeObject[(int)PopupInfoType.Button1].SetActive(true);
                m_PopupInfoTypeObject[(int)PopupInfoType.Button2].SetActive(false);
            }
            else if (p_Type == PopupInfoType.Button2Price)
            {
                m_PopupInfoTypeObject[(int)PopupInfoType.Button1].SetActive(false);
                m_PopupInfoTypeObject[(int)PopupInfoType.Button2].SetActive(true);
            }
        }
    }

    public void OnButtonOKClick()
    {
        // The handler runs before the hide, so a handler that reopens this popup through a setter
        // is hidden again right afterwards.
        if (m_OKButtonHandler != null)
            m_OKButtonHandler();

        m_GO.SetActive(false);
    }

    public void OnButtonCancelClick()
    {
        if(m_CancleButtonHandler != null)
        {
            m_CancleButtonHandler();
        }
        m_GO.SetActive(false);
    }

    public void OnButtonPriceClick()
    {
        if (m_PriceButtonHandler != null)
        {
            m_PriceButtonHandler();
        }
        m_GO.SetActive(false);
    }
}

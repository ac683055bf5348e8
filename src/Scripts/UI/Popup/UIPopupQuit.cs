/*
 * Shows a quit confirmation with a caller-supplied title, body and optional OK and Cancel
 * callbacks. Each button runs its callback, if there is one, and then hides the popup.
 */
using UnityEngine;

public class UIPopupQuit : UiBaseObject<UIPopupQuit>
{
  public delegate void ButtonHandler();

  public UILabel m_TitleLabel;
  public UILabel m_ContentLabel;

  private ButtonHandler m_OKButtonHandler;
  private ButtonHandler m_CancleButtonHandler;

  protected override void __Awake()
  {
    Init();
  }

  public override void Init()
  {
    this.m_GO.SetActive(false);
  }

  public void SetPopupQuit(string p_Title = "", string p_Content = "", ButtonHandler p_OkHandler = null, ButtonHandler p_CancleHandler = null)
  {
    m_TitleLabel.text = p_Title;
    m_ContentLabel.text = p_Content;

    m_OKButtonHandler = p_OkHandler;
    m_CancleButtonHandler = p_CancleHandler;

    this.m_GO.SetActive(true);
  }

  public void OnButtonOKClick()
  {
    if (m_OKButtonHandler != null)
    {
      m_OKButtonHandler();
    }

    // Hiding comes after the callback, so a callback that reopens this popup sees it closed again
    // at once.
    m_GO.SetActive(false);
  }

  public void OnButtonCancelClick()
  {
    if (m_CancleButtonHandler != null)
    {
      m_CancleButtonHandler();
    }

    m_GO.SetActive(false);
  }
}

/// <summary>
/// Popup that starts hidden and is shown or hidden by its open and exit buttons.
/// </summary>
public class UIPopupRankBadge : UiBaseObject<UIPopupRankBadge>
{
  protected override void __Awake()
  {
    this.Init();
  }

  public override void Init()
  {
    m_GO.SetActive(false);
  }

  public void OpenPopupRankBadge()
  {
    m_GO.SetActive(true);
  }

  public void OnExitButtonClick()
  {
    m_GO.SetActive(false);
  }
}

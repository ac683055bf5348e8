/*
 * Shows a synthesis result card: a target sprite, a localized name, type and class, a level number
 * and a row of machine sprites. When OK closes the card, it runs an optional action.
 */
using CYNOVIA.Common.Utils;
using System;

public class UIPopupSynthesis : UiBaseObject<UIPopupSynthesis>
{
  public UILabel m_LabelName;
  public UILabel m_LabelLv;
  public UILabel m_LabelType;
  public UILabel m_LabelClass;

  public UISprite m_SpriteTarget;
  public UISprite[] m_SpriteMarchineArr;
  public UIButton m_OkButton;

  private Action m_ExitAction;

  protected override void __Awake()
  {
    m_GO.SetActive(false);
  }

  public void SetPopupSynthesis(string p_SpriteName, string p_Name, int p_Level, string p_Type, string p_Class, string[] p_MarchineArr, Action p_Action = null)
  {
    TextLocalizeManager l_TextLocalizeManager = DontDestroySingleton<TextLocalizeManager>.instance;

    m_SpriteTarget.spriteName = p_SpriteName;

    m_LabelName.text = l_TextLocalizeManager.GetLocalizeText(p_Name);
    m_LabelLv.text = p_Level.ToString();
    m_LabelType.text = l_TextLocalizeManager.GetLocalizeText(p_Type);
    m_LabelClass.text = l_TextLocalizeManager.GetLocalizeText(p_Class);

    // Fills one machine sprite for each entry in p_MarchineArr, so the array passed in must not be
    // longer than m_SpriteMarchineArr. Any extra sprites keep their earlier names.
    for (int i = 0; i < p_MarchineArr.Length; i++)
    {
      m_SpriteMarchineArr[i].spriteName = p_MarchineArr[i];
    }

    m_ExitAction = p_Action;

    m_GO.SetActive(true);
  }

  public void OnOkButton()
  {
    // The action runs before the popup hides.
    if (m_ExitAction != null)
      m_ExitAction();

    this.m_GO.SetActive(false);
  }

  public void LevelUpSound(int p_Idx)
  {
    DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(p_Idx);
  }
}

/*
 * Shows a level-up card with a sprite, a level number and a localized name, type and class. OK
 * runs the stored action, hides the card, advances the tutorial step counter and then asks the
 * main menu to check the tutorial.
 */
using UnityEngine;

public class UIPopupLevelUp : UiBaseObject<UIPopupLevelUp>
{
    public UILabel m_LabelName;
    public UILabel m_LabelLv;
    public UILabel m_LabelType;
    public UILabel m_LabelClass;
    public UISprite m_SpriteTarget;
    public UIButton m_OkButton;

    private System.Action m_ExitAction;

    protected override void __Awake()
    {
        m_GO.SetActive(false);
    }

    public void SetPopupLevelUp(string p_SpriteName, string p_Name,int p_Level, string p_Type, string p_Class, System.Action p_Action = null)
    {
        TextLocalizeManager textManager = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance;

        m_SpriteTarget.spriteName = p_SpriteName;
        m_LabelName.text = textManager.GetLocalizeText(p_Name);
        m_LabelLv.text = p_Level.ToString();
        m_LabelType.text = textManager.GetLocalizeText(p_Type);
        m_LabelClass.text = textManager.GetLocalizeText(p_Class);
        m_ExitAction = p_Action;
        m_GO.SetActive(true);
    }

    public void OnOkButton()
    {
        if (m_ExitAction != null)
            m_ExitAction();

        m_GO.SetActive(false);

        // The counter rises while the completion flag is 0 or less, or while the step is below 44.
        // With the flag set, 43 becomes 44, but 44 stays as it is.
        if (game_local_data.get_local_data_int("TutoralComplete") <= 0 || game_local_data.get_local_data_int("TutorialState") < 44)
        {
            game_local_data.set_local_data_int("TutorialState", (game_local_data.get_local_data_int("TutorialState") + 1));
        }

		CYNOVIA.Common.Utils.NormalSingleton<UIMainMenu>.instance.TutorialCheck ();
    }

    /// <summary>
    /// Passes the index straight to the sound manager's normal sound player.
    /// </summary>
    public void LevelUpSound(int p_Idx)
    {
		CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound (p_Idx);
    }
}

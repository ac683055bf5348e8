/*
 * Pages through help images with forward and back buttons that wrap around. Each page shows a
 * localized title and, on some pages, an extra line of text. m_PageIndex is not reset on opening,
 * so the popup reopens on the last page viewed. The title key array in GallgDefine is read with
 * the same index as the textures and needs at least as many entries.
 */
using UnityEngine;

public class UIPopupHelp : UiBaseObject<UIPopupHelp>
{
    public UITexture m_BackGround;
    public Texture2D[] m_HelpTextureArr;

    public UIButton m_ForwardButton;
    public UIButton m_BackButton;

    public UILabel m_HelpTitleLabel;
    public UILabel m_HelpContextLabel;

    public UIButton m_SizeButton;

    private int m_PageIndex;

    private TextLocalizeManager m_TextLocalManager;

    protected override void _Awake()
    {
        m_PageIndex = 0;
        m_TextLocalManager = CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance;
        m_GO.SetActive(false);
    }

    protected override void __Destroy()
    {
        
    }

    public void SetPopupHelp()
    {
        m_GO.SetActive(true);

        SetHelpData();
    }

    public void OnExitButtonClick()
    {
        m_GO.SetActive(false);
    }

    /// <summary>
    /// Closes the popup on every frame that the Escape key is held.
    /// </summary>
    void Update()
    {
        // 배면 대응 (안드로이드)
        if (Input.GetKey(KeyCode.Escape))
        {
            OnExitButtonClick();
        }
    }

    public void OnForwardButtonClick()
    {
        // Wraps past the last page: with 3 textures, index 2 becomes 3, which is more than 2, so
        // it resets to 0.
        if(++m_PageIndex > m_HelpTextureArr.Length - 1)
        {
            m_PageIndex = 0;
        }
        SetHelpData();
    }

    public void OnBackButtonClick()
    {
        // From 0 the index becomes -1 and wraps to the last page, which is 2 with 3 textures.
        if(--m_PageIndex < 0)
        {
            m_PageIndex = m_HelpTextureArr.Length - 1;
        }
        SetHelpData();
    }

    private void SetHelpData()
    {
        m_BackGround.mainTexture = m_HelpTextureArr[m_PageIndex];
        m_HelpTitleLabel.text = m_TextLocalManager.GetLocalizeText(GallgDefine.m_HelpTitleTextKeyArr[m_PageIndex]);
        // The Nitro page shows its own content text and the three friend pages share one; all
        // other pages hide the label.
        if (string.Equals(GallgDefine.m_HelpTitleTextKeyArr[m_PageIndex], "Help_Nitro01"))
        {
            m_HelpContextLabel.cachedGameObject.SetActive(true);
            m_HelpContextLabel.text = m_TextLocalManager.GetLocalizeText("Help_Nitrocontent");
        }
        else if (string.Equals(GallgDefine.m_HelpTitleTextKeyArr[m_PageIndex], "Help_Friend01") || 
            string.Equals(GallgDefine.m_HelpTitleTextKeyArr[m_PageIndex], "Help_Friend02") || 
            string.Equals(GallgDefine.m_HelpTitleTextKeyArr[m_PageIndex], "Help_Friend03"))
        {
            m_HelpContextLabel.cachedGameObject.SetActive(true);
            m_HelpContextLabel.text = m_TextLocalManager.GetLocalizeText("Contents_Facebook");
        }
        else
        {
            m_HelpContextLabel.cachedGameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Shows and hides a credits panel and swaps the music with it: opening plays the credits track and
/// starts a looping firework sound, and exiting goes back to the lobby track.
/// </summary>
public class UIPopupCredits : UiBaseObject<UIPopupCredits>
{
    protected override void __Awake()
    {
        m_GO.SetActive(false);
    }

    //popup open
    public void OpenCredits()
    {
        m_GO.SetActive(true);
        CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopMusic(MusicName.bg_credits, 0);
        CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopSound(SfxName.sfx_ui_firework);
    }

    public void OnExitButtonClick()
    {
        m_GO.SetActive(false);
        CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopMusic(MusicName.bg_lobby, 0);
        // Stops the loop that OpenCredits started, which would otherwise keep playing after the
        // panel closes.
        CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.StopLoopSound(SfxName.sfx_ui_firework);
    }
}

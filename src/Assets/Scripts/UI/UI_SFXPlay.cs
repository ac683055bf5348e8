/*
 * Plays UI sounds through the persistent GalaxySoundManager singleton, either by the configured
 * SfxName or by a numeric index passed in.
 */
using UnityEngine;

public class UI_SFXPlay : MonoBehaviour {

    public SfxName m_SFXName;

    public void PlayUISFX()
    {
        CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(m_SFXName);
    }
    public void PlayUISFXIdx(int p_Idx)
    {
        CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(p_Idx);
    }
}

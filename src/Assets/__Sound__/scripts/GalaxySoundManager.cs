/**
  *
  * @file    GalaxySoundManager.cs
  * @class   GalaxySoundManager
  * @brief   사운드를 재생합니다.
  *
  */

using DigitalRuby.SoundManagerNamespace;
using CYNOVIA.Common.Utils;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// At startup, instantiates one AudioSource prefab for each MusicName and each SfxName value, keeps
/// them in enum-keyed dictionaries, and plays them through the SoundManager extension methods.
/// </summary>
public class GalaxySoundManager : DontDestroySingleton<GalaxySoundManager>
{
    //! 경로
    private const string m_MusicFolderPath = "Sound/AudioSource/Music/";
    private const string m_SFXFolderPath = "Sound/AudioSource/SFX/";

    /// <summary>
    /// Indexed directly by the play methods, so an enum value that was never loaded throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<MusicName, AudioSource> m_MusicDic;
    private Dictionary<SfxName, AudioSource> m_SfxDic;

    /// <summary>
    /// Becomes true only after both load loops have finished.
    /// </summary>
    public bool is_LoadFinished;

    /**
     * @brief   초기화
     * @param   nothing.
     * @return  nothing.
     */
    protected override void _Awake()
    {
        InitSoundManager();
    }

    /**
     * @brief   초기화
     * @param   nothing.
     * @return  nothing.
     */
    private void InitSoundManager()
    {

        m_MusicDic = new Dictionary<MusicName, AudioSource>();
        m_SfxDic = new Dictionary<SfxName, AudioSource>();

        // Length acts as the count, so the enum values before it must run from 0 without gaps.
        // Each prefab path is the folder plus the enum value's name.
        for (int i = 0; i < (int)MusicName.Length; i++)
        {
            m_StringBuilder.Append(m_MusicFolderPath);
            m_StringBuilder.Append((MusicName)i);
            m_AudioSource = Instantiate(GallgPreafabCacshe.LoadPregabWithAssets<AudioSource>(m_StringBuilder.ToString()));

            // Removing "(Clone)" makes the object's name match the enum name; each source is
            // parented under this manager's transform.
            m_AudioSource.name = m_AudioSource.name.Replace("(Clone)", string.Empty);
            m_AudioSource.transform.parent = this.transform;

            m_MusicDic.Add((MusicName)i, m_AudioSource);
            // Clears the builder so the next path starts empty.
            m_StringBuilder.Remove(0, m_StringBuilder.Length);
        }

        for (int i = 0; i < (int)SfxName.Length; i++)
        {
            m_StringBuilder.Append(m_SFXFolderPath);
            m_StringBuilder.Append((SfxName)i);
            m_AudioSource = Instantiate(GallgPreafabCacshe.LoadPregabWithAssets<AudioSource>(m_StringBuilder.ToString()));
            
            m_AudioSource.name = m_AudioSource.name.Replace("(Clone)", string.Empty);
            m_AudioSource.transform.parent = this.transform;

            m_SfxDic.Add((SfxName)i, m_AudioSource);
            m_StringBuilder.Remove(0, m_StringBuilder.Length);
        }

        is_LoadFinished = true;

    }


    /// <summary>
    /// Scratch fields shared by both loops; the builder is created by its field initializer, which
    /// runs before _Awake.
    /// </summary>
    private StringBuilder m_StringBuilder = new StringBuilder();
    private AudioSource m_AudioSource;
    /// <summary>
    /// The current looping track. PlayLoopMusic stops it before switching, and StopMusic requires
    /// an earlier PlayLoopMusic call to have set it.
    /// </summary>
    private AudioSource m_Music;

    /**
     * @brief   배경음악을 플레이합니다.
     * @param   p_Name => 재생 할 배경음악
     * @return  nothing.
     */
    public void PlayMusic(MusicName p_Name)
    {
        m_MusicDic[p_Name].PlayOneShotMusicManaged(m_MusicDic[p_Name].clip);
    }

    public void PlayLoopMusic(MusicName p_Name, float p_FadeTime = 0.0f)
    {
        if (m_Music != null)
        {
            m_Music.StopLoopingMusicManaged();
        }

        m_Music = m_MusicDic[p_Name];
        m_Music.PlayLoopingMusicManaged(1.0f, p_FadeTime, true);
    }

    /// <summary>
    /// Stops the named track but leaves m_Music unchanged.
    /// </summary>
    public void StopLoopMusic(MusicName p_Name)
    {
        m_MusicDic[p_Name].StopLoopingMusicManaged();
    }

    /**
     * @brief   효과음을 플레이합니다.
     * @param   p_Idx => 재생 할 효과음
     * @return  nothing.
     */
    public void PlayOneshotSound(int p_Idx)
    {
        // The int must be a defined SfxName value that is present in the dictionary.
        m_SfxDic[(SfxName)p_Idx].PlayOneShotSoundManaged(m_SfxDic[(SfxName)p_Idx].clip);
    }

    public void PlayOneshotSound(SfxName p_Name)
    {
        m_SfxDic[p_Name].PlayOneShotSoundManaged(m_SfxDic[p_Name].clip);
    }

    public void PlayNormalSound(SfxName p_Name)
    {
        m_SfxDic[p_Name].PlaySoundManaged();
    }

    public void PlayNormalSound(int p_Idx)
    {
        m_SfxDic[(SfxName)p_Idx].PlaySoundManaged();
    }

    public void PlayLoopSound(SfxName p_Name, float volumeScale = 1.0f, float fadeSeconds = 0.0f)
    {
        m_SfxDic[p_Name].PlayLoopingSoundManaged(volumeScale, fadeSeconds);
    }

    public void StopLoopSound(SfxName p_Name)
    {
        m_SfxDic[p_Name].StopLoopingSoundManaged();
    }

    /**
     * @brief   배경음악을 정지 합니다.
     * @param   nothing.
     * @return  nothing.
     */
    public void StopMusic()
    {
        m_Music.StopLoopingMusicManaged();
    }

    #region Sound Control

    /**
     * @brief   배경음을 On/Off 합니다.
     * @param   p_On => 0: off, 1: on
     * @return  nothing.
     */
    public void MusicOnOff(int p_On)
    {
        // The int becomes the global music volume: 0 silences and 1 is full volume.
        SoundManager.MusicVolume = p_On;
    }

    /**
     * @brief   효과음을 On/Off 합니다.
     * @param   p_On => 0: off, 1: on
     * @return  nothing.
     */
    public void SfxOnOff(int p_On)
    {
        SoundManager.SoundVolume = p_On;
    }

    #endregion
}

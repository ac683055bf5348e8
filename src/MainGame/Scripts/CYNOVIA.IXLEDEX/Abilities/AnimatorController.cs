/*
 * Wraps the first Animator found in this object or its children, remembering the last requested
 * state name. It offers play, pause and playing checks on layer 0. Play(name) skips the call when
 * the name matches the stored one, PlayOnce always restarts, and Play() replays the stored name.
 */
using UnityEngine;

public class AnimatorController : MonoBehaviour
{
    Animator m_Animator;
    AnimatorStateInfo m_AniStateInfo;
    string m_AniName;

    public AnimatorStateInfo AniStateInfo { get { return m_AniStateInfo; } }
    public string AniName { get { return m_AniName; } }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        m_Animator = GetComponentInChildren<Animator>();
        m_AniStateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
    }


    public bool Is_Ani_Playing()
    {
        m_AniStateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);
        // Playing means the current layer-0 state matches the stored name and has not finished one
        // pass; a looping state past normalizedTime 1 reports false.
        return (m_AniStateInfo.IsName(m_AniName) && m_AniStateInfo.normalizedTime < 1f);
    }

    public void Play(string p_Name)
    {
        // Asking for the same name again does not restart it; PlayOnce forces a restart.
        if (m_AniName != p_Name)
        {
            m_AniName = p_Name;
            m_Animator.Play(Animator.StringToHash(p_Name));
        }
    }

    public void Play()
    {
        if (!string.IsNullOrEmpty(m_AniName))
            m_Animator.Play(Animator.StringToHash(m_AniName));
    }

    public void PlayOnce(string p_Name)
    {
        m_AniName = p_Name;
        m_Animator.Play(Animator.StringToHash(p_Name));
    }

    public void Pause(bool p_Pause)
    {
        // Speed 0 freezes and 1 resumes at normal rate, so any other speed set elsewhere is
        // replaced on resume.
        if (p_Pause)
            m_Animator.speed = 0;
        else
            m_Animator.speed = 1;
    }

    public void Stop()
    {
        m_Animator.Stop();
    }
    
}

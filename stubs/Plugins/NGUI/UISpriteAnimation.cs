// Stand-in for NGUI's UISpriteAnimation: a frame animation over the atlas sprites named namePrefix...;
// the atlas is not here, so the sprite keeps its name and the animation only counts its frames.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] string m_NamePrefix = string.Empty;
    [SerializeField] int m_FramesPerSecond = 30;
    int m_Index;
    float m_Delta;

    public string namePrefix
    {
        get { return m_NamePrefix; }
        set { m_NamePrefix = value; }
    }

    public int framesPerSecond
    {
        get { return m_FramesPerSecond; }
        set { m_FramesPerSecond = value; }
    }

    // The frame the animation is at.
    public int frameIndex
    {
        get { return m_Index; }
    }

    void Update()
    {
        if (m_FramesPerSecond <= 0) return;
        m_Delta += Time.deltaTime;
        float rate = 1f / m_FramesPerSecond;
        while (m_Delta >= rate)
        {
            m_Delta -= rate;
            m_Index++;
        }
    }

    public void ResetToBeginning()
    {
        m_Index = 0;
        m_Delta = 0f;
    }
}

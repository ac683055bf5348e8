// Stand-in for NGUI's UISpriteAnimation: a frame animation over the atlas sprites named namePrefix...;
// the atlas is not here, so the sprite keeps its name and the animation only holds its settings.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    [SerializeField] string m_NamePrefix = string.Empty;
    [SerializeField] int m_FramesPerSecond = 30;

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

    public void ResetToBeginning() { }
}

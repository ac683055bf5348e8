// Stand-in for the animation data an Animator plays: its controller's clips, each with a length and the events placed on
// it. Unity builds them in the editor; here the prefab that carries the Animator gives them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }

        public AnimationClip(string p_Name, float p_Length)
        {
            name = p_Name;
            length = p_Length;
        }

        public float length { get; private set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); m_Events.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    // The states an Animator can play, one clip each, found by the clip's name.
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(params AnimationClip[] p_Clips)
        {
            animationClips = p_Clips;
        }

        public AnimationClip[] animationClips { get; private set; }

        internal AnimationClip Find(string p_State)
        {
            return animationClips.FirstOrDefault(c => c.name == p_State);
        }
    }
}

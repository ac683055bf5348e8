// Stand-in for the engine's built-in components: they keep their state; nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip p_Clip, float volumeScale) { }
    }

    public class Renderer : Component
    {
        Material m_Material;
        Material m_SharedMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        // Seen when a camera's view holds it; a scene without a camera sees everything.
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Camera.InView(transform); } }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial ?? (m_SharedMaterial = new Material(Shader.Find("Standard"))); }
            set { m_SharedMaterial = value; m_Material = null; }
        }

        // Unity hands out this renderer's own copy of the shared material.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(sharedMaterial)); }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;

        public bool IsName(string name) { return m_Name == name || (m_Name != null && m_Name.EndsWith("." + name)); }
        public float length { get { return m_Length; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
    }

    // A state plays the clip of that name of the controller (StateLength seconds of game time when there is none); after
    // Update, as Unity's animation pass, the events the clip's time passed are sent to the scripts on the animator's object.
    public class Animator : Behaviour
    {
        public const float StateLength = 1f;
        static readonly System.Collections.Generic.List<Animator> s_Playing = new System.Collections.Generic.List<Animator>();
        string m_State;
        AnimationClip m_Clip;
        float m_EventTime;
        int m_Plays;
        float m_StateTime;
        float m_StartTime;
        float m_Speed = 1f;

        public float speed
        {
            get { return m_Speed; }
            set { m_StateTime = CurrentTime(); m_StartTime = Time.time; m_Speed = value; }
        }

        float CurrentTime() { return m_StateTime + (Time.time - m_StartTime) * m_Speed; }
        float Length { get { return m_Clip != null ? m_Clip.length : StateLength; } }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public static int StringToHash(string name) { return name.GetHashCode(); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(int stateNameHash) { Play(stateNameHash.ToString(), -1, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_Clip = runtimeAnimatorController != null ? runtimeAnimatorController.Find(stateName) : null;
            m_StateTime = normalizedTime * Length;
            m_EventTime = m_StateTime;
            m_StartTime = Time.time;
            m_Plays++;
            enabled = true;
            if (m_Clip != null && m_Clip.events.Length > 0 && !s_Playing.Contains(this)) s_Playing.Add(this);
        }

        // The engine's animation pass, once a frame.
        internal static void Advance()
        {
            s_Playing.RemoveAll(a => a.m_Destroyed);
            foreach (Animator animator in s_Playing.ToArray()) animator.SendEvents();
        }

        void SendEvents()
        {
            float now = CurrentTime(), from = m_EventTime;
            int plays = m_Plays;
            m_EventTime = now;
            if (m_Clip == null || !isActiveAndEnabled) return;
            foreach (AnimationEvent e in m_Clip.events)
            {
                if (e.time < from || e.time >= now) continue;
                foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
                {
                    System.Reflection.MethodInfo method = Messages.Find(script.GetType(), e.functionName);
                    if (method == null) continue;
                    System.Reflection.ParameterInfo[] ps = method.GetParameters();
                    Type type = ps.Length == 0 ? null : ps[0].ParameterType;
                    Messages.Send(script, e.functionName, type == typeof(int) ? e.intParameter : type == typeof(float) ? e.floatParameter : type == typeof(string) ? e.stringParameter : (object)e);
                }
                // An event that played another state ends this clip's events.
                if (m_Plays != plays) return;
            }
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }

        // CrossFade switches at once, so no transition is under way and there is no next state.
        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        public void Stop()
        {
            m_StateTime = CurrentTime();
            m_StartTime = Time.time;
            m_Speed = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State, m_NormalizedTime = m_State == null ? 0f : CurrentTime() / Length, m_Length = Length };
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        float m_Duration = 1f;
        float m_StartDelay;
        float m_StartLifetime = 1f;

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public float startDelayMultiplier { get { return m_System.m_StartDelay; } set { m_System.m_StartDelay = value; } }
            public float startLifetimeMultiplier { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public float duration { get { return m_Duration; } }
        public float startDelay { get { return m_StartDelay; } set { m_StartDelay = value; } }
        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; }
    }

    // An orthographic camera: screen pixels map onto the world rectangle it sees.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in EngineHost.FindObjects(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 local = new Vector3((p.x - 0.5f) * 2f * orthographicSize * aspect, (p.y - 0.5f) * 2f * orthographicSize, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }

        // Whether an enabled camera's view holds the object (its position, half its scale around it); true when the
        // scene has no camera.
        internal static bool InView(Transform p_Transform)
        {
            bool any = false;
            Vector3 half = p_Transform.lossyScale * 0.5f;
            foreach (Object o in EngineHost.FindObjects(typeof(Camera), false))
            {
                Camera c = (Camera)o;
                if (!c.enabled) continue;
                any = true;
                Vector3 min = c.WorldToViewportPoint(p_Transform.position - half), max = c.WorldToViewportPoint(p_Transform.position + half);
                if (max.x >= 0f && min.x <= 1f && max.y >= 0f && min.y <= 1f) return true;
            }
            return !any;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }
}

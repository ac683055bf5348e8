// The stand-in's player loop: what Unity's player did around the scripts. The host (the start program, the tests)
// registers a builder per scene, loads the first scene, feeds input and runs frames; Reset gives a fresh engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Component> s_Deferred = new List<Component>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static int s_DeferDepth;
        static string s_PendingScene;
        static AsyncOperation s_PendingOperation;
        internal static string s_ActiveScene = string.Empty;

        class InvokeEntry
        {
            public MonoBehaviour m_Target;
            public string m_Method;
            public float m_Time;
        }

        // Set when the game calls Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // The last URL the game opened with Application.OpenURL.
        public static string OpenedURL { get; internal set; }

        public static string ActiveScene { get { return s_ActiveScene; } }

        // The host's part of what a scene or prefab held that no field names: called with the scene's name for each
        // root object its builder made, and with the resource path for each placeholder prefab, after their serialized
        // references are filled, before Awake.
        public static Action<string, GameObject> Deserialized;

        public static void RegisterScene(string p_Name, Action p_Builder) { s_Scenes[p_Name] = p_Builder; }

        // A fresh engine: every object gone without messages, time, input, resources and scenes cleared; PlayerPrefs
        // stay, as the device keeps them.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Deferred.Clear();
            s_DestroyQueue.Clear();
            s_DelayedDestroy.Clear();
            s_Invokes.Clear();
            s_Scenes.Clear();
            Deserialized = null;
            s_DeferDepth = 0;
            s_PendingScene = null;
            s_PendingOperation = null;
            s_ActiveScene = string.Empty;
            QuitRequested = false;
            OpenedURL = null;
            Coroutines.Clear();
            WWW.WaitAll();
            Physics.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Resources.Clear();
            Social.Reset();
            Advertisements.Advertisement.Reset();
            Purchasing.UnityPurchasing.Reset();
            Random.InitState(20170101);
        }

        // One frame of 1/60 s, scaled by Time.timeScale.
        public static void Frame()
        {
            WWW.WaitAll();
            Time.Advance();
            Input.BeginFrame();

            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    Messages.Send(mb, "Start", null);
                }
            }

            if (Time.timeScale > 0f)
            {
                Pass("FixedUpdate");
                Physics.Step();
                Coroutines.Run(CoroutinePhase.FixedUpdate);
            }

            Pass("Update");
            RunInvokes();
            Coroutines.Run(CoroutinePhase.Update);
            Animator.Advance();
            Pass("LateUpdate");
            Coroutines.Run(CoroutinePhase.EndOfFrame);

            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (Time.time >= s_DelayedDestroy[i].Value)
                {
                    s_DestroyQueue.Add(s_DelayedDestroy[i].Key);
                    s_DelayedDestroy.RemoveAt(i);
                }
            }
            FlushDestroyQueue();
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Objects.RemoveAll(go => go.m_Destroyed);

            if (s_PendingOperation != null && !s_PendingOperation.allowSceneActivation) s_PendingOperation.m_Progress = 0.9f;
            else if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                AsyncOperation op = s_PendingOperation;
                s_PendingScene = null;
                s_PendingOperation = null;
                LoadSceneNow(scene);
                if (op != null) op.Finish();
            }
            Input.EndFrame();
        }

        // The game's OnApplicationPause/OnApplicationFocus, as a phone sends them when the app goes to the background and back.
        public static void SendApplicationPause(bool p_Paused)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.isActiveAndEnabled) continue;
                Messages.Send(mb, "OnApplicationPause", p_Paused);
                Messages.Send(mb, "OnApplicationFocus", !p_Paused);
            }
        }

        // The end of the run, as Unity's player quits: OnApplicationQuit, then every object destroyed with its messages.
        public static void Quit()
        {
            Pass("OnApplicationQuit");
            foreach (GameObject root in RootObjects().ToArray()) DestroyNow(root);
        }

        static void Pass(string p_Message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.isActiveAndEnabled) Messages.Call(mb, p_Message, null);
            }
        }

        public static IEnumerable<GameObject> AllObjects()
        {
            return s_Objects.Where(go => !go.m_Destroyed && !go.m_IsAsset).ToArray();
        }

        public static IEnumerable<GameObject> RootObjects()
        {
            return AllObjects().Where(go => go.transform.parent == null);
        }

        internal static IEnumerable<Object> FindObjects(Type p_Type, bool p_IncludeInactive)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!p_IncludeInactive && !go.activeInHierarchy) continue;
                if (p_Type == typeof(GameObject)) { yield return go; continue; }
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && p_Type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Add(mb);
            if (s_DeferDepth > 0) s_Deferred.Add(mb);
            else if (c.gameObject.activeInHierarchy) Awaken(mb);
        }

        // Inside a scene build or an Instantiate, Awake waits until the serialized fields are in place.
        internal static void BeginDeferAwake() { s_DeferDepth++; }

        internal static void EndDeferAwake()
        {
            if (--s_DeferDepth > 0) return;
            Component[] pending = s_Deferred.ToArray();
            s_Deferred.Clear();
            foreach (Component c in pending)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake", null);
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Messages.Call(mb, "OnEnable", null);
            }
        }

        static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Stack<Transform> stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
            return list;
        }

        internal static void OnActivated(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    if (s_DeferDepth > 0) { if (!s_Deferred.Contains(mb)) s_Deferred.Add(mb); }
                    else Awaken(mb);
                }
            }
        }

        internal static void OnDeactivated(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || !mb.m_OnEnableCalled) continue;
                    mb.m_OnEnableCalled = false;
                    Messages.Call(mb, "OnDisable", null);
                }
                Coroutines.StopAll(g);
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.m_Awoken) return;
            if (mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Messages.Call(mb, "OnEnable", null);
            }
            else if (!mb.m_Enabled && mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Messages.Call(mb, "OnDisable", null);
            }
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        internal static void DestroyLater(Object obj, float t) { s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void FlushDestroyQueue()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] queue = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in queue) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = Hierarchy(go);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_OnEnableCalled)
                        {
                            mb.m_OnEnableCalled = false;
                            Messages.Call(mb, "OnDisable", null);
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy", null);
                        c.m_Destroyed = true;
                    }
                    g.m_Destroyed = true;
                    Coroutines.StopAll(g);
                }
                Transform parent = go.transform.parent;
                if (parent != null) parent.m_Children.Remove(go.transform);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.");
                    return;
                }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    Messages.Call(mb, "OnDisable", null);
                }
                if (mb != null && mb.m_Awoken) Messages.Call(mb, "OnDestroy", null);
                comp.m_Destroyed = true;
                comp.gameObject.RemoveComponent(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        internal static void AddInvoke(MonoBehaviour p_Target, string p_Method, float p_Time)
        {
            s_Invokes.Add(new InvokeEntry { m_Target = p_Target, m_Method = p_Method, m_Time = Time.time + p_Time });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.m_Target.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (Time.time < e.m_Time) continue;
                s_Invokes.Remove(e);
                Messages.Call(e.m_Target, e.m_Method, null);
            }
        }

        internal static void RequestScene(string p_Name, AsyncOperation p_Operation)
        {
            s_PendingScene = p_Name;
            s_PendingOperation = p_Operation;
        }

        // Unloads the scene's objects (not those kept by DontDestroyOnLoad) and builds the new scene.
        static void LoadSceneNow(string p_Name)
        {
            Action builder;
            if (!s_Scenes.TryGetValue(p_Name, out builder))
            {
                Debug.LogError("Scene '" + p_Name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject root in RootObjects().ToArray())
                if (!root.m_DontDestroyOnLoad) DestroyNow(root);
            FlushDestroyQueue();
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_ActiveScene = p_Name;
            BeginDeferAwake();
            try
            {
                builder();
                Serialization.WireScene(s_Deferred.ToArray());
                if (Deserialized != null)
                    foreach (GameObject root in RootObjects().Where(go => !go.m_DontDestroyOnLoad).ToArray()) Deserialized(p_Name, root);
            }
            finally
            {
                EndDeferAwake();
            }
        }
    }
}

// Stand-in for Unity's message calls by name (reflection, private methods of base classes included) and its coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            s_Cache[key] = found;
            return found;
        }

        // Calls the method if the target has it; exceptions are logged, as Unity does, and the frame goes on.
        public static object Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            return Invoke(target, m, value);
        }

        public static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            object result = Invoke(target, m, value);
            if (result is IEnumerator && m.ReturnType == typeof(IEnumerator)) target.StartCoroutine((IEnumerator)result);
            return true;
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { value };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal float m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }
    }

    enum CoroutinePhase
    {
        Update,
        FixedUpdate,
        EndOfFrame
    }

    static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        public static void Clear() { s_Running.Clear(); }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Running)
                if (c.m_Owner == owner && ReferenceEquals(c.m_Routine, routine)) c.m_Done = true;
        }

        public static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null) routine.m_Done = true;
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running)
                if (ReferenceEquals(c.m_Owner, owner)) c.m_Done = true;
        }

        public static void StopAll(GameObject go)
        {
            foreach (Coroutine c in s_Running)
                if (ReferenceEquals(c.m_Owner.m_GameObject, go)) c.m_Done = true;
        }

        // Resumes the coroutines whose wait ends in this phase.
        public static void Run(CoroutinePhase phase)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                if (Ready(c, phase)) Step(c);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        static bool Ready(Coroutine c, CoroutinePhase phase)
        {
            object wait = c.m_Wait;
            if (wait is WaitForEndOfFrame) return phase == CoroutinePhase.EndOfFrame;
            if (wait is WaitForFixedUpdate) return phase == CoroutinePhase.FixedUpdate;
            if (phase != CoroutinePhase.Update) return false;
            if (wait == null) return true;
            if (wait is WaitForSeconds) return Time.time >= c.m_WaitUntil;
            if (wait is Coroutine) return ((Coroutine)wait).m_Done;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
            return true;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        c.m_Done = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    c.m_Stack.Push((IEnumerator)current);
                    continue;
                }
                c.m_Wait = current;
                if (current is WaitForSeconds) c.m_WaitUntil = Time.time + ((WaitForSeconds)current).m_Seconds;
                if (current is Coroutine && ((Coroutine)current).m_Done) continue;
                return;
            }
        }
    }
}

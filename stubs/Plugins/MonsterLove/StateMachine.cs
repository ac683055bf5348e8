// Stand-in for MonsterLove's StateMachine<T>: a state machine over the enum T that calls the owner's <State>_Enter, <State>_Update
// (each frame, through a StateMachineRunner on the owner's GameObject) and <State>_Exit methods by name; an Enter returning
// IEnumerator runs as a coroutine on the owner and is stopped when the state changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    public class StateMachine<T> where T : struct, IConvertible
    {
        const BindingFlags m_MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly MonoBehaviour m_Owner;
        private readonly Dictionary<string, MethodInfo> m_Methods = new Dictionary<string, MethodInfo>();
        private Coroutine m_EnterRoutine;
        private bool m_HasState;

        public T State { get; private set; }

        private StateMachine(MonoBehaviour p_Owner)
        {
            m_Owner = p_Owner;
        }

        // Creates the machine for p_Owner (replacing one made before for it) and enters p_StartState.
        public static StateMachine<T> Initialize(MonoBehaviour p_Owner, T p_StartState)
        {
            StateMachine<T> v_Machine = new StateMachine<T>(p_Owner);
            StateMachineRunner.For(p_Owner).m_Update = v_Machine.Update;
            v_Machine.ChangeState(p_StartState);
            return v_Machine;
        }

        public void ChangeState(T p_NewState)
        {
            if (m_EnterRoutine != null)
            {
                m_Owner.StopCoroutine(m_EnterRoutine);
                m_EnterRoutine = null;
            }
            if (m_HasState)
            {
                Call("Exit");
            }

            State = p_NewState;
            m_HasState = true;

            IEnumerator v_Routine = Call("Enter") as IEnumerator;
            if (v_Routine != null)
            {
                m_EnterRoutine = m_Owner.StartCoroutine(v_Routine);
            }
        }

        void Update()
        {
            Call("Update");
        }

        object Call(string p_Step)
        {
            string v_Name = State.ToString() + "_" + p_Step;
            MethodInfo v_Method;
            if (!m_Methods.TryGetValue(v_Name, out v_Method))
            {
                v_Method = m_Owner.GetType().GetMethod(v_Name, m_MethodFlags, null, Type.EmptyTypes, null);
                m_Methods[v_Name] = v_Method;
            }
            if (v_Method == null)
            {
                return null;
            }
            try
            {
                return v_Method.Invoke(m_Owner, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    // Runs the current state's Update of one owner's state machine each frame.
    public class StateMachineRunner : MonoBehaviour
    {
        internal MonoBehaviour m_Owner;
        internal Action m_Update;

        internal static StateMachineRunner For(MonoBehaviour p_Owner)
        {
            foreach (StateMachineRunner v_Runner in p_Owner.GetComponents<StateMachineRunner>())
            {
                if (v_Runner.m_Owner == p_Owner)
                {
                    return v_Runner;
                }
            }
            StateMachineRunner v_New = p_Owner.gameObject.AddComponent<StateMachineRunner>();
            v_New.m_Owner = p_Owner;
            return v_New;
        }

        void Update()
        {
            if (m_Update != null && m_Owner != null && m_Owner.enabled)
            {
                m_Update();
            }
        }
    }
}

// Stand-in for NGUI's EventDelegate: one entry of a widget's event list (onClick, onChange, onFinished, onSubmit):
// a component and the name of its method, so that a copied object calls its own copy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] Callback mCachedCallback;

    public EventDelegate(Callback call)
    {
        mCachedCallback = call;
        mTarget = call.Target as MonoBehaviour;
        mMethodName = call.Method.Name;
    }

    public MonoBehaviour target { get { return mTarget; } }
    public string methodName { get { return mMethodName; } }

    public bool Execute()
    {
        if (!ReferenceEquals(mTarget, null))
        {
            if (mTarget == null) return false;
            if (mCachedCallback == null) mCachedCallback = FindCallback(mTarget, mMethodName);
        }
        if (mCachedCallback == null) return false;
        mCachedCallback();
        return true;
    }

    static Callback FindCallback(MonoBehaviour target, string methodName)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null) return (Callback)Delegate.CreateDelegate(typeof(Callback), target, method);
        }
        return null;
    }

    // Adds the callback to the list unless the list already holds it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate del in list)
        {
            if (del.mCachedCallback == callback) return del;
            if (!ReferenceEquals(del.mTarget, null) && ReferenceEquals(del.mTarget, callback.Target) && del.mMethodName == callback.Method.Name) return del;
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Execute();
        }
    }
}

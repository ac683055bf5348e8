/*
 * Declares the contract UI objects expose for setup, refresh and tutorial hints, plus a singleton
 * base class with empty defaults for all of it. The base takes the singleton's _Awake and _Destroy
 * and forwards them to __Awake and __Destroy, so subclasses override those instead.
 */
using System;
using UnityEngine;

public interface IUIObject
{ 
    void Init();
    void Reflash();

    GameObject m_GO { get; }

    //튜토리얼 위치 가져오기
    Vector3 GetTutorialPos();

    //튜토리얼에 실행할 함수
    Action GetTutorialAction();

    //튜토리얼 손가락 사이즈 조절
    Vector2 GetTutorialUiSize();
}

public abstract class UiBaseObject<T> : CYNOVIA.Common.Utils.NormalSingleton<T>, IUIObject
    where T : UiBaseObject<T>
{
    GameObject m_Gameobject = null;

    /// <summary>
    /// Looks up gameObject once on first access and returns the cached reference afterwards.
    /// </summary>
    public GameObject m_GO { get { if (m_Gameobject == null) m_Gameobject = gameObject; return m_Gameobject; } }

    protected override void _Awake()
    {
        __Awake();
    }

    protected override void _Destroy()
    {
        __Destroy();
    }

    protected virtual void __Awake()
    {

    }

    protected virtual void __Destroy()
    {
        
    }

    public virtual void Init()
    {
       
    }

    public virtual void Reflash()
    {

    }

    //튜토리얼 위치 가져오기
    public virtual Vector3 GetTutorialPos() { return Vector3.zero; }

    //튜토리얼에 실행할 함수
    public virtual Action GetTutorialAction() { return null; }

    //튜토리얼 손가락 사이즈 조절
    public virtual Vector2 GetTutorialUiSize() { return new Vector3(0 ,0);  }
}

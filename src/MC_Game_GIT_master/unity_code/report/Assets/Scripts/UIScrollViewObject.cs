/*
 * Base MonoBehaviour for scroll-list UI: Awake caches the UIDraggablePanel2 on the same object
 * before calling the _Awake hook, and the other virtual members are empty defaults returning zero
 * or null.
 */
using UnityEngine;

public class UIScrollViewObject : MonoBehaviour, IUIObject
{
	protected UIDraggablePanel2 m_ScrollView;
	
	GameObject m_Gameobject;
	public GameObject m_GO
	{
		get{
			if(m_Gameobject == null)
				m_Gameobject = gameObject;
			return m_Gameobject;
		}
	}

	void Awake()
	{
		m_ScrollView = GetComponent<UIDraggablePanel2>();
		_Awake();
	}
	
	void Start()
	{
	}
	
	protected virtual void _Awake()
	{
	}
	
	public virtual void Init()
	{
	}
	
	public virtual void Reflash()
	{
	}

	public virtual Vector3 GetTutorialPos()
	{
		return Vector3.zero;
	}

	public virtual System.Action GetTutorialAction()
	{
		return null;
	}

	public virtual Vector2 GetTutorialUiSize()
	{
		return Vector2.zero;
	}

	protected virtual void Delegate_List(UIListItem item, int i)
	{
	}
}

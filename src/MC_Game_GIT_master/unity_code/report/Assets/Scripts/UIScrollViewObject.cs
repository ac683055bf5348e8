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

	protected virtual void Delegate_List(UIListItem item, int i)
	{
	}
}

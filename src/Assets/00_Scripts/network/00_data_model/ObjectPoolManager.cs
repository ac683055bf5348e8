/*
 * Generic base for the pool managers, where T is the concrete manager type passed to
 * NormalSingleton. It holds the serialized list of pool entries and a resource path prefix. At
 * _Awake it walks the list, joins the prefix and each entry's name into a load path, and passes
 * that path to the subclass's add_pool_object. The fetch, release and add methods here do nothing;
 * subclasses supply their own.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CYNOVIA.Common.Utils;


public class object_pool_manager<T> : NormalSingleton<T> where T : object_pool_manager<T>
{
	Transform m_Transform = null;
	/// <summary>
	/// Caches transform on first read; assigning null makes the next read cache transform again.
	/// </summary>
	public Transform m_Trans
	{
		get
		{
			if (m_Transform == null)
			{
				m_Transform = base.transform;
			}

			return m_Transform;
		}

		set
		{
			m_Transform = value;
		}
	}
	GameObject m_Gameobject = null;
	public GameObject m_GO
	{
		get
		{
			if (m_Gameobject == null)
			{
				m_Gameobject = gameObject;
			}

			return m_Gameobject;
		}

		set
		{
			m_Gameobject = value;
		}
	}
	public string m_resource_path;

	
	[SerializeField]
	public List<object_pool_data> m_object_pool_data_arr;
	
	override protected void _Awake()
	{
		init_object_pool();
	}

	public void set_objectpooldata(object_pool_data p_data)
	{
		m_object_pool_data_arr.Add(p_data);
	}
	/// <summary>
	/// A linear, case-sensitive scan of the configured entries; it checks the list, not which pools
	/// have actually been built.
	/// </summary>
	public bool IsSamekey(string p_key)
	{
		for (int i = 0; i < m_object_pool_data_arr.Count; ++i)
		{
			if(m_object_pool_data_arr[i].m_object_name.Equals(p_key))
			{
				return true;
			}
		}

		return false;
	}

	public virtual void init_object_pool()
	{
		StringBuilder builder = new StringBuilder();
		// For example, m_resource_path "Prefabs/Enemy/" and name "E01" give the path
		// "Prefabs/Enemy/E01", while the name alone becomes the pool key.
		for (int i = 0; i < m_object_pool_data_arr.Count; ++i)
		{
			builder.Append(m_resource_path);
			builder.Append(m_object_pool_data_arr[i].m_object_name);

			add_pool_object(builder.ToString(), m_object_pool_data_arr[i]);
			// Clears the builder so that each path starts again from the prefix.
			builder.Remove(0, builder.Length);
		}
	}

	virtual public void add_pool_object(string p_key, string p_path,  int p_object_count)
	{

	}

	virtual public void add_pool_object(string p_key, object_pool_data p_data)
	{

	}

	virtual public GameObject get_pool_object(string p_key)
	{
		return null;
	}

	virtual public void Relese_Pool_Object(string p_Key, GameObject p_Obj)
	{

	}
	#region Utility Function
	/// <summary>
	/// Without ignore_transform, the child's local position, rotation and scale are saved and
	/// restored around the reparent, so it keeps its local values under the new parent. With it,
	/// Unity keeps the world pose instead.
	/// </summary>
	public static void AddChild(Transform parent, Transform child, bool ignore_transform = false)
	{
		if (ignore_transform)
		{
			child.parent = parent;
		}
		else
		{
			Vector3 position = child.localPosition;
			Quaternion rotation = child.localRotation;
			Vector3 scale = child.localScale;

			child.parent = parent;

			child.localPosition = position;
			child.localRotation = rotation;
			child.localScale = scale;
		}
	}
	#endregion
}

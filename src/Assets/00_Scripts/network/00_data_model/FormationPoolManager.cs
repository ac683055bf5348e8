/*
 * Pools FormationMoving instances by object name, built when the base _Awake calls
 * init_object_pool. add_pool_object registers a creation delegate and preallocates the requested
 * count. Get_pool_object activates an instance and detaches it to the scene root, and
 * Relese_Pool_Object parents it back at local zero, inactive. _Destroy destroys every pooled
 * object and nulls the table, after which the manager cannot serve requests.
 */
using UnityEngine;
using System.Collections.Generic;




public class FormationPoolManager : object_pool_manager<FormationPoolManager>
{
	protected Dictionary<string, CGameObjectPool<FormationMoving>> pool_object_dic = new Dictionary<string, CGameObjectPool<FormationMoving>>();

	public FormationPoolManager()
	{

	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<FormationMoving> gameObject_object_pool = new CGameObjectPool<FormationMoving>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			FormationMoving obj = null;

			FormationMoving prefab = GallgPreafabCacshe.LoadPregabWithAssets<FormationMoving>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as FormationMoving;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			// New instances start inactive, so preallocated ones stay hidden until they are taken.
			obj.m_GO.SetActive(false);
			return obj;
		});

		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public FormationMoving Get_pool_object(string p_key)
	{
		FormationMoving kObj = pool_object_dic[p_key].pop();

		if (!kObj.m_GO.activeSelf)
		{
			kObj.m_GO.SetActive(true);
		}

		kObj.m_Trans.parent = null;

		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, FormationMoving p_Obj)
	{
		p_Obj.m_Trans.parent = this.transform;
		p_Obj.m_Trans.localPosition = Vector3.zero;
		p_Obj.m_GO.SetActive(false);

		// Releasing an instance under the wrong key pushes it into another pool, and later Gets
		// from that pool return it.
		pool_object_dic[p_Key].push(p_Obj);
	}


	protected override void _Destroy()
	{
		foreach (var object_pool in pool_object_dic)
		{
			object_pool.Value.deallocate((x) =>
			{
				GameObject.DestroyImmediate(x);
			});
		}

		pool_object_dic.Clear();
		pool_object_dic = null;

		base._Destroy();
	}
	}

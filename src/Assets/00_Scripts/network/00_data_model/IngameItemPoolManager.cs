/*
 * Pools IngameItem instances by object name, built when the base _Awake calls init_object_pool.
 * Taking an item activates it and moves it to the scene root with its world pose kept. Releasing
 * parents it under the manager at local zero and deactivates it. _Destroy destroys every pooled
 * item and then nulls the table.
 */
using UnityEngine;
using System.Collections.Generic;




public class IngameItemPoolManager : object_pool_manager<IngameItemPoolManager >
{
	protected Dictionary<string, CGameObjectPool<IngameItem>> pool_object_dic = new Dictionary<string, CGameObjectPool<IngameItem>>();

	public IngameItemPoolManager()
	{

	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<IngameItem> gameObject_object_pool = new CGameObjectPool<IngameItem>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			IngameItem obj = null;

			IngameItem prefab = GallgPreafabCacshe.LoadPregabWithAssets<IngameItem>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as IngameItem;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.gameObject.SetActive(false);
			return obj;
		});

		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public IngameItem Get_pool_object(string p_key)
	{
		// Throws KeyNotFoundException when p_key was never registered through add_pool_object.
		IngameItem kObj = pool_object_dic[p_key].pop();

		if (!kObj.gameObject.activeSelf)
		{
			kObj.gameObject.SetActive(true);
		}
		kObj.transform.parent = null;
		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, IngameItem p_Obj)
	{
		p_Obj.transform.parent = this.transform;
		// Reparenting through transform.parent keeps the world position, so the reset parks the
		// item at the manager's origin.
		p_Obj.transform.localPosition = Vector3.zero;
		p_Obj.gameObject.SetActive(false);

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

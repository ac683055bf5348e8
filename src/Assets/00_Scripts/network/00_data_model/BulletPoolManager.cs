/*
 * Pools shot objects (UbhBaseShot) by object name, separately from the per-bullet pools in
 * BulletObjectPoolManager. _Awake is overridden empty, so pools appear only when init_object_pool
 * or add_pool_object is called. Taking a shot activates it and moves it to the scene root, and
 * releasing parents it back under the manager at local zero, inactive. _Destroy destroys every
 * pooled object and nulls the table.
 */
using UnityEngine;
using System.Collections.Generic;




public class BulletPoolManager : object_pool_manager<BulletPoolManager >
{
	protected Dictionary<string, CGameObjectPool<UbhBaseShot>> pool_object_dic = new Dictionary<string, CGameObjectPool<UbhBaseShot>>();

	public BulletPoolManager()
	{

	}

	override protected void _Awake()
	{
	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<UbhBaseShot> gameObject_object_pool = new CGameObjectPool<UbhBaseShot>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			UbhBaseShot obj = null;

			UbhBaseShot prefab = GallgPreafabCacshe.LoadPregabWithAssets<UbhBaseShot>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as UbhBaseShot;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.gameObject.SetActive(false);
			return obj;
		});
		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public UbhBaseShot Get_pool_object(string p_key)
	{
		// The indexer throws KeyNotFoundException for a name that no pool was registered under.
		UbhBaseShot kObj = pool_object_dic[p_key].pop();

		if (!kObj.gameObject.activeSelf)
		{
			kObj.gameObject.SetActive(true);
		}
		kObj.transform.parent = null;
		return kObj;
	}

	public T Get_pool_object<T>(string p_key) where T : UbhBaseShot
	{
		// Typed variant: the as-cast gives null for a shot of another type, which makes the
		// activeSelf check throw.
		T kObj = pool_object_dic[p_key].pop() as T;

		if (!kObj.gameObject.activeSelf)
		{
			kObj.gameObject.SetActive(true);
		}

		kObj.transform.parent = null;

		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, UbhBaseShot p_Obj)
	{
		p_Obj.transform.parent = this.transform;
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

/*
 * Pools plain GameObjects loaded by path, keyed by object name, built when the base _Awake calls
 * init_object_pool. Unlike the component-based managers, Get_pool_object only activates the object
 * and leaves it parented under the manager, where it stays unless the caller moves it. Releasing
 * parents it back at local zero and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;




public class UIDeckHelperPoolManager : object_pool_manager<UIDeckHelperPoolManager>
{
	protected Dictionary<string, CGameObjectPool<GameObject>> pool_object_dic = new Dictionary<string, CGameObjectPool<GameObject>>();

	public UIDeckHelperPoolManager()
	{

	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<GameObject> gameObject_object_pool = new CGameObjectPool<GameObject>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			GameObject obj = null;

			// Loads with the non-generic overload, since this pool holds GameObjects rather than a
			// component type.
			GameObject prefab = GallgPreafabCacshe.LoadPregabWithAssets(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as GameObject;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.SetActive(false);
			return obj;
		});

		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public GameObject Get_pool_object(string p_key)
	{
		GameObject kObj = pool_object_dic[p_key].pop();

		if (!kObj.activeSelf)
		{
			kObj.SetActive(true);
		}

		return kObj;
	}

	/// <summary>
	/// Overrides the base GameObject overload, so a call made through an object_pool_manager
	/// reference reaches this pool.
	/// </summary>
	public override void Relese_Pool_Object(string p_Key, GameObject p_Obj)
	{
		p_Obj.transform.parent = this.transform;
		p_Obj.transform.localPosition = Vector3.zero;
		p_Obj.SetActive(false);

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

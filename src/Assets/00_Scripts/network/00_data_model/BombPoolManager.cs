/*
 * Pools Bomb instances under this manager, one pool per object name. Because _Awake is overridden
 * empty, no pool exists until init_object_pool or add_pool_object is called. Get_pool_object
 * activates a bomb and moves it to the scene root, Relese_Pool_Object parents it back, zeroes its
 * local position and deactivates it, and _Destroy tears every pool down.
 */
using UnityEngine;
using System.Collections.Generic;




public class BombPoolManager : object_pool_manager<BombPoolManager >
{
	protected Dictionary<string, CGameObjectPool<Bomb>> pool_object_dic = new Dictionary<string, CGameObjectPool<Bomb>>();

	public BombPoolManager()
	{

	}

	override protected void _Awake()
	{
	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<Bomb> gameObject_object_pool = new CGameObjectPool<Bomb>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			Bomb obj = null;

			Bomb prefab = GallgPreafabCacshe.LoadPregabWithAssets<Bomb>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as Bomb;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.m_GO.SetActive(false);
			return obj;
		});

		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		// The dictionary key is the data's object name; the path argument only tells the creation
		// delegate where to load the prefab.
		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public Bomb Get_pool_object(string p_key)
	{
		Bomb kObj = pool_object_dic[p_key].pop();

		if (!kObj.gameObject.activeSelf)
		{
			kObj.gameObject.SetActive(true);
		}
		kObj.transform.parent = null;
		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, Bomb p_Obj)
	{
		p_Obj.transform.parent = this.transform;
		// Reparenting through transform.parent keeps the world position, so the local position is
		// zeroed to park the bomb at the manager's origin.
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

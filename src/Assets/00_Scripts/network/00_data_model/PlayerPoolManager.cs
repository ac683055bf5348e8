/*
 * Pools Ship instances by object name. _Awake is overridden empty, so the base init_object_pool
 * does not run on wake, and pools exist only after it or add_pool_object is called. Taking a ship
 * activates its m_GO and detaches m_Trans to the scene root. Releasing parents it under the
 * manager at local zero and deactivates it, and _Destroy destroys every pooled ship.
 */
using UnityEngine;
using System.Collections.Generic;




public class PlayerPoolManager : object_pool_manager<PlayerPoolManager >
{
	protected Dictionary<string, CGameObjectPool<Ship>> pool_object_dic = new Dictionary<string, CGameObjectPool<Ship>>();

	public PlayerPoolManager()
	{

	}

	override protected void _Awake()
	{
	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<Ship> gameObject_object_pool = new CGameObjectPool<Ship>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			Ship obj = null;

			Ship prefab = GallgPreafabCacshe.LoadPregabWithAssets<Ship>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as Ship;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.m_GO.SetActive(false);
			return obj;
		});

		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		// Dictionary.Add throws ArgumentException if a pool with this object name already exists.
		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public Ship Get_pool_object(string p_key)
	{
		Ship kObj = pool_object_dic[p_key].pop();

		if (!kObj.m_GO.activeSelf)
		{
			kObj.m_GO.SetActive(true);
		}

		kObj.m_Trans.parent = null;

		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, Ship p_Obj)
	{
		p_Obj.m_Trans.parent = this.transform;
		// Reparenting keeps the world position, so the reset moves the ship to the manager's
		// origin.
		p_Obj.m_Trans.localPosition = Vector3.zero;
		p_Obj.m_GO.SetActive(false);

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

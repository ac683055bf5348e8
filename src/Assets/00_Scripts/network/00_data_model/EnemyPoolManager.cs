/*
 * Pools Enemy instances by object name; the base _Awake builds them from m_object_pool_data_arr
 * via init_object_pool. Taking an enemy activates its m_GO and detaches its m_Trans to the scene
 * root. Releasing parents m_Trans back under the manager at local zero and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;




public class EnemyPoolManager : object_pool_manager<EnemyPoolManager>
{
	protected Dictionary<string, CGameObjectPool<Enemy>> pool_object_dic = new Dictionary<string, CGameObjectPool<Enemy>>();

	public EnemyPoolManager()
	{

	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<Enemy> gameObject_object_pool = new CGameObjectPool<Enemy>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			Enemy obj = null;

			Enemy prefab = GallgPreafabCacshe.LoadPregabWithAssets<Enemy>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as Enemy;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.m_GO.SetActive(false);
			return obj;
		});

		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}

	public Enemy Get_pool_object(string p_key)
	{
		Enemy kObj = pool_object_dic[p_key].pop();

		if (!kObj.m_GO.activeSelf)
		{
			kObj.m_GO.SetActive(true);
		}

		kObj.m_Trans.parent = null;

		return kObj;
	}

	public T Get_pool_object<T>(string p_key) where T : Enemy
	{
		// Typed variant: the as-cast gives null when the popped enemy is not a T, and the m_GO
		// access then throws.
		T kObj = pool_object_dic[p_key].pop() as T;

		if (!kObj.m_GO.activeSelf)
		{
			kObj.m_GO.SetActive(true);
		}

		kObj.m_Trans.parent = null;

		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, Enemy p_Obj)
	{
		p_Obj.m_Trans.parent = this.transform;
		// Reparenting keeps the world position, so zeroing the local position parks the enemy at
		// the manager's origin.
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
				// Uses GameObject.DestroyObject, which destroys at the end of the frame instead of
				// at once as the other managers do.
				GameObject.DestroyObject(x);
			});
		}

		pool_object_dic.Clear();
		pool_object_dic = null;

		base._Destroy();
	}
}

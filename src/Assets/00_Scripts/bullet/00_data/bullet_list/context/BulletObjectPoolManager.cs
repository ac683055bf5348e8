/*
 * Keeps named pools of prebuilt bullets and also tracks which handed-out bullets carry the player
 * or enemy bullet tag, so they can be returned in bulk. _Awake builds the pools only when
 * p_ForceCreate is set; otherwise a caller must run init_object_pool or add a pool directly.
 * Get_pool_object pops, tracks, activates and detaches a bullet, and Relese_Pool_Object parents it
 * back under the manager, inactive. The two AllClear methods release tracked bullets, using each
 * bullet's name as its pool key.
 */
using UnityEngine;
using System.Collections.Generic;



public class BulletObjectPoolManager : object_pool_manager<BulletObjectPoolManager>
{
	public bool p_ForceCreate = false;
	protected Dictionary<string, CGameObjectPool<UbhBullet>> pool_object_dic = new Dictionary<string, CGameObjectPool<UbhBullet>>();
	List<UbhBullet> m_PlayerBulletList = new List<UbhBullet>();
	List<UbhBullet> m_EnemyBulletList = new List<UbhBullet>();
	/// <summary>
	/// Replaces the base _Awake, so pools are not built on wake unless p_ForceCreate is true.
	/// </summary>
	override protected void _Awake()
	{
		if (p_ForceCreate)
		{
			init_object_pool();
		}
	}

	override public void add_pool_object(string p_path, object_pool_data p_data)
	{
		CGameObjectPool<UbhBullet> gameObject_object_pool = new CGameObjectPool<UbhBullet>();
		gameObject_object_pool.set_resource_path(p_path);
		gameObject_object_pool.set_func(delegate ()
		{
			UbhBullet obj = null;

			UbhBullet prefab = GallgPreafabCacshe.LoadPregabWithAssets<UbhBullet>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as UbhBullet;
			// Unity appends "(Clone)" to instantiated names. Stripping it matters because the
			// AllClear methods pass the bullet's name as the pool key, so that name must match the
			// key the pool was registered under.
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.gameObject.SetActive(false);
			return obj;
		});
		// The count is narrowed to short, so it has to stay within 0 to 32767.
		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();

		// The pool is keyed by the data's object name, not by the path. Dictionary.Add throws if
		// that name is already registered, so building the same pools twice fails.
		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}
	public void add_pool_object_Manual(string p_Name, object_pool_data p_data)
	{
		CGameObjectPool<UbhBullet> gameObject_object_pool = new CGameObjectPool<UbhBullet>();
		gameObject_object_pool.set_resource_path(p_Name);
		gameObject_object_pool.set_func(delegate ()
		{
			UbhBullet obj = null;

			UbhBullet prefab = GallgPreafabCacshe.LoadPregabWithAssets<UbhBullet>(gameObject_object_pool.get_resource_path());
			obj = GameObject.Instantiate(prefab) as UbhBullet;
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			AddChild(transform, obj.transform);

			obj.gameObject.SetActive(false);
			return obj;
		});
		gameObject_object_pool.alloc_object((short)p_data.m_object_count);
		gameObject_object_pool.allocate();
		pool_object_dic.Add(p_data.m_object_name, gameObject_object_pool);
	}
	public UbhBullet Get_pool_object(string p_key)
	{
		UbhBullet kObj = pool_object_dic[p_key].pop();


		// Only bullets tagged EnemyBullet or PlayerBullet are tracked; any other bullet is handed
		// out but never reached by the AllClear methods.
		if (kObj.CompareTag("EnemyBullet"))
		{
			m_EnemyBulletList.Add(kObj);
		}
		else if (kObj.CompareTag("PlayerBullet"))
		{
			m_PlayerBulletList.Add(kObj);
		}

		kObj.gameObject.SetActive(true);
		// Setting parent to null keeps the world pose and moves the bullet to the scene root.
		kObj.transform.parent = null;


		return kObj;
	}

	/// <summary>
	/// Unlike the untyped overload, this neither tracks the bullet by tag nor detaches it from the
	/// manager. If the popped bullet is not a T, the cast yields null and the activeSelf check
	/// throws.
	/// </summary>
	public T Get_pool_object<T>(string p_key) where T : UbhBullet
	{
		T kObj = pool_object_dic[p_key].pop() as T;

		if (!kObj.gameObject.activeSelf)
		{
			kObj.gameObject.SetActive(true);
		}

		return kObj;
	}

	virtual public void Relese_Pool_Object(string p_Key, UbhBullet p_Obj)
	{
		p_Obj.transform.parent = m_Trans;
		p_Obj.gameObject.SetActive(false);

		pool_object_dic[p_Key].push(p_Obj);
	}
	public void PlayerBulletAllClear()
	{
		for (int i = 0; i < m_PlayerBulletList.Count; ++i)
		{
			// Bullets whose _Shooting is false are not released, yet the Clear below drops them
			// from the list too.
			if (m_PlayerBulletList[i]._Shooting)
				Relese_Pool_Object(m_PlayerBulletList[i].name, m_PlayerBulletList[i]);
		}
		m_PlayerBulletList.Clear();
	}

	public void EnemyBulletAllClear()
	{
		for (int i = 0; i < m_EnemyBulletList.Count; ++i)
		{
			if (m_EnemyBulletList[i]._Shooting)
				Relese_Pool_Object(m_EnemyBulletList[i].name, m_EnemyBulletList[i]);
		}

		m_EnemyBulletList.Clear();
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

/// <summary>
/// Pools plain GameObjects by name for the deck's wing objects, loaded from prefab paths and kept
/// inactive under this manager until requested. It works the same way as the other pool managers,
/// but uses GameObject's own transform and SetActive because there is no wrapper component.
/// </summary>
public class UIDeckWingPoolManager : object_pool_manager<UIDeckWingPoolManager>
{
    
    /// <summary>
    /// The name passed to Get_pool_object and Relese_Pool_Object must match m_object_name from
    /// registration.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, CGameObjectPool<UnityEngine.GameObject>> pool_object_dic = new System.Collections.Generic.Dictionary<string, CGameObjectPool<UnityEngine.GameObject>>();

    public override void add_pool_object(string p_path, object_pool_data p_data)
    {
        CGameObjectPool<UnityEngine.GameObject> object_pool = new CGameObjectPool<UnityEngine.GameObject>();
        object_pool.set_resource_path(p_path);
        object_pool.set_func(() =>
        {
            // Uses the non-generic prefab loader because the pooled type is GameObject itself.
            UnityEngine.GameObject prefab = GallgPreafabCacshe.LoadPregabWithAssets(object_pool.get_resource_path());
            UnityEngine.GameObject obj = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(prefab);
            obj.name = obj.name.Replace("(Clone)", string.Empty);
            AddChild(transform, obj.transform, false);
            obj.SetActive(false);
            return obj;
        });
        // The factory is set before allocation is requested. Registering a duplicate name makes
        // Dictionary.Add throw.
        object_pool.alloc_object((short)p_data.m_object_count);
        object_pool.allocate();
        pool_object_dic.Add(p_data.m_object_name, object_pool);
    }

    public UnityEngine.GameObject Get_pool_object(string p_key)
    {
        // An unknown key throws KeyNotFoundException. The object keeps the manager as its parent.
        UnityEngine.GameObject obj = pool_object_dic[p_key].pop();
        if (!obj.activeSelf)
            obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Overrides the base release. It reparents the object to this manager, zeroes its local
    /// position, disables it and pushes it back.
    /// </summary>
    public override void Relese_Pool_Object(string p_Key, UnityEngine.GameObject p_Obj)
    {
        p_Obj.transform.parent = transform;
        p_Obj.transform.localPosition = UnityEngine.Vector3.zero;
        p_Obj.SetActive(false);
        pool_object_dic[p_Key].push(p_Obj);
    }

    protected override void _Destroy()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, CGameObjectPool<UnityEngine.GameObject>> pair in pool_object_dic)
        {
            // Every pooled object is destroyed immediately, then the dictionary is cleared and set
            // to null.
            pair.Value.deallocate(x => UnityEngine.Object.DestroyImmediate(x));
        }
        pool_object_dic.Clear();
        pool_object_dic = null;
        base._Destroy();
    }
}

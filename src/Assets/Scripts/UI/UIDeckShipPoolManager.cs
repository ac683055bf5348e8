/// <summary>
/// Keeps named pools of DeckObjectShip instances, each filled from a prefab path, and hands them
/// out and takes them back by that name. Spare objects wait inactive under this manager's
/// transform. Teardown destroys them all.
/// </summary>
public class UIDeckShipPoolManager : object_pool_manager<UIDeckShipPoolManager>
{
    /// <summary>
    /// Keyed by object_pool_data.m_object_name, not by the resource path, so Get and Release must
    /// use the registered name.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, CGameObjectPool<DeckObjectShip>> pool_object_dic = new System.Collections.Generic.Dictionary<string, CGameObjectPool<DeckObjectShip>>();

    public override void add_pool_object(string p_path, object_pool_data p_data)
    {
        CGameObjectPool<DeckObjectShip> object_pool = new CGameObjectPool<DeckObjectShip>();
        object_pool.set_resource_path(p_path);
        // The factory loads the prefab through the pool's stored path, strips the "(Clone)" suffix
        // Unity adds, parents the copy under this manager and disables it.
        object_pool.set_func(() =>
        {
            DeckObjectShip prefab = GallgPreafabCacshe.LoadPregabWithAssets<DeckObjectShip>(object_pool.get_resource_path());
            DeckObjectShip obj = UnityEngine.Object.Instantiate<DeckObjectShip>(prefab);
            obj.name = obj.name.Replace("(Clone)", string.Empty);
            AddChild(transform, obj.m_Trans, false);
            obj.m_GO.SetActive(false);
            return obj;
        });
        // The count is narrowed to short, so it has to fit in 16 bits. Dictionary.Add throws if
        // the name is already registered.
        object_pool.alloc_object((short)p_data.m_object_count);
        object_pool.allocate();
        pool_object_dic.Add(p_data.m_object_name, object_pool);
    }

    public DeckObjectShip Get_pool_object(string p_key)
    {
        // An unregistered key throws KeyNotFoundException. The parent is not changed here, so the
        // ship stays under this manager until the caller moves it.
        DeckObjectShip obj = pool_object_dic[p_key].pop();
        if (!obj.m_GO.activeSelf)
            obj.m_GO.SetActive(true);
        return obj;
    }

    public void Relese_Pool_Object(string p_Key, DeckObjectShip p_Obj)
    {
        // Moves the object back under the manager at local zero and disables it before returning
        // it to its pool.
        p_Obj.m_Trans.parent = transform;
        p_Obj.m_Trans.localPosition = UnityEngine.Vector3.zero;
        p_Obj.m_GO.SetActive(false);
        pool_object_dic[p_Key].push(p_Obj);
    }

    protected override void _Destroy()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, CGameObjectPool<DeckObjectShip>> pair in pool_object_dic)
        {
            // Destroys every pooled object immediately. The dictionary is then nulled, so any
            // later call on this manager throws.
            pair.Value.deallocate(x => UnityEngine.Object.DestroyImmediate(x));
        }
        pool_object_dic.Clear();
        pool_object_dic = null;
        base._Destroy();
    }
}

/// <summary>
/// Pools WarpFormation objects by registration name, built from prefab paths. A taken object is
/// activated and detached to the scene root, and a released one goes back inactive under this
/// manager. Teardown destroys them all.
/// </summary>
public class WarpFormationPoolManager : object_pool_manager<WarpFormationPoolManager>
{
    
    /// <summary>
    /// The registration name m_object_name keys this dictionary. Get and Release must use it.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, CGameObjectPool<WarpFormation>> pool_object_dic = new System.Collections.Generic.Dictionary<string, CGameObjectPool<WarpFormation>>();

    public override void add_pool_object(string p_path, object_pool_data p_data)
    {
        CGameObjectPool<WarpFormation> object_pool = new CGameObjectPool<WarpFormation>();
        object_pool.set_resource_path(p_path);
        // The factory loads the prefab through the stored path, drops "(Clone)" from the name,
        // parents the copy to this manager and disables it.
        object_pool.set_func(() =>
        {
            WarpFormation prefab = GallgPreafabCacshe.LoadPregabWithAssets<WarpFormation>(object_pool.get_resource_path());
            WarpFormation obj = UnityEngine.Object.Instantiate<WarpFormation>(prefab);
            obj.name = obj.name.Replace("(Clone)", string.Empty);
            AddChild(transform, obj.transform, false);
            obj.m_GO.SetActive(false);
            return obj;
        });
        // Dictionary.Add throws on a duplicate name, and the count must fit in a short.
        object_pool.alloc_object((short)p_data.m_object_count);
        object_pool.allocate();
        pool_object_dic.Add(p_data.m_object_name, object_pool);
    }

    public WarpFormation Get_pool_object(string p_key)
    {
        WarpFormation obj = pool_object_dic[p_key].pop();
        if (!obj.m_GO.activeSelf)
            obj.m_GO.SetActive(true);
        // Setting the parent to null makes the formation a scene root object, unlike the other
        // managers that place objects under m_Root.
        obj.m_Trans.parent = null;
        return obj;
    }

    /// <summary>
    /// Reattaches the formation to this manager at local zero and disables it before it goes back
    /// into the pool.
    /// </summary>
    public virtual void Relese_Pool_Object(string p_Key, WarpFormation p_Obj)
    {
        p_Obj.m_Trans.parent = transform;
        p_Obj.m_Trans.localPosition = UnityEngine.Vector3.zero;
        p_Obj.m_GO.SetActive(false);
        pool_object_dic[p_Key].push(p_Obj);
    }

    protected override void _Destroy()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, CGameObjectPool<WarpFormation>> pair in pool_object_dic)
        {
            // Each pooled formation is destroyed immediately. The dictionary is then nulled, so
            // later calls throw.
            pair.Value.deallocate(x => UnityEngine.Object.DestroyImmediate(x));
        }
        pool_object_dic.Clear();
        pool_object_dic = null;
        base._Destroy();
    }
}

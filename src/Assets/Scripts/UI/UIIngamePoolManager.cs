/// <summary>
/// Pools UIIngameObject instances by name and gives each one out active under m_Root. Release moves
/// it back under this manager, inactive at local zero. Each pool is built from a prefab path with a
/// factory that creates hidden, renamed copies, and teardown destroys every pooled object.
/// </summary>
public class UIIngamePoolManager : object_pool_manager<UIIngamePoolManager>
{
    /// <summary>
    /// Parent for objects while they are handed out. If it is null, Unity puts them at the scene
    /// root.
    /// </summary>
    public UnityEngine.Transform m_Root;
    
    /// <summary>
    /// Keyed by the registration name m_object_name. Get and Release look up this same key.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, CGameObjectPool<UIIngameObject>> pool_object_dic = new System.Collections.Generic.Dictionary<string, CGameObjectPool<UIIngameObject>>();

    public override void add_pool_object(string p_path, object_pool_data p_data)
    {
        CGameObjectPool<UIIngameObject> object_pool = new CGameObjectPool<UIIngameObject>();
        object_pool.set_resource_path(p_path);
        // The factory strips Unity's "(Clone)" suffix from the name and starts each copy inactive
        // under this manager.
        object_pool.set_func(() =>
        {
            UIIngameObject prefab = GallgPreafabCacshe.LoadPregabWithAssets<UIIngameObject>(object_pool.get_resource_path());
            UIIngameObject obj = UnityEngine.Object.Instantiate<UIIngameObject>(prefab);
            obj.name = obj.name.Replace("(Clone)", string.Empty);
            AddChild(transform, obj.transform, false);
            obj.m_GO.SetActive(false);
            return obj;
        });
        // The requested count is cast to short before the pool allocates.
        object_pool.alloc_object((short)p_data.m_object_count);
        object_pool.allocate();
        pool_object_dic.Add(p_data.m_object_name, object_pool);
    }

    public UIIngameObject Get_pool_object(string p_key)
    {
        UIIngameObject obj = pool_object_dic[p_key].pop();
        if (!obj.m_GO.activeSelf)
            obj.m_GO.SetActive(true);
        // Reparenting happens after activation, so the object is already active when it moves
        // under m_Root.
        obj.m_Trans.parent = m_Root;
        return obj;
    }

    /// <summary>
    /// Same as the non-generic version, but the result is cast with as, so it is null when the
    /// pooled object is not a T.
    /// </summary>
    public T Get_pool_object<T>(string p_key) where T : UIIngameObject
    {
        UIIngameObject obj = pool_object_dic[p_key].pop();
        if (!obj.m_GO.activeSelf)
            obj.m_GO.SetActive(true);
        obj.m_Trans.parent = m_Root;
        return obj as T;
    }

    public virtual void Relese_Pool_Object(string p_Key, UIIngameObject p_Obj)
    {
        // Reverses Get_pool_object by parenting back to the manager, zeroing the local position
        // and disabling the object before the push.
        p_Obj.m_Trans.parent = transform;
        p_Obj.m_Trans.localPosition = UnityEngine.Vector3.zero;
        p_Obj.m_GO.SetActive(false);
        pool_object_dic[p_Key].push(p_Obj);
    }

    protected override void _Destroy()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, CGameObjectPool<UIIngameObject>> pair in pool_object_dic)
        {
            // Destroys each pooled object immediately. After the dictionary is nulled, any further
            // Get or Release call throws.
            pair.Value.deallocate(x => UnityEngine.Object.DestroyImmediate(x));
        }
        pool_object_dic.Clear();
        pool_object_dic = null;
        base._Destroy();
    }
}

/// <summary>
/// Pools UIShopSuccessItem objects by registration name. Taken items are activated and put under
/// m_Root, and released items go back inactive under this manager at local zero. Each pool gets a
/// factory for its prefab path and an allocation count when it is registered, and teardown destroys
/// every item and drops the dictionary.
/// </summary>
public class UILobbyPoolManager : object_pool_manager<UILobbyPoolManager>
{
    /// <summary>
    /// Parent for items while they are in use. A null value puts them at the scene root.
    /// </summary>
    public UnityEngine.Transform m_Root;
    
    /// <summary>
    /// Keys are the m_object_name values given at registration, not prefab paths.
    /// </summary>
    protected System.Collections.Generic.Dictionary<string, CGameObjectPool<UIShopSuccessItem>> pool_object_dic = new System.Collections.Generic.Dictionary<string, CGameObjectPool<UIShopSuccessItem>>();

    public override void add_pool_object(string p_path, object_pool_data p_data)
    {
        CGameObjectPool<UIShopSuccessItem> object_pool = new CGameObjectPool<UIShopSuccessItem>();
        object_pool.set_resource_path(p_path);
        // The factory removes the "(Clone)" suffix from each new copy and keeps it disabled under
        // this manager until it is requested.
        object_pool.set_func(() =>
        {
            UIShopSuccessItem prefab = GallgPreafabCacshe.LoadPregabWithAssets<UIShopSuccessItem>(object_pool.get_resource_path());
            UIShopSuccessItem obj = UnityEngine.Object.Instantiate<UIShopSuccessItem>(prefab);
            obj.name = obj.name.Replace("(Clone)", string.Empty);
            AddChild(transform, obj.transform, false);
            obj.m_GO.SetActive(false);
            return obj;
        });
        // The count is cast to short. Registering the same name twice throws from Dictionary.Add.
        object_pool.alloc_object((short)p_data.m_object_count);
        object_pool.allocate();
        pool_object_dic.Add(p_data.m_object_name, object_pool);
    }

    public UIShopSuccessItem Get_pool_object(string p_key)
    {
        // An unregistered key throws KeyNotFoundException. The item is activated before it is
        // moved under m_Root.
        UIShopSuccessItem obj = pool_object_dic[p_key].pop();
        if (!obj.m_GO.activeSelf)
            obj.m_GO.SetActive(true);
        obj.m_Trans.parent = m_Root;
        return obj;
    }

    public T Get_pool_object<T>(string p_key) where T : UIIngameObject
    {
        UIShopSuccessItem obj = pool_object_dic[p_key].pop();
        if (!obj.m_GO.activeSelf)
            obj.m_GO.SetActive(true);
        obj.m_Trans.parent = m_Root;
        return obj as T;
    }

    public virtual void Relese_Pool_Object(string p_Key, UIShopSuccessItem p_Obj)
    {
        // Puts the item back under this manager at local zero and disables it before pushing it to
        // its pool.
        p_Obj.m_Trans.parent = transform;
        p_Obj.m_Trans.localPosition = UnityEngine.Vector3.zero;
        p_Obj.m_GO.SetActive(false);
        pool_object_dic[p_Key].push(p_Obj);
    }

    protected override void _Destroy()
    {
        foreach (System.Collections.Generic.KeyValuePair<string, CGameObjectPool<UIShopSuccessItem>> pair in pool_object_dic)
        {
            // Destroys pooled items immediately, and the later null assignment makes every
            // following call on this manager throw.
            pair.Value.deallocate(x => UnityEngine.Object.DestroyImmediate(x));
        }
        pool_object_dic.Clear();
        pool_object_dic = null;
        base._Destroy();
    }
}

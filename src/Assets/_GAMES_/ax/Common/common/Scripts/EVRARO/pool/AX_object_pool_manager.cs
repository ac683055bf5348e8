using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

// pools of reused objects, one per key
public class AX_object_pool_manager
{
    class pool
    {
        public Func<interface_pool_object> create;
        public Stack<interface_pool_object> objects = new Stack<interface_pool_object>();
    }

    Dictionary<string, pool> m_pools = new Dictionary<string, pool>();

    public void register_pool<T>( string p_key, int p_count ) where T : interface_pool_object, new()
    {
        pool _pool = new pool();
        _pool.create = () =>
        {
            T _obj = new T();
            _obj.on_one_time_init_pool();
            return _obj;
        };

        for ( int i = 0; i < p_count; ++i )
        {
            _pool.objects.Push( _pool.create() );
        }

        m_pools.Add( p_key, _pool );
    }

    public object pop( string p_key )
    {
        pool _pool = m_pools[ p_key ];
        interface_pool_object _obj = _pool.objects.Count > 0 ? _pool.objects.Pop() : _pool.create();
        _obj.on_refresh_object_pool();
        return _obj;
    }

    public void store<T>( string p_key, T p_obj ) where T : interface_pool_object
    {
        p_obj.on_store_object_pool();
        m_pools[ p_key ].objects.Push( p_obj );
    }
}

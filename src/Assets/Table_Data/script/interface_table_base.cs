/*
 * is_init_finished starts false and only subclasses can set it. TableLoadManager reads it to
 * decide whether to call load_data and whether all tables are ready.
 */
using System;
using UnityEngine;


public abstract class interface_table_base
{
    public interface_table_base()
    {
        is_init_finished = false;
    }

    public bool is_init_finished { get; protected set; }

    public abstract void load_data();
    public abstract void release_data();
    
    public abstract System.Type object_type();
    public abstract table_object_base get_object(int p_key);
    public abstract TObject get_object<TObject>(int p_key) where TObject : table_object_base;
}

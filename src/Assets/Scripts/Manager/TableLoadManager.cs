/*
 * Keeps one instance per table type in a list. TableLoading looks the type up, creates it through
 * its parameterless constructor if absent, and calls load_data unless is_init_finished is already
 * true. is_all_data_load_finished reports whether every held table is loaded. The list is created
 * in _Awake, so these calls need that to have run first.
 */
using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

public class TableLoadManager : DontDestroySingleton<TableLoadManager>
{
    List<interface_table_base> m_list_tables;

    public List<interface_table_base> list_tables
    {
        get { return m_list_tables; }
    }

    protected override void _Awake()
    {
        m_list_tables = new List<interface_table_base>();
    }

    public T get_table<T>() where T : interface_table_base
    {
        // Matches the exact runtime type only, so a subclass of T is not found, and null is
        // returned when nothing matches.
        return m_list_tables.Find( x => x.GetType() == typeof(T) ) as T;
    }
    public interface_table_base get_table(Type p_findtype )
    {
        return m_list_tables.Find( x => x.GetType() == p_findtype );
    }

    public T TableLoading<T>() where T : interface_table_base, new()
    {
        return TableLoading( typeof(T) ) as T;
    }
    public interface_table_base TableLoading(Type p_loadtype )
    {
        interface_table_base _table = this.get_table(p_loadtype);

        if (_table == null)
        {
            _table = Activator.CreateInstance( p_loadtype ) as interface_table_base;
            m_list_tables.Add(_table);
        }

        if( _table.is_init_finished == false )
        {
            _table.load_data();
        }

        return _table;
    }

    public void release_table()
    {
		// Only empties the list; release_data is not called on the removed tables.
		m_list_tables.Clear();
    }
    public bool is_all_data_load_finished()
    {
        return m_list_tables.TrueForAll( x => x.is_init_finished );
    }

}

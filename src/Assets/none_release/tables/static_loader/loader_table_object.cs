/*
 * Queues loader object names taken from a data table. For each requested row index it reads the
 * row from the TTable table held by TableLoadManager, picks one resource name from that row's
 * res_names, and queues it on the loader_base list.
 */
using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

namespace EVRARO.RL
{
    public abstract class loader_table_object<T, TTable> : loader_base<T> where T : loader_table_object<T, TTable>
                                                                           where TTable : interface_table_base
    {
        protected Type table_type
        {
            get { return typeof(TTable); }
        }

        /// <summary>
        /// p_res_index chooses which entry of each row's res_names to use, and p_arr_index lists
        /// the rows. Names are queued in p_arr_index order, so indices 5 and 2 give the names of
        /// row 5 then row 2.
        /// </summary>
        public void add_load_object_seq(int p_res_index, params int[] p_arr_index)
        {
            var _z_table = DontDestroySingleton<TableLoadManager>.instance.get_table(table_type);

            var _z_list_load_pref = new List<string>();

            for (int i = 0; i < p_arr_index.Length; i++)
            {
                var _z_seq = p_arr_index[i];

                var _z_res_table = _z_table.get_object(_z_seq) as interface_load_object_table;

                _z_list_load_pref.Add(_z_res_table.res_names[p_res_index]);
            }

            add_load_object_prefab_name(_z_list_load_pref.ToArray());
        }
    }
}

/*
 * Declares the wave row, which holds only a Pattern value, and a table whose rows are copied from
 * the WaveInfo array held by data_manager.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Wave_Info : table_object_base
{
    public int Pattern;
}


public class table_Wave : table_base<table_Wave_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "WaveTable"; }
    }

    /// <summary>
    /// Adds each WaveInfo row under its Index. A row whose Add throws is logged and skipped, and
    /// is_init_finished is set after all rows are tried.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.WaveInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Wave_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

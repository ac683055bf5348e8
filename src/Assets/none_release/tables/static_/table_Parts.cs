/*
 * Declares the parts row, which nests one table_PartsAngle_Info and an array of
 * table_PartsLevel_Info, and a table loaded from the PartsInfo array of data_manager's game data.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Parts_Info : table_object_base
{
    public string PrefabName;
    public table_PartsAngle_Info PartsBulletAngle;
    /// <summary>
    /// Per-level data for the part, held as nested table_PartsLevel_Info rows.
    /// </summary>
    public table_PartsLevel_Info[] PartsLevel;
}

public class table_Parts : table_base<table_Parts_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "PartsTable"; }
    }

    /// <summary>
    /// Keys each PartsInfo row by Index. A failing Add is logged with the Index and skipped, and
    /// is_init_finished is set when the loop finishes.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PartsInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Parts_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

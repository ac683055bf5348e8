/*
 * Declares the nitro row (name, distance, in-game box, text keys, total count and score) and a
 * table that takes its rows from the NitroInfo array of the game data held by data_manager.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;


[Serializable]
public class table_Nitro_Info : table_object_base
{
    public string Name;
    public int Distance;
    public int IngameBox;
    public string NameTextKey;
    public string ClassTextKey;
    public string TypeTextKey;
    public string ContentsTextKey;
    public int TotalNum;
    public int Score;
}

public class table_Nitro : table_base<table_Nitro_Info>
{
    /// <summary>
    /// Joins table_object_define.bindir_name with a table file name.
    /// </summary>
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "IngameItemTable"; }
    }

    /// <summary>
    /// Rows are keyed by Index. If Add throws for a row, the message and Index are logged and
    /// loading moves on. is_init_finished is set at the end in every non-throwing run.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.NitroInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Nitro_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

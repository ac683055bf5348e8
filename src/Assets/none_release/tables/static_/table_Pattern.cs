/*
 * Declares the pattern row (pattern index, list of detail entries, spacing time, group and score)
 * and a table whose rows are copied from the PatternInfo array of data_manager's game data.
 */
using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Pattern_Info : table_object_base
{
    public int PatternIdx;
    /// <summary>
    /// Starts as an empty list, so a row built in code never has a null detail list.
    /// </summary>
    public List<Pattern_Table_Data> PatternDetail = new List<Pattern_Table_Data>();
    public float SpaceTime;
    public int Group;
    public int Score;
}

public class table_Pattern : table_base<table_Pattern_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "Patterntable"; }
    }

    /// <summary>
    /// Adds each PatternInfo row under its Index. A row whose Add throws is logged and skipped, and
    /// is_init_finished is set after the loop.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PatternInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Bullet_Angle_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

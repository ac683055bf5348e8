/*
 * Declares the mission reward box row (mission type and three reward item slots) and a table that
 * copies its rows from the RewardBoxMission array held by data_manager.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;


[Serializable]
public class table_RewardBox_Mission_Info : table_object_base
{
    public int MissionType;
    public int RewardItem01;
    public int RewardItem02;
    public int RewardItem03;
}

public class table_RewardBox_Mission : table_base<table_RewardBox_Mission_Info>
{
    /// <summary>
    /// Returns an empty path; the table is filled by load_data.
    /// </summary>
    protected override string binpath
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// Each RewardBoxMission row is added under its Index. An Add that throws is logged and that
    /// row dropped, and is_init_finished is set at the end.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.RewardBoxMission;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_RewardBox_Mission_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

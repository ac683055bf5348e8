/*
 * Declares the planet row (name key, start and finish index, reward array and PlanetState) and a
 * table filled from the PlanetInfo array in data_manager's game data.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Planet_Info : table_object_base
{
    public string NameTextKey;
    public int StartIndex;
    public int FinishIndex;
    public Planet_Reward_Data[] Reward;
    public PlanetState State;
}

public class table_Planet : table_base<table_Planet_Info>
{
    /// <summary>
    /// Returns an empty path; rows come only from load_data.
    /// </summary>
    protected override string binpath
    {
        get { return string.Empty; }
    }
    
    /// <summary>
    /// Keys each PlanetInfo row by Index. A row whose Add throws is logged with its Index and
    /// skipped, and is_init_finished is set once all rows are tried.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PlanetInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Planet_Info) + ", index : " + arr[i].Index);
            }
        }
        
        is_init_finished = true;
    }
}

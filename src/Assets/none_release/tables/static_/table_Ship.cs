/*
 * Declares the ship row and its per-level row, with a table for each. A ship row carries text
 * keys, prefab, class and type, bullet icon and sound, max level, HP, bullet angle, parts, counts
 * and rewards. It also nests an array of level rows, and the ship table is loaded from
 * data_manager's game data.
 */
using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Ship_Info : table_object_base
{
    public string NameTextKey;
    public string PrefabName;
    public string ClassTextKey;
    public string TypeTextKey;

    public int Class;
    public int Type;
    public string BulletIcon;
    public int MaxLevel;
    public int HP;
    public int BulletAngle;
    public int Parts;
    
    public int TotalNum;
    public int Chip;
    public int RewardRuby;
    public string BulletSound;
    /// <summary>
    /// Per-level data nested in the ship row itself, one table_Ship_Level_Info per entry.
    /// </summary>
    public table_Ship_Level_Info[] LevelInfo;
}

public class table_Ship : table_base<table_Ship_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "ShipTable"; }
    }

    /// <summary>
    /// Adds every ShipInfo row under its Index. A row whose Add throws is logged with its Index and
    /// skipped, and is_init_finished is set afterwards.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.ShipInfo;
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

/// <summary>
/// One ship level: character speed and a list of bullet point values.
/// </summary>
[Serializable]
public class table_Ship_Level_Info : table_object_base
{
    public float ChSpeed;
    /// <summary>
    /// Initialised empty, so a row made in code has a usable list.
    /// </summary>
    public List<int> BulletPoint = new List<int>();
}

/// <summary>
/// Table for ship level rows under bindir_name.
/// </summary>
public class table_Ship_Level : table_base<table_Ship_Level_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "ShipLevelTable"; }
    }
}

/*
 * Declares the wing row and its per-level row, with a table for each. A wing row carries name,
 * class and type keys, prefab, bullet icon and sound, max level, counts, rewards and a nested
 * array of level rows. The wing table is loaded from data_manager's game data.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Wing_Info : table_object_base
{
    public string NameTextKey;
    public string PrefabName;
    public string ClassTextKey;
    public int Class;
    public int Type;
    public string BulletIcon;
    public string TypeTextKey;

    public int MaxLevel;
    public int TotalNum;
    public int Chip;
    public int RewardRuby;
    public string BulletSound;
    /// <summary>
    /// Per-level data nested in the wing row, one table_WingLevel_Info per entry.
    /// </summary>
    public table_WingLevel_Info[] LevelInfo;
}

public class table_Wing : table_base<table_Wing_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "WingTable"; }
    }

    /// <summary>
    /// Keys each WingInfo row by Index. A failed Add is logged with the Index and that row skipped,
    /// and is_init_finished is set after the loop.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.WingInfo;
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
/// One wing level, holding a single bullet point value.
/// </summary>
[Serializable]
public class table_WingLevel_Info : table_object_base
{
    public int BulletPoint;
}

/// <summary>
/// Table for wing level rows under bindir_name.
/// </summary>
public class table_WingLevel : table_base<table_WingLevel_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "WingLevelTable"; }
    }
}

/*
 * Declares the in-game item row (group type, probability, prefab, item type, Get amount and effect
 * name) and a table that copies these rows out of the game data held by data_manager.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;


[Serializable]
public class table_IngameItem_Info : table_object_base
{
    public int GroupType;
    public int Probability;
    public string PrefabName;
    public IngameItemType ItemType;
    public int Get;
    public string EffectName;
}

public class table_IngameItem : table_base<table_IngameItem_Info>
{
    /// <summary>
    /// Joins table_object_define.bindir_name with this table's file name.
    /// </summary>
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "IngameItemTable"; }
    }

    /// <summary>
    /// Adds each InGameItemInfo row under its Index. A row whose Add throws is logged with that
    /// Index and skipped, so later rows still load. is_init_finished is set after the loop even if
    /// rows failed or the array was empty.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.InGameItemInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_IngameItem_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Boss_Info : table_object_base
{
    public string PrefabName;
    public int BossHP;
    public List<int> PartsHP = new List<int>();
    public int Score;
    public int ItemDrop;
    public int InGameItemGroup;
    public int ItemMin;
    public int ItemMax;
    public int BossItemMin;
    public int BossItemMax;
}

public class table_Boss : table_base<table_Boss_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "BossTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.BossInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Boss_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

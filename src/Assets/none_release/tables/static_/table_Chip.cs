using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Chip_Info : table_object_base
{
    public string NameTextKey;
    public string TypeTextKey;
    public int Class;
    public int Type;
}

public class table_Chip : table_base<table_Chip_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "ChipTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.ChipInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Chip_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

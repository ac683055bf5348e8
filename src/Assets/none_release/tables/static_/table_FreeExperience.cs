using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_FreeExperience_Info : table_object_base
{
    public int PlayCount;
    public int BuyValue;
}

public class table_FreeExperience : table_base<table_FreeExperience_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "FreeExperienceTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.FreeExperienceInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_FreeExperience_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

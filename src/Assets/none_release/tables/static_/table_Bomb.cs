using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Bomb_Info : table_object_base
{
    public string NameTextKey;
    public string ClassTextKey;
    public string TypeTextKey;

    public string PrefabName;
    public int Power;
    public int TotalNum;
    public string ContentsTextKey;
}

public class table_Bomb : table_base<table_Bomb_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "BombTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.BombInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Bomb_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

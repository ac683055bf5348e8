using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Helper_Info : table_object_base
{
    public string NameTextKey;
    public string PrefabName;
    public string ClassTextKey;
    public string TypeTextKey;
    public string ContentsTextKey;

    public int Class;
    public int Type;
    public int BulletNumber;
    public int Power;
    public int ScoreIncrease;
    public int GoldIncrease;
    public float Magnet;
}

public class table_Helper : table_base<table_Helper_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "HelperTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.HelperInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Helper_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

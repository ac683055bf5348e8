using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_InappItem_Info : table_object_base
{
    public string GoogleID;
    public string AppleID;
    public int GetRuby;

    public string NameTextKey;
    public string IconImage;
    public string CardTopImage;
    public string CardBottomImage;
}

public class table_InappItem : table_base<table_InappItem_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "InappItemTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.InAppItemInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_InappItem_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

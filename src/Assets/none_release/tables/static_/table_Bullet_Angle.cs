using System;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Bullet_Angle_Info : table_object_base
{
    public List<float> PointAngle = new List<float>();
}

public class table_Bullet_Angle : table_base<table_Bullet_Angle_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "BulletAngleTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.BulletAngleInfo;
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

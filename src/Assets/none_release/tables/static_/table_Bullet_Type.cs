using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Bullet_Type_Info : table_object_base
{
    public string PrefabName;
    public string BulletName;
    public string Bullet02Name;
    public int Type;
    public float BulletDelay;
    public float BulletInterval;
    public int BulletNumber;
    public float BulletSpeed;
    public int Power;
    public int Penetration;
}

public class table_Bullet_Type : table_base<table_Bullet_Type_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "BulletTypeTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.BulletTypeInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Bullet_Type_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

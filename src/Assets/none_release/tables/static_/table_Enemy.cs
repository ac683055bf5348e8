using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Enemy_Info : table_object_base
{
    public string PrefabName;
    public string PrefabsName;
    public string ExplosionEffect;
    public int HP;
    public int HPMax;
    public float MoveSpeed;
    public float MoveSpeedMax;
    public float BulletSpeed;
    public float BulletSpeedMax;
    public float BulletDelay;
    public float BulletDelayMax;
    public int BulletPower;
    public int Score;
    public int ItemDrop;
    public int InGameItemGroup;
}

public class table_Enemy : table_base<table_Enemy_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "EnemyTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.EnemyInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Enemy_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_Card_Upgrade_Info : table_object_base
{
    public int CardType;
    public int Level;
    public int CardNum;
    public int BuyType;
    public int UpgradePrice;
}

public class table_Card_Upgrade : table_base<table_Card_Upgrade_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "CardUpgradeTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.CardUpgradeInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_Card_Upgrade_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_BoosterShop_Info : table_object_base
{
    public int BuyType;
    public int Price;
    public int Increment;
    public int ExpireTime;

    public string NameTextKey;
    public string IconImage;
    public string CardTopImage;
    public string CardBottomImage;
}

public class table_BoosterShop : table_base<table_BoosterShop_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "BoosterShopTable"; }
    }

    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.BoosterShopInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_BoosterShop_Info) + ", index : " + arr[i].Index);
            }
        }

        is_init_finished = true;
    }
}

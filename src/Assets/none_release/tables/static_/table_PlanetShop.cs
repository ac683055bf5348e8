/*
 * Declares the planet shop row (buy type, price, reward, name key and three card/icon images) and
 * a table whose rows are copied from the PlanetShopInfo array held by data_manager.
 */
using System;
using CYNOVIA.Common.Utils;
using UnityEngine;

[Serializable]
public class table_PlanetShop_Info : table_object_base
{
    public int BuyType;
    public int Price;
    public int Reward;
    
    public string NameTextKey;
    public string IconTopImage;
    public string CardTopImage;
    public string CardBottomImage;
}

public class table_PlanetShop : table_base<table_PlanetShop_Info>
{
    /// <summary>
    /// Returns an empty path; this table relies on load_data for its rows.
    /// </summary>
    protected override string binpath
    {
        get { return string.Empty; }
    }
    
    /// <summary>
    /// Adds every PlanetShopInfo row under its Index. A failed Add is logged and that row is left
    /// out, and is_init_finished is set after the loop.
    /// </summary>
    public override void load_data()
    {
        var arr = DontDestroySingleton<data_manager>.instance.user_info.m_GameData.data.PlanetShopInfo;
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                dataList.Add(arr[i].Index, arr[i]);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError("type : " + typeof(table_PlanetShop_Info) + ", index : " + arr[i].Index);
            }
        }
        
        is_init_finished = true;
    }
}

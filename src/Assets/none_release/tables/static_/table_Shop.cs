/*
 * Declares the shop row (tab, buy type, item index, price and its increase, icon and card images,
 * Sell and Event values) and a table whose load_data override adds no rows.
 */
using System;
using CYNOVIA.Common.Utils;

[Serializable]
public class table_Shop_Info : table_object_base
{
    public int TabType;
    public int BuyType;
    public int ItemIndex;
    public int Price;
    public int PriceIncrease;
    public string Icon;
    public string CardTop;
    public string CardBottom;
    public int Sell;
    public int Event;
}

public class table_Shop : table_base<table_Shop_Info>
{
    protected override string binpath
    {
        get { return string.Empty; }
    }

    public override void load_data()
    {
    }
}

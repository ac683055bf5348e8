/*
 * Declares the left/right bullet point row that table_Parts_Info holds per level, plus its table.
 */
using System;
using UnityEngine;

[Serializable]
public class table_PartsLevel_Info : table_object_base
{
    public int BulletPointR;
    public int BulletPointL;
}

public class table_PartsLevel : table_base<table_PartsLevel_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "PartsLevelTable"; }
    }
}

/*
 * Declares the left/right angle row that table_Parts_Info embeds, plus its table under
 * bindir_name.
 */
using System;
using UnityEngine;

[Serializable]
public class table_PartsAngle_Info : table_object_base
{
    public float LAngle;
    public float RAngle;
}

public class table_PartsAngle : table_base<table_PartsAngle_Info>
{
    protected override string binpath
    {
        get { return table_object_define.bindir_name + "PartsAngleTable"; }
    }
}

using System;

[Serializable]
public class table_object_base
{
    public int Index;
}

public static class table_object_define
{
    public const string bindir_name = "Table/";
}

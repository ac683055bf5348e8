namespace EVRARO.RL
{
    // a table row that names the resources to load
    public interface interface_load_object_table
    {
        string[] res_names { get; }
    }
}

namespace CYNOVIA.Common.Utils
{
    // an object kept by AX_object_pool_manager
    public interface interface_pool_object
    {
        void on_one_time_init_pool();
        void on_one_time_release_pool();
        void on_refresh_object_pool();
        void on_store_object_pool();
    }
}

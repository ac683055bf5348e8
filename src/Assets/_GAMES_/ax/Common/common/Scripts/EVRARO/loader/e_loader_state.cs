namespace EVRARO.RL
{
    public enum e_loader_state
    {
        _e_init,
        _e_ready,
        _e_loading,
        _e_loading_error,
        _e_finish,
    }
}

using UnityEngine;

namespace EVRARO.RL
{
    // a resource loader seen from outside : its GameObject
    public interface interface_loader
    {
        GameObject gameObject { get; }
    }
}

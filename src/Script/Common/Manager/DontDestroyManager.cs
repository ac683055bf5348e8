/*
 * Keeps this singleton's GameObject alive across scene loads.
 */
using UnityEngine;

using CYNOVIA.Common.Utils;

public class DontDestroyManager : NormalSingleton<DontDestroyManager>
{
    protected override void _Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}

// Stand-in for NGUI's UIRoot: the root of the UI, whose height in UI units the game reads.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }
}

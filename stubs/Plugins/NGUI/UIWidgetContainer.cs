// Stand-in for NGUI's UIWidgetContainer: the base of buttons, toggles and popup lists.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

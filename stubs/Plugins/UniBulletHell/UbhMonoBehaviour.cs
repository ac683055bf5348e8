// Stand-in for Uni Bullet Hell's UbhMonoBehaviour: the base class of the library's components.
using UnityEngine;

public abstract class UbhMonoBehaviour : MonoBehaviour
{
}

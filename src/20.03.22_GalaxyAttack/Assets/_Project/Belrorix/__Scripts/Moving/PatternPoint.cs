/*
 * Marker component that carries one pattern event for a pattern point.
 */
using UnityEngine;

public class PatternPoint : MonoBehaviour
{
    public PatternEvent m_PatternEvent;
}

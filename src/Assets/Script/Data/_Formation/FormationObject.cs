/*
 * Marks one formation slot: it caches its transform and carries the number that sorting and
 * lookups use.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class FormationObject : MonoBehaviour
{
    private Transform m_Trans;
    public Transform Trans
    {
        get
        {
            if (m_Trans == null)
            {
                m_Trans = transform;
            }
            return m_Trans;
        }
    }

    public int m_FormationNumber;


}

/*
 * Provides static in-game math helpers: a contact point found by raycast, a signed angle between
 * two points, and random shuffles of arrays and lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameCommonClass
{
    public InGameCommonClass()
    {
    }

    /// <summary>
    /// Casts along the transform's up axis with unlimited distance; with no hit the transform's own
    /// position is returned.
    /// </summary>
    public static Vector3 GetPointOfContact(Transform p_Trans)
    {
        RaycastHit hit;
        if (Physics.Raycast(p_Trans.position, p_Trans.up, out hit))
        {
            return hit.point;
        }
        return p_Trans.position;
    }

    /// <summary>
    /// Vector2.Angle is unsigned, so the sign comes from the y comparison; vec1 (0,0) and vec2
    /// (1,-1) give 45 * -1 = -45.
    /// </summary>
    public static float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 diference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, diference) * sign;
    }

    /// <summary>
    /// Shuffles in place: nArr refers to the caller's array, so the array passed in is itself
    /// reordered and returned.
    /// </summary>
    public static T[] SwapRandowArr<T>(T[] p_Arr)
    {
        T[] nArr = p_Arr;

        for (int i = 0; i < nArr.Length; i++)
        {
            T temp = nArr[i];
            int randomIndex = Random.Range(0, nArr.Length);
            nArr[i] = nArr[randomIndex];
            nArr[randomIndex] = temp;
        }

        return nArr;
    }

    public static List<T> SwapRandowList<T>(List<T> p_List)
    {
        List<T> nList = p_List;

        for (int i = 0; i < nList.Count; i++)
        {
            T temp = nList[i];
            int randomIndex = Random.Range(0, nList.Count);
            nList[i] = nList[randomIndex];
            nList[randomIndex] = temp;
        }
        return nList;
    }
}

/*
 * Caches Unity coroutine yield instructions so they are reused rather than allocated on every
 * yield. End-of-frame and fixed-update each use one shared object. Get creates one WaitForSeconds
 * per distinct duration on first request and returns the same object afterwards.
 */
using System.Collections.Generic;
using UnityEngine;


public static class Yielders
{
    class FloatComparer : IEqualityComparer<float>
    {
        bool IEqualityComparer<float>.Equals(float x, float y)
        {
            // Exact float equality, so 0.5f and 0.50001f get separate cache entries.
            return x == y;
        }

        int IEqualityComparer<float>.GetHashCode(float obj)
        {
            return obj.GetHashCode();
        }
    }

    /// <summary>
    /// Starts with capacity 100, and no entry is ever removed.
    /// </summary>
    static Dictionary<float, WaitForSeconds> _timeInterval = new Dictionary<float, WaitForSeconds>(100, new FloatComparer());

    static WaitForEndOfFrame _endOfFrame = new WaitForEndOfFrame();

    static WaitForFixedUpdate _fixedUpdate = new WaitForFixedUpdate();


    public static WaitForEndOfFrame EndOfFrame
    {
        get { return _endOfFrame; }
    }

    public static WaitForFixedUpdate FixedUpdate
    {
        get { return _fixedUpdate; }
    }

    public static WaitForSeconds Get(float seconds)
    {
        WaitForSeconds waitForSeconds;
        if (_timeInterval.TryGetValue(seconds, out waitForSeconds))
        {
            return waitForSeconds;
        }//end if.


        _timeInterval.Add(seconds, waitForSeconds = new WaitForSeconds(seconds));

        return waitForSeconds;
    }
}

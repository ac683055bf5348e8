using System.Collections.Generic;

using UnityEngine;

public class SplineCalculation
{
    //-------------------------------------------------------------
    // NewCatmullRom
    public static List<Vector3> NewCatmullRom( List<Transform> nodes, int slices, bool loop )
    {
        List<Vector3> controlPoints = new List<Vector3>();
        if ( nodes.Count >= 2 )
        {
            controlPoints.Add( GetPosition( nodes[ 0 ] ) );
            for ( int node = 0, last = nodes.Count - 1; ( !loop && node < last ) || ( loop && node <= last ); ++node )
            {
                //handle the start and end, repeating them to pad out the total nodes count
                int previous = node == 0 ? loop ? last : node : node - 1;
                int start = node;
                // Only a loop reaches node == last, since the open condition stops at last-1. That
                // final segment wraps back to nodes[0].
                int end = node == last ? loop ? 0 : node : node + 1;
                // At the open end, the end node is repeated as its own neighbour. In a loop, the
                // neighbour wraps to index 0.
                int next = end == last ? loop ? 0 : end : end + 1;

                // t = j/(slices+1) runs just past 0 up to exactly 1. The t=0 point is skipped
                // because it equals the point already added. With slices 2, t is 1/3, 2/3, 1. A
                // negative slices of -1 adds nothing.
                for ( int slice = slices + 1, j = 1; j <= slice; ++j )	// 1, -1 - >> 1~2 or 1~3
                {
                    controlPoints.Add(
                        SplineCalculation.CatmullRom(
                        GetPosition( nodes[ previous ] ),
                        GetPosition( nodes[ start ] ),
                        GetPosition( nodes[ end ] ),
                        GetPosition( nodes[ next ] ),
                        j, slice
                        )
                    );
                }
            }
        }

        return controlPoints;
    }

    /// <summary>
    /// Same point layout as the Transform overload.
    /// </summary>
    public static List<Vector3> NewCatmullRom( List<Vector3> nodes, int slices, bool loop )
    {
        List<Vector3> controlPoints = new List<Vector3>();
        if ( nodes.Count >= 2 )
        {
            controlPoints.Add( nodes[ 0 ] );
            for ( int node = 0, last = nodes.Count - 1; ( !loop && node < last ) || ( loop && node <= last ); ++node )
            {
                //handle the start and end, repeating them to pad out the total nodes count
                int previous = node == 0 ? loop ? last : node : node - 1;
                int start = node;
                int end = node == last ? loop ? 0 : node : node + 1;
                int next = end == last ? loop ? 0 : end : end + 1;

                for ( int slice = slices + 1, j = 1; j <= slice; ++j )	// 1, -1 - >> 1~2 or 1~3
                {
                    controlPoints.Add(
                        SplineCalculation.CatmullRom(
                        nodes[ previous ], nodes[ start ], nodes[ end ], nodes[ next ],
                        j, slice
                        )
                    );
                }
            }
        }

        return controlPoints;
    }

    /// <summary>
    /// Same point layout as the Transform overload.
    /// </summary>
    public static List<Vector3> NewCatmullRom( GameObject[] nodes, int slices, bool loop )
    {
        List<Vector3> controlPoints = new List<Vector3>();
        if ( nodes.Length >= 2 )
        {
            controlPoints.Add( GetPosition( nodes[ 0 ] ) );

            for ( int node = 0, last = nodes.Length - 1; ( !loop && node < last ) || ( loop && node <= last ); ++node )
            {
                //handle the start and end, repeating them to pad out the total nodes count
                int previous = node == 0 ? loop ? last : node : node - 1;
                int start = node;
                int end = node == last ? loop ? 0 : node : node + 1;
                int next = end == last ? loop ? 0 : end : end + 1;

                for ( int slice = slices + 1, j = 1; j <= slice; ++j )	// 1, -1 - >> 1~2 or 1~3
                {
                    controlPoints.Add(
                        SplineCalculation.CatmullRom(
                        GetPosition( nodes[ previous ] ),
                        GetPosition( nodes[ start ] ),
                        GetPosition( nodes[ end ] ),
                        GetPosition( nodes[ next ] ),
                        j, slice
                        )
                    );
                }
            }
        }

        return controlPoints;
    }

    public static Vector3 CatmullRom( Vector3 previous, Vector3 start, Vector3 end, Vector3 next, float elapsedTime, float duration )
    {
        // duration must be nonzero, or t becomes infinity or NaN.
        return CatmullRom( previous, start, end, next, elapsedTime / duration );
    }

    /// <summary>
	/// Return the hermite based cubic cardinal spline point between the start and end using the previous and next points as reference.
	/// </summary>
	/// <param name="previous">Node before the start of the spline</param>
	/// <param name="start">Start of the spline (t = 0)</param>
	/// <param name="end">End of the spline (t = 1)</param>
	/// <param name="next">Node after the end of the spline</param>
	/// <param name="t">Interpolated value</param>
	public static Vector3 CatmullRom( Vector3 previous, Vector3 start, Vector3 end, Vector3 next, float t )
    {
        //References used:
        //p.266 GemsV1
        //
        //tension is often set to 0.5 but you can use any reasonable value:
        //http://www.cs.cmu.edu/~462/projects/assn2/assn2/catmullRom.pdf

        float t2 = t * t;
        float t3 = t2 * t;

        // The four weights always sum to 1. At t=0 the result is start and at t=1 it is end. At
        // t=0.5 the weights are -0.0625, 0.5625, 0.5625 and -0.0625.
        return previous * ( -0.5f * t3 + t2 - 0.5f * t ) + start * ( 1.5f * t3 + -2.5f * t2 + 1.0f ) + end * ( -1.5f * t3 + 2.0f * t2 + 0.5f * t ) + next * ( 0.5f * t3 - 0.5f * t2 );
    }

    /// <summary>
    /// Get the world position of a transform or gameobject.
    /// </summary>
    static Vector3 GetPosition( Transform t )
    {
        return t.position;
    }

    static Vector3 GetPosition( GameObject t )
    {
        return t.transform.position;
    }
}

/*
 * Singleton base that builds a Catmull-Rom waypoint path from GameObjects through
 * SplineCalculation, keeps it in one stored sequence, and can trace it as debug lines. Subclasses
 * call FillSequence to rebuild the path, and call DrawGizmos from their own OnDrawGizmos, whose
 * base version does nothing.
 */
using System;
using UnityEngine;
using CYNOVIA.Common.Utils;

public class SplinePath<T> : NormalSingleton<T> where T : SplinePath<T> 
{
	public int waypointSteps = 5;
	public int lineCount = 1;
	public bool loop = true;
	
	private Vector3[] sequence1 = null;
	/// <summary>
	/// DrawGizmos picks colors[cline - 1], so lineCount is limited to the 8 entries here.
	/// </summary>
	private Color[] colors = { Color.white, Color.red, Color.yellow, Color.blue, Color.green, Color.black, Color.cyan, Color.magenta };

    protected override void _Awake()
    {

    }

    virtual protected void OnDrawGizmos()
	{

	}

	protected void DrawGizmos()
	{
		// Every pass draws the same stored sequence, only in a different color.
		for ( int cline = 1; cline <= lineCount; cline ++ )
		{
			Vector3[] controlPoints = this.GetWaypointSequence();

			if ( controlPoints != null && controlPoints.Length > 0 )
			{
				int i = 0;
				int cnt = controlPoints.Length;

				for ( i = 0; i < cnt; ++i )
				{
					if ( i < cnt - 1 )
					{
						Debug.DrawLine( controlPoints[i], controlPoints[i + 1], colors[ cline - 1 ] );
					}
					else if ( loop )
					{
						Debug.DrawLine( controlPoints[cnt - 1], controlPoints[0], colors[ cline - 1 ] );
					}
				}
			}
		}
	}

    protected void FillSequence( int idx, GameObject[] line, int _steps, int type )
	{        
		// Only type 0 clears and stores; other types compute the points but keep the previous
		// sequence. ResetWaypointSequence clears only for idx 1.
		if ( type.Equals( 0 ) )
		{
			this.ResetWaypointSequence( idx );
		}
		
		if ( line.Length <= 0 )
			return;

		Vector3[] controlPoints = SplineCalculation.NewCatmullRom( line, _steps, loop ).ToArray();

		if ( type.Equals( 0 ) )
		{
			this.SetWayPointSequence( controlPoints );
		}
	}

    protected void FillSequence( GameObject[] p_LineArr, int p_Step )
    {
        this.ResetWaypointSequence( 1 );

        if ( p_LineArr.Length <= 0 )
            return;

        Vector3[] controlPoints = SplineCalculation.NewCatmullRom( p_LineArr, p_Step, loop ).ToArray();

        this.SetWayPointSequence( controlPoints );
    }

    public Vector3[] GetWaypointSequence()
	{
		return this.sequence1;
	}

	private void SetWayPointSequence( Vector3[] _sequence )
	{
		this.sequence1 = _sequence;
	}

	private void ResetWaypointSequence( int idx )
	{
		switch ( idx )
		{
			case 1:
				this.sequence1 = null;
			break;
		}
	}
}

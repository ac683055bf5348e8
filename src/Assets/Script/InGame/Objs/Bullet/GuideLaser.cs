/*
 * Moves one laser segment: a segment with no predecessor homes like a guided bullet, while a
 * following segment copies the old position and facing stored on its predecessor.
 */
using UnityEngine;

/// <summary>
/// ガイドレーザー
/// </summary>
public class GuideLaser : GuideBullet 
{
	private Vector2 m_OldPos;
	private Vector2 m_OldFwd;
	
	private GuideLaser m_Prec;

	protected override void _Update()
	{
		base._Update();
	}

	public void SetGuideLaser(Vector2 p_Pos, Transform p_TargetTrans, Vector2 p_Vel, float p_Speed, float p_theta, Vector2 p_OldPos, Vector2 p_OldFwd, GuideLaser p_Prec = null)
	{
		SetGuideBullet(p_Pos, p_TargetTrans, p_Vel, p_Speed, p_theta);

		m_OldPos = p_OldPos;
		m_OldFwd = p_OldFwd;
		
		m_Prec = p_Prec;
	}

	protected override void MoveHomingBullet()
	{
		// A null predecessor marks the head segment, which steers itself.
		if(m_Prec == null)
		{
			base.MoveHomingBullet();
		}
		else
		{
			Trans.position = m_Prec.m_OldPos;
			Trans.up = m_Prec.m_OldFwd;
		}
	}
}

/*
 * Bullet subclass with no setup of its own that exposes m_Length.
 */
using UnityEngine;

public class GuideLaserTrigger : Bullet
{
	public int m_Length;
	
	protected override void InitBullet()
	{
	}

}

/*
 * Instantiates p_Count DirectBullets in a fan p_Theta degrees apart around p_Vel, then destroys
 * the spawning object.
 */
using UnityEngine;

/// <summary>
/// N-way弾
/// </summary>
public class NwayBullet : Bullet
{
	public DirectBullet m_DirectBullet;
	
	protected override void InitBullet()
	{
	}
	
	public void SetNWayBullet(Vector2 p_Pos, Vector2 p_Vel, int p_Count, float p_Theta, float p_Speed)
	{
		
		Trans.position = p_Pos;
		
		float v_Alpha = p_Theta;
		
		// Centres the fan using integer division: 5 bullets at 25° start at -50 and run to 50,
		// while 4 bullets start at -37.5 (-37.5, -12.5, 12.5, 37.5).
		float v_rad = p_Count % 2 != 0 ? -(p_Count / 2) * v_Alpha : (-(p_Count / 2) + 0.5f) * v_Alpha;
		
		for(int i = 0; i < p_Count; i++)
		{
            DirectBullet v_Bullet = Instantiate(m_DirectBullet) as DirectBullet;
			v_Bullet.SetDirectBulletNWay(Trans.position, p_Vel, v_rad, 10);
			
			v_rad += v_Alpha;
		}

		Destroy(gameObject);
	}
}

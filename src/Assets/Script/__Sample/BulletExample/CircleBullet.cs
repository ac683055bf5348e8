/*
 * Instantiates p_Count DirectBullets evenly spaced around a full circle, each with BSpeed 10, then
 * destroys the spawning object.
 */
using UnityEngine;

/// <summary>
/// 全方位弾
/// </summary>
public class CircleBullet : Bullet
{
	public DirectBullet m_DirectBullet;
	
	
	protected override void InitBullet()
	{
	}
	
	public void SetCircleBullet(Vector2 p_Pos, int p_Count, bool p_Odd, float p_Speed)
	{
		Trans.position = p_Pos;
		
		float v_Alpha = 2 * Mathf.PI / p_Count;//alphaの等分
		
		// With p_Odd the first bullet is offset by half a step: p_Count 4 gives 45°, 135°, 225°
		// and 315° instead of 0°, 90°, 180° and 270°.
		float v_rad = p_Odd ? v_Alpha / 2 : 0;//最初の弾の角度(奇数か偶数か)
		
		for(int i = 0; i < p_Count; i++)
		{
            DirectBullet v_Bullet = Instantiate(m_DirectBullet) as DirectBullet;
			
			float v_cos = Mathf.Cos(v_rad);
			float v_sin = Mathf.Sin(v_rad);
			v_Bullet.Trans.position = p_Pos;
			v_Bullet.SetVelocity(new Vector2(v_cos, v_sin));
			v_Bullet.BSpeed = 10;
			
			v_rad += v_Alpha;
		}

		Destroy(gameObject);
	}
}

/*
 * Bullet that flies along a fixed unit direction at BSpeed units per second; the direction comes
 * either from an angle or from rotating a given vector.
 */
using UnityEngine;


/// <summary>
/// 速度ベクトルが固定の弾
/// </summary>
public class DirectBullet : Bullet
{
	protected override void InitBullet()
	{
		BSpeed = 0;
	}

	protected override void _Update()
	{
		// BSpeed starts at 0 from InitBullet, so the bullet stays still until a Set method gives
		// it a speed.
		if(BSpeed > 0)
		{
			float v_Speed = Time.deltaTime * BSpeed ;
			Trans.position += new Vector3(m_Velocity.x * v_Speed, m_Velocity.y * v_Speed,  Trans.position.z);
		}
	}
	
	/// <summary>
	/// Builds a direction p_theta degrees from the x axis. Only the sign of p_Vel.y is used,
	/// mirroring the direction below the axis: 30° with p_Vel.y = -1 gives (0.866, -0.5).
	/// </summary>
	public void SetDirectBullet(Vector2 p_Pos, Vector2 p_Vel, float p_theta, float p_Speed)
	{
		Trans.position = p_Pos;

		float v_rad = 0.0174532925f * p_theta;//θをrad(θ*2π/360)
		
		float v_cos = Mathf.Cos(v_rad);
		float v_sin = Mathf.Sin(v_rad);

		//<<サインの処理
		if(p_Vel.y < 0)//下向きのとき
		{
			v_sin = -v_sin;
		}

		Vector2 v_Vel = new Vector2(v_cos, v_sin);

		SetVelocity(v_Vel);

		BSpeed = p_Speed;	
	}

	/// <summary>
	/// p_Vel を p_theta 度回転させた方向に飛ばす（NWay対応）
	/// </summary>
	public void SetDirectBulletNWay(Vector2 p_Pos, Vector2 p_Vel, float p_theta, float p_Speed)
	{
		Trans.position = p_Pos;
		
		float v_rad = 0.0174532925f * p_theta;//θをrad(θ*2π/360)
		
		float v_cos = Mathf.Cos(v_rad);
		float v_sin = Mathf.Sin(v_rad);

		//<NWay用の処理
		Vector2 v_Vel = new Vector2(p_Vel.x * v_cos-p_Vel.y * v_sin, p_Vel.x * v_sin + p_Vel.y * v_cos );
		
		SetVelocity(v_Vel);
		
		BSpeed = p_Speed;	
	}

}

/*
 * Homing bullet that turns toward a target Transform by at most m_Theta degrees per frame and
 * faces its direction of travel.
 */
using UnityEngine;


/// <summary>
/// 誘導弾
/// </summary>
public class GuideBullet : Bullet 
{
	private Transform m_TargetTrans;

	/// <summary>
	/// Holds a per-frame displacement, not a per-second velocity.
	/// </summary>
	private Vector2 m_Vel = Vector2.zero;

	private float m_Theta;
	
	protected override void InitBullet()
	{
	}

	protected override void _Update()
	{
		base._Update();
		MoveHomingBullet();
	}
	
	/// <summary>
	/// p_Pos 初期位置, p_TargetTrans 目標Trans, p_Speed 速度, p_theta 最大回転度数
	/// </summary>
	public virtual void SetGuideBullet(Vector2 p_Pos, Transform p_TargetTrans, Vector2 p_Vel, float p_Speed, float p_Theta)
	{
		Trans.position = p_Pos;
		
		m_TargetTrans = p_TargetTrans;
		
		BSpeed = p_Speed;
		
		m_Theta = p_Theta;

		Trans.up = p_Vel.normalized;
        // Scaled by the deltaTime of the setup frame; the direct-aim branch in MoveHomingBullet
        // later rescales it to the current frame's deltaTime.
        m_Vel = p_Vel * (Time.deltaTime * BSpeed);

	}
	
	protected virtual void MoveHomingBullet()
	{
		if(BSpeed > 0)
		{
			float v_Vel_x = m_Vel.x;
			float v_Vel_y = m_Vel.y;
			
			float v_Vel_x_temp;
			float v_Vel_y_temp;
			
			//>目標への正規化された方向ベクトルを作る
			float v_OriginPointToTargetDistance = Mathf.Sqrt((m_TargetTrans.position.x-Trans.position.x)*(m_TargetTrans.position.x-Trans.position.x)
                +(m_TargetTrans.position.y-Trans.position.y)*(m_TargetTrans.position.y-Trans.position.y));
			
			if(v_OriginPointToTargetDistance > 0) // 0除算回避
			{
				v_Vel_x_temp = ((m_TargetTrans.position.x-Trans.position.x)/v_OriginPointToTargetDistance)*(Time.deltaTime * BSpeed);
				v_Vel_y_temp = ((m_TargetTrans.position.y-Trans.position.y)/v_OriginPointToTargetDistance)*(Time.deltaTime * BSpeed);
			}
			else
			{
				// When the bullet sits exactly on the target, it falls back to a straight-down
				// step.
				v_Vel_x_temp = 0;
				v_Vel_y_temp = -(Time.deltaTime * BSpeed);
			}


			//>θ回転用のベクトルを作る
			float v_rad = 0.0174532925f * m_Theta;//θをrad(θ*2π/360)
			
			// The current step rotated by +m_Theta (counterclockwise); the rotation keeps its
			// length.
			float v_Vel_x_Right = Mathf.Cos(v_rad) * v_Vel_x - Mathf.Sin(v_rad) * v_Vel_y;
			float v_Vel_y_Right	= Mathf.Sin(v_rad) * v_Vel_x + Mathf.Cos(v_rad) * v_Vel_y;
			
			// If the current step's dot product with the target step is at least as large as its
			// dot product with the rotated step, the bullet heads straight at the target;
			// otherwise it turns by the full limit. Example: heading up with m_Theta 5 and the
			// target due right, the target scores 0, which is below the rotated step's score, so
			// the bullet turns.
			if(v_Vel_x * v_Vel_x_temp + v_Vel_y * v_Vel_y_temp >= v_Vel_x * v_Vel_x_Right + v_Vel_y * v_Vel_y_Right)
			{
				m_Vel.x = v_Vel_x_temp;
				m_Vel.y = v_Vel_y_temp;
			}
			else
			{
				//>逆方向にθ回転したベクトル
				float v_Vel_x_Left = Mathf.Cos(v_rad) * v_Vel_x + Mathf.Sin(v_rad) * v_Vel_y;
				float v_Vel_y_Left = -Mathf.Sin(v_rad) * v_Vel_x + Mathf.Cos(v_rad) * v_Vel_y;
				
				float v_x = m_TargetTrans.position.x - Trans.position.x;
				float v_y = m_TargetTrans.position.y - Trans.position.y;

				//<AとB の内積が大きい方へ進む
				if(v_x * v_Vel_x_Right + v_y * v_Vel_y_Right >= v_x * v_Vel_x_Left + v_y * v_Vel_y_Left )
				{
					m_Vel.x = v_Vel_x_Right;
					m_Vel.y = v_Vel_y_Right;
				}
				else
				{
					m_Vel.x = v_Vel_x_Left;
					m_Vel.y = v_Vel_y_Left;
				}
			}
			
			Trans.position += new Vector3(m_Vel.x, m_Vel.y,  Trans.position.z);
			
			//弾丸を正面に向かせる処理
            Trans.up = Vector2.Lerp(Trans.up, m_Vel.normalized, Time.deltaTime * m_Theta);
		}
	}
}

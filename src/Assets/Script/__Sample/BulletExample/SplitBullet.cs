/*
 * Flies as an AimingBullet and, p_DelayTime seconds after SetSpiltBullet, splits into a five-way
 * fan and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 分裂弾
/// </summary>
public class SplitBullet : AimingBullet
{
	public float m_delayTime;
	
	public NwayBullet m_NwayBullet;
	
	
	private bool m_Start;
	private float m_Timer;
	
	
	protected override void InitBullet()
	{
		m_Start = false;
		m_Timer = 0;
	}

	protected override void _Update()
	{
		base._Update();
		// m_Start is set only by SetSpiltBullet, so a bullet that was never set up never splits.
		if(m_Start)
		{
			m_Timer += Time.deltaTime;
			if(m_Timer >= m_delayTime)
			{	
				CreateBullet();
				Destroy(gameObject);
			}
		}
	}
	
	public void SetSpiltBullet(Vector2 p_Pos, Vector2 p_Vel,  float p_Speed, float p_DelayTime)
	{
		m_delayTime = p_DelayTime;
		SetAimingBullet(p_Pos, p_Vel, p_Speed);
		
		m_Start = true;
		
	}
	
	protected virtual void CreateBullet()
	{
        NwayBullet v_Bullet = Instantiate(m_NwayBullet) as NwayBullet;
		
		// Fans 5 bullets 25° apart around the current facing, Trans.up.
		v_Bullet.SetNWayBullet(Trans.position, Trans.up, 5, 25, 10);

	}
}

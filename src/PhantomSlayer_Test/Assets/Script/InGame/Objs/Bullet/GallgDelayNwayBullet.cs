/*
 * Pooled bullet that, m_DelayTime seconds after each enable, fires an UbhNwayShot centred on its
 * own facing and then returns itself to the bullet pool. The timer restarts on every enable. The
 * shot's speed and per-bullet power come from the values SetBulletData stored.
 */
using System.Collections;
using UnityEngine;

using CYNOVIA.Common.Utils;
public class GallgDelayNwayBullet : GallgBullet
{
    IEnumerator m_DelayBulletRoutine;
    public Vector3 m_DirectionCenter;
    public float m_DelayTime;

    public UbhNwayShot m_NwayShot;

    float m_Angle;
    protected override void _OnEnable()
    {
        if (m_DelayBulletRoutine != null)
        {
            StopCoroutine(m_DelayBulletRoutine);
            m_DelayBulletRoutine = null;
        }
        m_Renderer.enabled = true;
        m_DelayBulletRoutine = DelayNwayBullet(m_DelayTime);
        StartCoroutine(m_DelayBulletRoutine);
    }

    protected override void _OnDisable()
    {
       
    }

    private IEnumerator DelayNwayBullet(float p_DTime)
    {
        yield return Yielders.Get(p_DTime);
        CreateNwayBullet();
        BulletObjectPoolManager.instance.Relese_Pool_Object(m_GO.name, m_UbhBullet);
    }

    void CreateNwayBullet()
    {
        // Vector3.Angle is unsigned, 0 to 180. A facing with positive x is mapped to 360 minus it
        // (30 becomes 330), and an x of exactly 0 gives 0.
        m_Angle = Vector3.Angle(m_Trans.up, m_DirectionCenter);

        if (m_Trans.up.x > 0f)
        {
            m_Angle = 360f - m_Angle;
        }
        else if (m_Trans.up.x == 0f)
        {
            m_Angle = 0f;
        }

        m_NwayShot._CenterAngle = m_Angle;
        m_NwayShot._BulletSpeed = m_Speed;
        // Divides m_Power by the shot's _BulletNum, so the volley's bullets split this bullet's
        // power between them.
        m_NwayShot.Shot(m_Power / m_NwayShot._BulletNum, 0);

    }
}

// Stand-in for Uni Bullet Hell's UbhBullet, as the game modified it: a pooled bullet that flies each frame at its speed and angle
// (accelerating, turning, or homing on a target) and carries the game's GallgBullet, which holds its power and clears it off screen.
using UnityEngine;

public class UbhBullet : UbhMonoBehaviour
{
    public GallgBullet m_GallgBullet;

    // True while the bullet is flying; false once it is back in its pool.
    [HideInInspector]
    public bool _Shooting;

    private float m_Speed;
    private float m_Angle;
    private float m_AccelerationSpeed;
    private float m_AccelerationTurn;
    private Transform m_Target;
    private float m_HomingAngleSpeed;

    // Angles are degrees in the XY plane: 0 is up the screen, 90 left, 180 down, 270 right.
    public void Shot(float p_Speed, float p_Angle, float p_AccelerationSpeed, float p_AccelerationTurn, Transform p_Target, float p_HomingAngleSpeed)
    {
        m_Speed = p_Speed;
        m_Angle = p_Angle;
        m_AccelerationSpeed = p_AccelerationSpeed;
        m_AccelerationTurn = p_AccelerationTurn;
        m_Target = p_Target;
        m_HomingAngleSpeed = p_HomingAngleSpeed;

        transform.eulerAngles = new Vector3(0f, 0f, m_Angle);
        _Shooting = true;
    }

    void Update()
    {
        if (!_Shooting)
        {
            return;
        }

        float v_DeltaTime = UbhSingletonMonoBehavior<UbhTimer>.Instance.DeltaTime;

        if (m_Target != null && m_Target.gameObject.activeInHierarchy)
        {
            float v_Turn = Mathf.DeltaAngle(m_Angle, UbhBaseShot.GetAngle(transform.position, m_Target.position));
            float v_MaxTurn = m_HomingAngleSpeed * v_DeltaTime;
            m_Angle += Mathf.Clamp(v_Turn, -v_MaxTurn, v_MaxTurn);
        }
        else
        {
            m_Angle += m_AccelerationTurn * v_DeltaTime;
        }
        m_Speed += m_AccelerationSpeed * v_DeltaTime;

        transform.eulerAngles = new Vector3(0f, 0f, m_Angle);
        transform.position += transform.up * (m_Speed * v_DeltaTime);
    }

    void OnDisable()
    {
        _Shooting = false;
        m_Target = null;
    }
}

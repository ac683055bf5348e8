/*
 * A bullet that flies straight at a point fixed at launch: SetAimingBullet places it, turns its up
 * axis toward the target and stores the unit direction and speed, which _Update applies each
 * frame.
 */
using UnityEngine;

public class AimingBullet : Bullet
{
    public AimingBullet()
    {
    }

    protected override void InitBullet()
    {
        BSpeed = 0;
    }

    protected override void _Update()
    {
        if (BSpeed > 0)
        {
            var l_TimeSpeed = Time.deltaTime * BSpeed;
            Trans.position += new Vector3(m_Velocity.x * l_TimeSpeed, m_Velocity.y * l_TimeSpeed, Trans.position.z);
        }
    }

    public virtual void SetAimingBullet(Vector2 p_Pos, Vector2 p_Target, float p_Speed)
    {
        Trans.position = p_Pos;
        var l_CurPos = (Vector2)Trans.position;

        Trans.up = (p_Target - l_CurPos).normalized;

        SetVelocity((p_Target - l_CurPos).normalized);
        BSpeed = p_Speed;
    }
}

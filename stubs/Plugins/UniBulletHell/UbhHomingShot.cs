// Stand-in for Uni Bullet Hell's UbhHomingShot: _BulletNum bullets, _BetweenDelay apart, each aimed at _TargetTransform
// (the player's ship when it is not set) and turning toward it at _HomingAngleSpeed degrees a second.
using System.Collections;
using UnityEngine;

public class UbhHomingShot : UbhBaseShot
{
    public float _BetweenDelay = 0.1f;
    public float _HomingAngleSpeed = 90f;
    public Transform _TargetTransform;

    protected override IEnumerator ShotRoutine(int p_Power, int p_Penetration)
    {
        for (int i = 0; i < _BulletNum; i++)
        {
            if (0 < i && 0f < _BetweenDelay)
            {
                yield return UbhTimer.WaitTime(_BetweenDelay);
            }
            if (_TargetTransform == null)
            {
                _TargetTransform = GetPlayerTarget();
            }
            float v_Angle = _TargetTransform != null ? GetAngle(transform.position, _TargetTransform.position) : 180f;
            FireBullet(p_Power, p_Penetration, v_Angle, _TargetTransform, _HomingAngleSpeed);
        }
    }
}

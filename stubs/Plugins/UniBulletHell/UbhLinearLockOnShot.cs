// Stand-in for Uni Bullet Hell's UbhLinearLockOnShot: a linear shot whose every bullet is aimed at _TargetTransform,
// which is the player's ship when it is not set (the game clears it when the ship changes).
using UnityEngine;

public class UbhLinearLockOnShot : UbhLinearShot
{
    public Transform _TargetTransform;

    protected override float GetBulletAngle()
    {
        if (_TargetTransform == null)
        {
            _TargetTransform = GetPlayerTarget();
        }
        if (_TargetTransform == null)
        {
            return _Angle;
        }
        return GetAngle(transform.position, _TargetTransform.position);
    }
}

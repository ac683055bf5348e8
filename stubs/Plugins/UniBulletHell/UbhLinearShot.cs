// Stand-in for Uni Bullet Hell's UbhLinearShot: _BulletNum bullets one after another, _BetweenDelay apart, all at _Angle.
using System.Collections;

public class UbhLinearShot : UbhBaseShot
{
    public float _Angle = 180f;
    public float _BetweenDelay = 0.1f;

    protected override IEnumerator ShotRoutine(int p_Power, int p_Penetration)
    {
        for (int i = 0; i < _BulletNum; i++)
        {
            if (0 < i && 0f < _BetweenDelay)
            {
                yield return UbhTimer.WaitTime(_BetweenDelay);
            }
            FireBullet(p_Power, p_Penetration, GetBulletAngle());
        }
    }

    protected virtual float GetBulletAngle()
    {
        return _Angle;
    }
}

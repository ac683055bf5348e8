// Stand-in for Uni Bullet Hell's UbhNwayShot: _BulletNum bullets at once, spread _BetweenAngle apart around _CenterAngle.
using System.Collections;

public class UbhNwayShot : UbhBaseShot
{
    public float _CenterAngle = 180f;
    public float _BetweenAngle = 10f;

    protected override IEnumerator ShotRoutine(int p_Power, int p_Penetration)
    {
        float v_FirstAngle = _CenterAngle - _BetweenAngle * (_BulletNum - 1) * 0.5f;
        for (int i = 0; i < _BulletNum; i++)
        {
            FireBullet(p_Power, p_Penetration, v_FirstAngle + _BetweenAngle * i);
        }
        yield break;
    }
}

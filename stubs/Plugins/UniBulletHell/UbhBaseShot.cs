// Stand-in for Uni Bullet Hell's UbhBaseShot, as the game modified it: a shot takes its bullets from the game's BulletObjectPoolManager
// and fires them from its own position with the power and penetration given to Shot, playing its sound when _IsPlaySound is set.
using System.Collections;
using UnityEngine;
using CYNOVIA.Common.Utils;

public abstract class UbhBaseShot : UbhMonoBehaviour
{
    // The bullet this shot fires: its name is the bullet's key in BulletObjectPoolManager.
    public GameObject _BulletPrefab;
    public int _BulletNum = 10;
    public float _BulletSpeed = 2f;
    public float _AccelerationSpeed = 0f;
    public float _AccelerationTurn = 0f;

    public bool _IsPlaySound = true;
    public SfxName _SfxName = SfxName.sfx_ch_bullet_shot;

    public int m_Power;
    public int m_Penetration;

    private float m_ScaleValue = 1f;

    // Scale of the bullets this shot fires.
    public void SetScaleValue(float p_Scale)
    {
        m_ScaleValue = p_Scale;
    }

    public void Shot(int p_Power, int p_Penetration)
    {
        if (_IsPlaySound)
        {
            DontDestroySingleton<GalaxySoundManager>.instance.PlayOneshotSound(_SfxName);
        }
        StartCoroutine(ShotRoutine(p_Power, p_Penetration));
    }

    public void StopShotRoutine()
    {
        StopAllCoroutines();
    }

    // Releases this shot's bullets in its pattern.
    protected abstract IEnumerator ShotRoutine(int p_Power, int p_Penetration);

    protected UbhBullet FireBullet(int p_Power, int p_Penetration, float p_Angle, Transform p_Target = null, float p_HomingAngleSpeed = 0f)
    {
        UbhBullet v_Bullet = NormalSingleton<BulletObjectPoolManager>.instance.Get_pool_object(_BulletPrefab.name);
        v_Bullet.transform.position = transform.position;
        v_Bullet.transform.localScale = Vector3.one * m_ScaleValue;
        v_Bullet.m_GallgBullet.SetBulletData(p_Power, p_Penetration > 0, _BulletSpeed);
        v_Bullet.Shot(_BulletSpeed, p_Angle, _AccelerationSpeed, _AccelerationTurn, p_Target, p_HomingAngleSpeed);
        return v_Bullet;
    }

    // The player's ship, the target of the enemies' aimed shots (none while no ship is playing).
    protected static Transform GetPlayerTarget()
    {
        Ship v_Ship = NormalSingleton<InGameManager>.instance.MainShip;
        return v_Ship != null ? v_Ship.m_Trans : null;
    }

    // Angle from p_From toward p_To: degrees in the XY plane, 0 up the screen, counterclockwise.
    internal static float GetAngle(Vector3 p_From, Vector3 p_To)
    {
        float v_Angle = Mathf.Atan2(p_To.y - p_From.y, p_To.x - p_From.x) * Mathf.Rad2Deg - 90f;
        return v_Angle < 0f ? v_Angle + 360f : v_Angle;
    }
}

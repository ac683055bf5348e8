/*
 * Turns a shield wing into either a gun or a bullet booster, depending on m_WingType.
 * SetShieldWingData takes a shot object from the bullet pool and configures it from the wing's
 * bullet table row. BulletShot fires it as a timed burst for NWAYSHOT or as a single shot
 * otherwise. POWERUP wings also strengthen player bullets passing through them, and
 * ShieldWingDestroy stops that and returns the shot object to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYNOVIA.Common.Utils;
public class ShieldWing : MonoBehaviour
{
    UbhBaseShot m_Bullet;
    public bool m_IsLeft;
    private float m_AmplifyPower;
    private bool m_Use;
    private Collider m_Collider;
    private table_Bullet_Type_Info v_BInfo;
    public ShieldWingType m_WingType = ShieldWingType.NWAYSHOT;
    private IEnumerator m_BulletShotRoutine;
    private void Awake()
    {
        m_Collider = GetComponent<Collider>();
    }

    public void SetShieldWingData(bool p_Use)
    {
        m_Use = p_Use;
        // The collider is switched off here, so OnTriggerEnter gets nothing until it is enabled
        // again.
        m_Collider.enabled = false;
        // Without wing level data the method returns here and m_Bullet is not set up, leaving
        // BulletShot nothing configured to fire.
        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingLevelInfo == null)
        {
            return;
        }
        v_BInfo =
                     DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>
                     (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingLevelInfo.BulletPoint);

        if (m_WingType == ShieldWingType.NWAYSHOT)
        {
            m_AmplifyPower = 0.5f;
            m_Bullet = NormalSingleton<BulletPoolManager>.instance.Get_pool_object<UbhBaseShot>($"{v_BInfo.PrefabName}_Way");
            m_Bullet.transform.parent = transform;
            // The shot sits half the wing's local Y scale above the wing's origin.
            m_Bullet.transform.localPosition = (Vector3.zero) + new Vector3(0, transform.localScale.y * 0.5f);
            UbhNwayShot v_Way = m_Bullet as UbhNwayShot;
            float v_CenterAngle = 0f;
            // The left wing aims at 10 degrees and the right at 350, that is 10 degrees to either
            // side of zero.
            if (m_IsLeft)
            {
                v_CenterAngle = 10f;
            }
            else
            {
                v_CenterAngle = 350f;
            }
            v_Way._CenterAngle = v_CenterAngle;
            m_Bullet._BulletSpeed = v_BInfo.BulletSpeed;
            // Wing shots deal half the table power, rounded: Power 30 gives 15.
            m_Bullet.m_Power = Mathf.RoundToInt(v_BInfo.Power * 0.5f);
            m_Bullet.m_Penetration = v_BInfo.Penetration;
        }
        else if (m_WingType == ShieldWingType.POWERUP)
        {
            m_AmplifyPower = 1.5f; //강화1단계 쉴드일때 * 강화 1단계 총알 * 1.5배

            m_Bullet = NormalSingleton<BulletPoolManager>.instance.Get_pool_object<UbhBaseShot>($"{v_BInfo.PrefabName}");
            m_Bullet.transform.parent = transform;
            m_Bullet.transform.localPosition = (Vector3.zero) + new Vector3(0, transform.localScale.y * 0.5f);

            m_Bullet._BulletNum = v_BInfo.BulletNumber;
            m_Bullet._BulletSpeed = v_BInfo.BulletSpeed;
            // Power is raised by half: Power 20 gives 30.
            m_Bullet.m_Power = Mathf.RoundToInt(v_BInfo.Power * m_AmplifyPower);
            m_Bullet.m_Penetration = v_BInfo.Penetration;
            m_Bullet.SetScaleValue(1.3f);
        }

    }

    private void OnTriggerEnter(Collider p_Col)
    {
        if (m_Use && p_Col.CompareTag("PlayerBullet"))
        {
            if (m_WingType == ShieldWingType.POWERUP)

            {
                BulletPowerUp(p_Col);
            }
        }
    }

    private void BulletPowerUp(Collider p_Col)
    {
        // Each entry into the wing multiplies scale by 1.3 and power by 1.5, so a bullet of power
        // 20 becomes 30.
        p_Col.transform.localScale *= 1.3f;
        UbhBullet l_Bullet = p_Col.GetComponent<UbhBullet>();
        l_Bullet.m_GallgBullet.m_Power = Mathf.RoundToInt(l_Bullet.m_GallgBullet.m_Power * m_AmplifyPower);
    }

    public void BulletShot()
    {
        if (m_WingType == ShieldWingType.NWAYSHOT)
        {
            // Any running burst is stopped first so that two bursts never overlap.
            if(m_BulletShotRoutine != null)
                StopCoroutine(m_BulletShotRoutine);
            m_BulletShotRoutine = NwayRoutine();
            StartCoroutine(m_BulletShotRoutine);

        }
        else
        {
            m_Bullet.Shot(m_Bullet.m_Power, m_Bullet.m_Penetration);
        }
    }

    IEnumerator NwayRoutine()
    {
        for(int i = 0; i < v_BInfo.BulletNumber; ++i)
        {
            
            // There is no wait before the first shot: with BulletNumber 3 and BulletInterval 0.1
            // the shots go out at 0, 0.1 and 0.2 seconds, and an interval of zero fires all of
            // them in one frame.
            if (0 < i &&
                0 < v_BInfo.BulletInterval)
            {
                yield return Yielders.Get(v_BInfo.BulletInterval);
            }

            m_Bullet.Shot(m_Bullet.m_Power, m_Bullet.m_Penetration);
        }

        
    }

    public void ShieldWingDestroy()
    {
        m_Use = false;
        BulletRelease();
    }

    private void BulletRelease()
    {
        // The null check and reset make a second call do nothing.
        if (m_Bullet != null)
        {
            NormalSingleton<BulletPoolManager>.instance.Relese_Pool_Object(m_Bullet.name, m_Bullet);
            m_Bullet = null;
        }
    }
}

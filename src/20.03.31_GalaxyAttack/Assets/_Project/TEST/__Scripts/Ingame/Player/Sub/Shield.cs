/*
 * Runs a shield built from several collision pieces and optional wings. SetShield links every
 * piece to this Shield, plays the appear animation and sound, registers the N-way bullet pool when
 * needed and sets up each wing. Each destroyed piece invokes m_ShieldAction, which OnEnable points
 * at ShieldCheck. Once the count reaches the number of pieces, ShieldDestroy tears down the wings
 * and destroys the shield object.
 */
using UnityEngine;
using System.Text;
using CYNOVIA.Common.Utils;
using System;

public class Shield : MonoBehaviour
{
    private Transform m_Transform; // 트랜스폼
    
    private GameObject m_Gameobject; // 게임오브젝트
    
    public ShieldCollision[] m_ShieldCollisionArr;
    public ShieldWing[] m_ShieldWingArr;
    private Animator m_Animator;

    private int m_Idx;
    public Action m_ShieldAction;
    public Transform m_Trans
    {
        get
        {
            if (m_Transform == null)
            {
                m_Transform = transform;
            }
            return m_Transform;
        }
    }

    public GameObject m_GO
    {
        get
        {
            if (m_Gameobject == null)
            {
                m_Gameobject = gameObject;
            }
            return m_Gameobject;
        }
    }


    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        // Resetting the count and subscribing on each enable, with the matching unsubscribe in
        // OnDisable, keeps ShieldCheck registered once per enabled period.
        m_Idx = 0;
        m_ShieldAction += ShieldCheck;
    }

    public void SetShield()
    {
        for (int a = 0; a < m_ShieldCollisionArr.Length; ++a)
        {
            m_ShieldCollisionArr[a].SetShield(this);
        }

        m_Animator.Play("ani_shield_Amplifier");
        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_shield_appear);
        // Only the first wing's type decides whether the pool is prepared.
        if (m_ShieldWingArr.Length > 0)
        {
            if (m_ShieldWingArr[0].m_WingType == ShieldWingType.NWAYSHOT)
            {
                // A pool of two objects under "<PrefabName>_Way" is created only when none exists
                // yet, before the wings below take a shot from it.
                if(DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingInfo != null)
                {
                    table_Bullet_Type_Info v_BInfo =
                             DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>
                             (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingLevelInfo.BulletPoint);

                    string l_strBulletName = string.Format("{0}_Way", v_BInfo.PrefabName);

                    if (NormalSingleton<BulletPoolManager>.instance.IsSamekey(l_strBulletName) == false)
                    {
                        StringBuilder l_strSb = new StringBuilder();
                        l_strSb.Append(NormalSingleton<BulletPoolManager>.instance.m_resource_path);
                        l_strSb.Append(l_strBulletName);

                        object_pool_data l_opd = new object_pool_data();
                        l_opd.SetPoolData(l_strBulletName, 2);
                        NormalSingleton<BulletPoolManager>.instance.set_objectpooldata(l_opd);
                        NormalSingleton<BulletPoolManager>.instance.add_pool_object(l_strSb.ToString(), l_opd);

                    }
                }
            }
            for (int b = 0; b < m_ShieldWingArr.Length; ++b)
            {
                // Wings are marked in use only when the player has wing info.
                bool v_WingUse = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingInfo != null;
                m_ShieldWingArr[b].SetShieldWingData(v_WingUse);
            }
        }

        
    }

    void OnDisable()
    {
        m_ShieldAction -= ShieldCheck;
    }

    public void ShieldDestroy()
    {
        if (m_ShieldWingArr.Length > 0)
        {
            for (int a = 0; a < m_ShieldWingArr.Length; ++a)
            {
                m_ShieldWingArr[a].ShieldWingDestroy();
            }

        }
        Destroy(m_GO);
    }

    private void ShieldCheck()
    {
        // m_Idx counts lost pieces: with three pieces the third call makes it 3 and destroys the
        // shield.
        if(++m_Idx >= m_ShieldCollisionArr.Length)
        {
            ShieldDestroy();
        }
    }

    /// <summary>
    /// Returns true while any piece object is still active.
    /// </summary>
    public bool ShieldActiveCheck()
    {
        for (int a = 0; a < m_ShieldCollisionArr.Length; ++a)
        {
            if (m_ShieldCollisionArr[a].ShieldGO.activeSelf)
                return true;
        }
        return false;

    }

    /// <summary>
    /// Removes the piece at the current count without firing m_ShieldAction, then counts it
    /// directly so it is counted once; m_Idx must be below the piece count.
    /// </summary>
    public void ShieldCheckManual()
    {
        m_ShieldCollisionArr[m_Idx].ShieldDestroyManual();
        ShieldCheck();
    }

    public void ShieldWingShot(int p_Index)
    {
        m_ShieldWingArr[p_Index].BulletShot();
    }
}

/*
 * Drives an auxiliary weapon. Awake creates the trigger list that every other method reads.
 * Init_Assitant_Machine stores the slot index and looks up bullet type info, which
 * SetAssistantBullet needs, so it must be called first. PlayAssistant turns firing on or off, and
 * Update advances each trigger's timer and fires when the timer reaches its speed. When the main
 * ship's shield has wings, firing goes to the shield's wing shot for this slot instead.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

/// <summary>
/// 보조무기 클래스
/// </summary>
public class Assistant_Machine : MonoBehaviour
{
    Transform m_Transform;
    /// <summary>
    /// Caches the transform on first read; the setter replaces the cached value.
    /// </summary>
    public Transform m_Trans { get { if (m_Transform == null) { m_Transform = transform; } return m_Transform; } set { m_Transform = value; } }

    GameObject m_Gameobject;
    public GameObject m_GO { get { if (m_Gameobject == null) { m_Gameobject = gameObject; } return m_Gameobject; } set { m_Gameobject = value; } }

    [HideInInspector]
    public List<BulletTriggerClass> m_BulletList; // 총알 생성하기 위한 클래스 1개는 예외
    public GameObject m_EngineObject; // 보조무기 타입에 따른 엔진

    bool m_PlayShot;
    float m_TriggerTimer;
    public Transform[] m_BulletPoint;
    public float m_BulletTriggerSpeed;

    int m_Index;

    protected table_Bullet_Type_Info m_BulletTypeInfo;

    void Awake()
    {
        m_BulletList = new List<BulletTriggerClass>();
    }

    public void Init_Assitant_Machine(int p_Index, int p_BulletTypeIdx)
    {
        m_Index = p_Index;
        m_BulletTypeInfo = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(p_BulletTypeIdx);
    }

    public virtual void SetAssistantBullet()
    {
        // Each trigger has its speed and timer zeroed, is released to the bullet pool under the
        // prefab name, and is reparented to the pool at local zero; null entries are skipped, but
        // the list is still cleared.
        for (int i = 0; i < m_BulletList.Count; i++)
        {
            if (m_BulletList[i] != null)
            {
                m_BulletList[i].m_BulletTriggerSpeed = 0;
                m_BulletList[i].m_BulletTriggerTimer = m_BulletList[i].m_BulletTriggerSpeed;
                NormalSingleton<BulletPoolManager>.instance.Relese_Pool_Object(m_BulletTypeInfo.PrefabName, m_BulletList[i].m_BulletTrigger);
                m_BulletList[i].m_BulletTrigger.transform.parent = NormalSingleton<BulletPoolManager>.instance.transform;
                m_BulletList[i].m_BulletTrigger.transform.localPosition = Vector2.zero;
            }
        }

        m_BulletList.Clear();
    }

    public void PlayAssistant(bool p_Play)
    {
        m_PlayShot = p_Play;

        // Stopping resets each timer to its speed, so the next start fires at once, and halts any
        // running shot routine.
        if (!p_Play)
        {
            for (int i = 0; i < m_BulletList.Count; i++)
            {
                m_BulletList[i].m_BulletTriggerTimer = m_BulletList[i].m_BulletTriggerSpeed;
                m_BulletList[i].m_BulletTrigger.StopShotRoutine();
            }
        }
    }

    public table_Bullet_Type_Info GetAssistantBulletTypeInfo()
    {
        return m_BulletTypeInfo;
    }

    /// <summary>
    /// Returns the first trigger; on an empty list the index access throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public BulletTriggerClass GetBulletTrigger() { return m_BulletList[0]; }

    void Update()
    {

        if (m_PlayShot)
        {
            for (int i = 0; i < m_BulletList.Count; i++)
            {
                m_BulletList[i].m_BulletTriggerTimer += Time.deltaTime;

                // With speed 0.5 at 60 fps, the timer reaches 0.5 after 30 frames and fires, then
                // restarts at 0, dropping the leftover fraction.
                if (m_BulletList[i].m_BulletTriggerTimer >= m_BulletList[i].m_BulletTriggerSpeed)
                {
                    // With wings present, the wing shot is called once for each trigger that comes
                    // due in a frame.
                    if (NormalSingleton<InGameManager>.instance.MainShip.m_Shield != null && NormalSingleton<InGameManager>.instance.MainShip.m_Shield.m_ShieldWingArr.Length > 0)
                        NormalSingleton<InGameManager>.instance.MainShip.m_Shield.ShieldWingShot(m_Index);
                    else
                        m_BulletList[i].m_BulletTrigger.Shot(m_BulletList[i].m_BulletTrigger.m_Power, m_BulletList[i].m_BulletTrigger.m_Penetration);

                    m_BulletList[i].m_BulletTriggerTimer = 0;
                }
            }
        }
    }

}

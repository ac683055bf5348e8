/*
 * Handles hits on one piece of a shield. Trigger hits from the listed tags call ShieldDestroy,
 * which disables the piece and reports the loss to the owning Shield through m_ShieldAction, while
 * ShieldDestroyManual disables it silently. SetShield must run before any hit.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class ShieldCollision : MonoBehaviour
{
    GameObject m_ShieldGO;
    public GameObject ShieldGO { get { return m_ShieldGO;} }
    Collider m_Collider;
    Shield m_Shield;

    void Awake()
    {
        m_ShieldGO = gameObject;
        m_Collider = GetComponent<Collider>();
    }

    void OnEnable()
    {
        // Re-enabling the object also restores the collider that ShieldDestroy turned off.
        m_Collider.enabled = true;
    }

    public void SetShield(Shield p_Shield)
    {
        m_Shield = p_Shield;
    }

    private void OnTriggerEnter(Collider p_Col)
    {
        switch (p_Col.tag)
        {
            case "SpiderWeb":
                ShieldDestroy();
                break;                      
            case "EnemyBullet":
                // The hit effect plays at the contact point; penetrating bullets stay alive, and
                // others go back to the pool.
                UbhBullet v_Bullet = p_Col.GetComponent<UbhBullet>();
                v_Bullet.m_GallgBullet.BulletEffect(GetPointOfContact(p_Col.transform));
                if (!v_Bullet.m_GallgBullet.m_Penetrate) //관통이 아닐때
                {
                    NormalSingleton<BulletObjectPoolManager>.instance.Relese_Pool_Object(v_Bullet.name, v_Bullet);
                }
                ShieldDestroy();
                break;
            case "BossBody":
            case "BossParts":
            case "EnemyLaser":
                ShieldDestroy();
                break;
        }
    }

    public void ShieldDestroy()
    {
        m_Collider.enabled = false;
        m_ShieldGO.SetActive(false);
        m_Shield.m_ShieldAction();
    }

    public void ShieldDestroyManual()
    {
        m_Collider.enabled = false;
        m_ShieldGO.SetActive(false);
    }

    private Vector3 GetPointOfContact(Transform p_Trans)
    {
        // Casts from the bullet along its up axis; without a hit, the piece's own position is
        // used.
        if (Physics.Raycast(p_Trans.position, p_Trans.up, out RaycastHit hit))
        {
            return hit.point;
        }
        return transform.position;
    }
}

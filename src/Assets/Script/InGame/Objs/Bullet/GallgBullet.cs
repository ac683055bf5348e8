/*
 * Pooled enemy bullet that removes itself once it leaves a play area slightly wider than the
 * background bullet area. OnEnable copies that area from InGameManager and re-enables the
 * collider. SetBulletData stores power, penetration and speed and starts a coroutine that checks
 * the position after each frame and calls BulletClear once the bullet is outside. Subclasses hook
 * in through _OnEnable and _OnDisable, and a nonzero m_Test skips the bounds coroutine.
 */
using UnityEngine;

using System.Collections;

using CYNOVIA.Common.Utils;

public class GallgBullet : MonoBehaviour
{
    private Transform m_Transform;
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
        set
        {
            this.m_Transform = value;
        }
    }

    private GameObject m_Gameobject;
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
        set
        {
            this.m_Gameobject = value;
        }
    }


	public bool m_Penetrate;
    public int m_Power;
    public float m_Speed;

    public UbhBullet m_UbhBullet;

    /// <summary>
    /// Index 0 holds the left x and top y, index 1 the right x and bottom y, matching the
    /// comparisons in _ClearRoutine.
    /// </summary>
    private Vector2[] m_BulletAreaArr = new Vector2[2];

    private Collider m_Collider;

    private IEnumerator m_ClearRoutine;
    protected Renderer m_Renderer;

    /// <summary>
    /// Widens only the x bounds: an area edge at x = -4 becomes -5.
    /// </summary>
    private float m_XScale = 1.25f;

    private EffectSystem m_Effect;

    public byte m_Test;

    void Awake()
    {
        m_Collider = GetComponent<Collider>();
        m_Renderer = GetComponent<Renderer>();
        // Creating the enumerator here gives OnDisable something to stop before SetBulletData has
        // run.
        if (m_Test == 0)
        {
            m_ClearRoutine = _ClearRoutine();
        }

    }

    void OnEnable()
    {
        // Without an InGameManager the bounds keep their previous values, or zero on first use.
        if (InGameManager.instance != null)
        {
            m_BulletAreaArr[0].x = InGameManager.instance.m_BackgroundBulletArea.m_BackGroundBulletAreaArr[0].x * m_XScale;
            m_BulletAreaArr[0].y = InGameManager.instance.m_BackgroundBulletArea.m_BackGroundBulletAreaArr[0].y;

            m_BulletAreaArr[1].x = InGameManager.instance.m_BackgroundBulletArea.m_BackGroundBulletAreaArr[1].x * m_XScale;
            m_BulletAreaArr[1].y = InGameManager.instance.m_BackgroundBulletArea.m_BackGroundBulletAreaArr[1].y;
        }
        // Restores a collider that BulletEffect may have turned off during the last use.
        m_Collider.enabled = true;
        _OnEnable();
    }
    void OnDisable()
    {
        transform.localScale = Vector3.one;
        if (m_ClearRoutine != null)
        {
            StopCoroutine(m_ClearRoutine);
        }
        _OnDisable();
    }

    protected virtual void _OnEnable()
    {

    }

    protected virtual void _OnDisable()
    {

    }


    public void SetBulletData(int p_Power, bool p_Penetrate, float p_Speed = 0)
    {
        m_Power = p_Power;
        m_Penetrate = p_Penetrate;
        m_Speed = p_Speed;
        if (m_Test == 0)
        {
            ClearRoutine();
        }
    }

    public void BulletEffect(Vector3 p_Vec)
    {
        if (!m_Penetrate)
        {
            // A non-penetrating bullet stops colliding after its first hit, while a penetrating
            // one keeps hitting.
            m_Collider.enabled = false;
        }
        m_Effect = EffectPoolManager.instance.Get_pool_object("Fx_Burst");
        m_Effect.EffectStart(p_Vec);
    }

    protected void AutoReleaseEffect()
    {
        m_Effect = EffectPoolManager.instance.Get_pool_object("Fx_Burst");
        m_Effect.EffectStart(m_Trans.position);
    }

    public virtual void BulletClear()
    {
        BulletObjectPoolManager.instance.Relese_Pool_Object(m_GO.name, m_UbhBullet);
    }

    private void ClearRoutine()
    {
        // Builds a fresh enumerator on each call and keeps it so that OnDisable can stop it.
        m_ClearRoutine = _ClearRoutine();
        StartCoroutine(m_ClearRoutine);
    }

    private IEnumerator _ClearRoutine()
    {
        while (true)
        {
            // Checking at the end of the frame tests the position reached that frame; the loop
            // ends right after the bullet is cleared.
            yield return Yielders.EndOfFrame;
            if (m_Trans.position.x < m_BulletAreaArr[0].x || m_Trans.position.x > m_BulletAreaArr[1].x ||
                m_Trans.position.y > m_BulletAreaArr[0].y || m_Trans.position.y < m_BulletAreaArr[1].y)
            {
                BulletClear();
                yield break;
            }
        }

    }

}

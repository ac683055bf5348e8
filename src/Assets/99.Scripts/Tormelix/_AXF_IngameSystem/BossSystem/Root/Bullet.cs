/*
 * Abstract base for bullet MonoBehaviours: Unity's Awake runs the subclass's InitBullet once, and
 * each Unity Update forwards to the overridable _Update, where a subclass moves the bullet using
 * the direction stored by SetVelocity and the speed in BSpeed.
 */
using UnityEngine;

public abstract class Bullet : MonoBehaviour, BulletObject
{
    UnityEngine.GameObject m_GameObj;
    Transform m_Trans;
    float m_BSpeed;
    protected Vector2 m_Velocity;

    protected abstract void InitBullet();

    protected Bullet()
    {
    }

    /// <summary>
    /// Caches gameObject on the first read and returns the cached reference afterwards.
    /// </summary>
    public GameObject GameObj
    {
        get
        {
            if (m_GameObj == null)
            {
                m_GameObj = gameObject;
            }
            return m_GameObj;
        }
    }

    public Transform Trans
    {
        get
        {
            if (m_Trans == null)
            {
                m_Trans = transform;
            }
            return m_Trans;
        }
    }
    public float BSpeed
    {
        get { return m_BSpeed; }
        set { m_BSpeed = value; }
    }

    void Awake()
    {
        InitBullet();
    }
    void Start()
    {

    }

    void Update()
    {
        _Update();
    }

    /// <summary>
    /// Bullet Call Unity Update
    /// </summary>
    protected virtual void _Update()
    {
    }

    public void SetVelocity(Vector2 p_Vel)
    {
        m_Velocity = p_Vel;
    }
}

/*
 * Base for bomb triggers. It caches the collider on Awake, and SetBombCollision stores power and
 * type and builds the damage info that subclasses send to enemies.
 */
using UnityEngine;

public class BombCollision : MonoBehaviour
{

    protected int m_Power;
    protected BombType m_Type;
    protected Collider m_Collider;
    protected Ingame_Damage_Info m_Damage_Info;

    void Awake()
    {
        m_Collider = GetComponent<Collider>();
    }

    public virtual void SetBombCollision(int p_Power, BombType p_Type)
    {
        m_Power = p_Power;
        m_Type = p_Type;
        m_Damage_Info = new Ingame_Damage_Info(m_Power, 0);
    }

}

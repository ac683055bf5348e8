/*
 * GallgBullet variant with empty Awake, OnEnable and OnDisable; its SetBulletData hides the base
 * one and only stores the values.
 */
using UnityEngine;

public class GallgBulletTest : GallgBullet
{
    void Awake()
    {

    }
    void OnEnable()
    {

    }

    public void SetBulletData(int p_Power, bool p_Penetrate, float p_Speed = 0)
    {


        m_Power = p_Power;
        m_Penetrate = p_Penetrate;
        m_Speed = p_Speed;

    }

    void OnDisable()
    {

    }
}

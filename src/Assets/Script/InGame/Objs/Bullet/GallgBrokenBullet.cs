/*
 * When m_HitBroken is set, touching a collider tagged "PlayerBullet" spawns a burst and returns
 * this bullet to its pool.
 */
using UnityEngine;

public class GallgBrokenBullet : GallgBullet
{
    public bool m_HitBroken;

    void OnTriggerEnter(Collider p_Col)
    {
        if (p_Col.CompareTag("PlayerBullet") && m_HitBroken)
        {
            AutoReleaseEffect();
            BulletClear();
        }
    }
}

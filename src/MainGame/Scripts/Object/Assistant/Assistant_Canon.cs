/*
 * A machine variant that first releases its old triggers, then creates one bullet trigger per
 * bullet point from the stored bullet type info. Each trigger is parented at its point and added
 * to the list.
 */
using UnityEngine;

public class Assistant_Canon : Assistant_Machine {

    public Assistant_Canon() { }

    public override void SetAssistantBullet()
    {
        base.SetAssistantBullet();

        for (int i = 0; i < m_BulletPoint.Length; i++)
        {
            BulletTriggerClass t_Bullet = BulletDataClass.SetBulletData(m_BulletTypeInfo, null, 0, 0);
            t_Bullet.m_BulletTrigger.transform.parent = m_BulletPoint[i];
            t_Bullet.m_BulletTrigger.transform.localPosition = Vector2.zero;
            // Starting the timer at the trigger speed makes Update fire on the first frame of
            // play.
            t_Bullet.m_BulletTriggerTimer = t_Bullet.m_BulletTriggerSpeed;
            m_BulletList.Add(t_Bullet);
        }
    }
}

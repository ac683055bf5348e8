// Stand-in for the game's UbhHomingPlayerShot: the player's homing shot. Its bullets leave upward, _BetweenDelay apart,
// and turn toward the nearest enemy on screen (the nearest boss target in a boss stage), as StageManager picks it.
using System.Collections;
using UnityEngine;
using CYNOVIA.Common.Utils;

public class UbhHomingPlayerShot : UbhBaseShot
{
    public float _BetweenDelay = 0.1f;
    public float _HomingAngleSpeed = 180f;

    protected override IEnumerator ShotRoutine(int p_Power, int p_Penetration)
    {
        for (int i = 0; i < _BulletNum; i++)
        {
            if (0 < i && 0f < _BetweenDelay)
            {
                yield return UbhTimer.WaitTime(_BetweenDelay);
            }
            FireBullet(p_Power, p_Penetration, 0f, GetEnemyTarget(), _HomingAngleSpeed);
        }
    }

    Transform GetEnemyTarget()
    {
        StageManager v_StageManager = NormalSingleton<StageManager>.instance;
        if (v_StageManager.CurrentStage is BossStage)
        {
            return v_StageManager.GetMinDisBoss(transform);
        }
        return v_StageManager.GetMinDisEnemy(transform);
    }
}

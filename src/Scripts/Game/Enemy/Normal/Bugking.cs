/*
 * Drives the Bugking enemy type: it fills homing bullet emitters, picks one of two individual
 * attack runs, and handles capturing the player's ship. SetRandomPrivatePattern allows the web run
 * only when no other web action or capture is under way and the main ship is not in union.
 * SetPrivatePattern then fills the circle and target data, builds the run and starts it. The web
 * run raises a stage-wide flag that CatchShip and Death lower again, so another Bugking can start
 * one. Death frees any held ship and merges it back into the main ship when p_Body is 0 or less.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Bugking : HenchMan
{
    protected enum m_PrivatePatternEnum
    {
        PR_Pattern1,
        PR_Pattern2,
        PR_Pattern3,
        PR_Pattern4,
    }

    public bool m_Catched = false;
    public bool m_CatchMoveShip = false;
    public bool m_SpiderAction = false;
    public Transform m_SpiderPoint = null;
    public Ship m_CatchedShip = null;
    public Transform m_CatchPoint = null;
    public UbhHomingShot[] m_BulletArr;
    /// <summary>
    /// Local positions for the catch point: entry 0 is used on enable and entry 1 after
    /// _CatchShipMove, so at least two are needed.
    /// </summary>
    public Vector3[] m_CatchPointYArr;

    private EffectSystem m_SpiderEffect = null;
    private ShipParts v_Parts = null;
    private float m_PointMoveTime = 1;

    protected override void _OnEnable()
    {
        base._OnEnable();

        // Resets catch state, since pooled enemies are reused.
        m_CatchPoint.localPosition = m_CatchPointYArr[0];
        m_Catched = false;
        m_CatchMoveShip = false;
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
    }

    public override void SetEnemyBullet(Transform[] p_PosList, BulletTriggerData p_TriggerData)
    {
        base.SetEnemyBullet(p_PosList, p_TriggerData);

        for (int i = 0; i < p_PosList.Length; ++i)
        {
            // One pooled homing emitter per position, parented there with zero offset so it
            // follows that point.
            UbhHomingShot m_Bullet = BulletPoolManager.instance.Get_pool_object<UbhHomingShot>(m_BaseBulletTriggerName);
            m_Bullet.transform.parent = p_PosList[i];
            m_Bullet.transform.localPosition = Vector2.zero;

            m_Bullet._BulletNum = p_TriggerData.m_BulletNum;
            m_Bullet._BulletSpeed = p_TriggerData.m_BulletSpeed;
            m_Bullet._AccelerationSpeed = p_TriggerData.m_AccelerationSpeed;
            m_Bullet._AccelerationTurn = p_TriggerData.m_AccelerationTurn;
            m_Bullet._BetweenDelay = p_TriggerData.m_BetweenDelay;

            m_Bullet._BulletSpeed = p_TriggerData.m_BulletSpeed;

            m_Bullet.m_Power = m_BulletDamege;
            m_Bullet.m_Penetration = 0;

            m_BulletList.Add(m_Bullet);
        }
    }

    public override void SetRandomPrivatePattern()
    {
        base.SetRandomPrivatePattern();
        // Random.Range with int bounds excludes the maximum, so this is 0 or 1, the first two
        // patterns.
        int v_Idx = UnityEngine.Random.Range(0, 2);

        if(SpiderActionUseCheck())
        {
            SetPrivatePattern(v_Idx);
        }
        else
        {
            // When the web conditions fail, the second pattern is always used.
            SetPrivatePattern((int)m_PrivatePatternEnum.PR_Pattern2);
        }
    }

    private bool SpiderActionUseCheck()
    {
        StageManager v_StageManager = StageManager.instance;

        if (InGameManager.instance.MainShip == null)
        {
            return false;
        }

        // Only one web action or captured ship at a time across the stage, and none while the main
        // ship is in union.
        if (v_StageManager.m_IsSpiderAction || v_StageManager.m_IsCatched ||
            InGameManager.instance.MainShip.m_ShipUnionState == ShipUnionState.Union)
        {
            return false;
        }

        return true;
    }

    protected override void SetPrivatePattern(int p_PatternIdx)
    {
        base.SetPrivatePattern(p_PatternIdx);

        List<TargetMoveData> v_TargetMoves = new List<TargetMoveData>();
        List<CircleMoveData> v_CircleMoves = new List<CircleMoveData>();

        // These data types are structs, so each Add below stores a copy and the same local can be
        // refilled for the next entry.
        TargetMoveData v_TargetMove;
        CircleMoveData v_CircleMove;

        // Entry 0 of the circle list is the shared opening circle from the general enemy design;
        // each pattern appends its own second circle.
        v_CircleMove.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartRadius;
        v_CircleMove.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartRountCount;
        v_CircleMove.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartAngleHalf;
        v_CircleMoves.Add(v_CircleMove);

        SLineMoveData v_SLineMove;

        switch (p_PatternIdx)
        {
            case (int)m_PrivatePatternEnum.PR_Pattern1:
                v_CircleMove.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BugKingDesign.m_Pattern1_Radius;
                v_CircleMove.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BugKingDesign.m_Pattern1_RountCount;
                v_CircleMove.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BugKingDesign.m_Pattern1_AngleHalf;
                v_CircleMoves.Add(v_CircleMove);

                // Two target entries. In the target steps, a m_TargetDis of 0.1 or less allows
                // snapping onto the goal when not looping.
                v_TargetMove.m_TargetDis = 0.15f;
                v_TargetMoves.Add(v_TargetMove);
                v_TargetMove.m_TargetDis = 0.1f;
                v_TargetMoves.Add(v_TargetMove);

                // Warp point in the formation's column, half the local y scale above
                // m_BackGroundAreaArr[0].y.
                Vector3 v_WarpPoint = new Vector3(FormationTrans.position.x, InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y + m_Trans.localScale.y * 0.5f, m_Trans.position.z);

                BugKing_P1 v_P1 = new BugKing_P1(this, PatternLoop, v_CircleMoves, v_TargetMoves, Vector3.down, v_WarpPoint);

                m_PrivatePattern = v_P1;
                // Claims the stage-wide web flag, so SpiderActionUseCheck rejects the web pattern
                // for every other Bugking until it is cleared.
                StageManager.instance.m_IsSpiderAction = true;
                m_SpiderAction = true;
                break;
            case (int)m_PrivatePatternEnum.PR_Pattern2:
                v_CircleMove.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BugKingDesign.m_Pattern2_Radius;
                v_CircleMove.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BugKingDesign.m_Pattern2_RountCount;
                v_CircleMove.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BugKingDesign.m_Pattern2_AngleHalf;
                v_CircleMoves.Add(v_CircleMove);

                v_TargetMove.m_TargetDis = 0.15f;
                v_TargetMoves.Add(v_TargetMove);
                v_TargetMove.m_TargetDis = 0.1f;
                v_TargetMoves.Add(v_TargetMove);

                // With radius 3, the S-line heading swings between x -3 and 3 for each unit of
                // downward y.
                v_SLineMove.m_Radius = 3f;
                v_SLineMove.m_AngleHalf = 3f;

                BugKing_P2 v_P2 = new BugKing_P2(this, PatternLoop, v_CircleMoves, v_TargetMoves, v_SLineMove);
                m_PrivatePattern = v_P2;
                break;
        }

        M_States = Enemy_Move_States.PRIVATE_MOVE;
        // Only the first two enum values have a case. The pattern's first step is built here,
        // before PlayPrivatePattern is called.
        m_PrivatePattern.SetStateAndData();
        PlayPrivatePattern();
    }

    protected override void PrivateMove()
    {
        m_PrivatePattern.PrivateUpdate();
    }

    protected override IEnumerator _AttackRoutine(float p_DelayT = 0, int p_Probability = 0)
    {
        while (true)
        {
            // Loops until the coroutine is stopped, checking the condition every p_DelayT seconds.
            if (BulletFireCondition())
                BulletFire(p_Probability);

            yield return Yielders.Get(p_DelayT);
        }
    }

    protected override void BulletFire(int p_Probability)
    {
        int rand = Random.Range(1, 100);

        // Firing here is the Attack animator state; no bullet is spawned in this method.
        m_AnimatorController.Play("Attack");
    }

    public float SpiderAction()
    {
        m_SpiderEffect = EffectPoolManager.instance.Get_pool_object("Fx_Spiderweb");
        m_SpiderEffect.EffectStart(m_SpiderPoint, true);
        GalaxySoundManager.instance.PlayNormalSound(SfxName.sfx_enemy_web);

        // Returns the web effect's total duration so the caller can wait for it.
        return m_SpiderEffect.GetEffectAllTime();
    }

    public void CatchShip(Ship p_Ship)
    {
        m_CatchedShip = p_Ship;
        // The ship is parented to the catch point at zero offset, so it follows the point as
        // _CatchShipMove slides it.
        m_CatchedShip.m_Trans.parent = m_CatchPoint;
        m_CatchedShip.m_Trans.localPosition = Vector3.zero;

        // Catching ends the web action and releases the stage-wide flag.
        if (m_SpiderAction)
        {
            m_SpiderAction = false;
            StageManager.instance.m_IsSpiderAction = false;
        }
    }

    public void CatchShipMove()
    {
        StartCoroutine(_CatchShipMove());
    }

    IEnumerator _CatchShipMove()
    {
        float v_Timer = 0;
        float v_Prograss = 0;

        while(true)
        {
            v_Timer += Time.deltaTime;
            v_Prograss = v_Timer / m_PointMoveTime;
            // Lerps from the current position, so the motion eases out. With m_PointMoveTime 1,
            // progress equals elapsed seconds, and the loop ends after about one second, when t
            // reaches 1 and the point sits on m_CatchPointYArr[1].
            m_CatchPoint.localPosition = Vector3.Lerp(m_CatchPoint.localPosition, m_CatchPointYArr[1], v_Prograss);

            if (v_Prograss >= m_PointMoveTime)
            {
                // Signals that the held ship has reached the second catch position.
                m_CatchMoveShip = true;
                yield break;
            }

            yield return null;
        }
    }

    public override void Death(int p_Body = 0)
    {
        if (m_CatchedShip != null)
        {
            // With p_Body 0 or less, parts are spawned from the player's part prefab and the stage
            // stops enemy attacks. The main ship, if it exists, then starts union with those
            // parts.
            if (p_Body <= 0)
            {
                v_Parts = Instantiate<ShipParts>(Resources.Load<ShipParts>("Prefab/Player/Parts/" + InGameDataManager.instance.m_PlayerData.m_PartsInfo.PrefabName),
                        m_Trans.position, Quaternion.identity);

                StageManager.instance.m_IsCatched = false;
                StageManager.instance.AllStopEnemyAttack();
                StageManager.instance.MessageHandler_enum(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_axf_ingame_stage_pause, null);

                if (InGameManager.instance.MainShip != null)
                {
                    InGameManager.instance.MainShip.StartUnion(v_Parts);
                }
            }

            // Tags go back to Player before the ship returns to the pool.
            m_CatchedShip.m_GO.tag = "Player";
            m_CatchedShip.m_SuperWarpEffect.tag = "Player";

            PlayerPoolManager.instance.Relese_Pool_Object(m_CatchedShip.name, m_CatchedShip);
            m_CatchedShip = null;
        }

        // Drops, explosion, score, kill count and sound happen only when the renderer is visible,
        // so off-screen deaths give no reward.
        if(m_Renderer.isVisible)
        {
            InGameItemManager.instance.GetIngameItem(m_Enemy_Info.Index, this.m_Trans);
            EffectSystem v_Effect = EffectPoolManager.instance.Get_pool_object(m_ExplosionEffectName);
            v_Effect.EffectStart(m_Trans, false);
            GetScore();

            InGameDataManager.instance.MessageHandler_enum(CYNOVIA.Common.Utils.e_message_manager.e_message_inside_axf_ingame_enemy_death_accumulatecount,
                new CYNOVIA.Common.Utils.mm_axf_ingame_EnemyInfoData(m_Enemy_Info));
            GalaxySoundManager.instance.PlayNormalSound(SfxName.sfx_enemy_explosion);
        }

        // Web state is cleared even when death interrupts the web action.
        if (m_SpiderAction)
        {
            m_SpiderAction = false;
            StageManager.instance.m_IsSpiderAction = false;
        }

        if(m_SpiderEffect != null)
        {
            EffectPoolManager.instance.Relese_Pool_Object(m_SpiderEffect.name, m_SpiderEffect);
            m_SpiderEffect = null;
        }

        // Stage list removal and pattern and coroutine cleanup run before the enemy goes back to
        // its pool.
        State = Enemy_State.DEATH;
        StageManager.instance.EnemyListOut(this);
        m_PrivatePattern = null;

        if (m_MoveRoutine != null)
        {
            StopCoroutine(m_MoveRoutine);
            m_MoveRoutine = null;
        }

        EnemyPoolManager.instance.Relese_Pool_Object(m_Trans.name, this);
        M_States = Enemy_Move_States.NONE;
    }

    public override void ClearBulletTarget()
    {
        // Walks m_BulletArr, not the m_BulletList filled by SetEnemyBullet, and clears each homing
        // target.
        for (int i = 0; i < m_BulletArr.Length; i++)
        {
            UbhHomingShot bullet = m_BulletArr[i];
            bullet._TargetTransform = null;
        }
    }
}

/*
 * Controls the skull boss with its own state machine and a BossAttackState driven alongside it. It
 * glides from the boss start point to the idle point. While its parts live (PARTS) it sways
 * sideways in Side as the attack machine cycles; once the parts-death message finds every part
 * destroyed it switches to MAINBODY and loops through Idle, Ready and BodyShot volleys. Losing the
 * main ship sends it through Wait and WaitReady until the player is back in play. m_Timer is
 * shared by the Enter, Idle and Wait coroutines, and each zeroes it when done.
 */
using CYNOVIA.Common.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StateMachine = MonsterLove.StateMachine;

public class Skull : Boss
{
    public enum BossState
    {
        None = default,
        Enter,
        Ready,
        Idle,
        Wait,
        WaitReady,
        Side,
        BodyShot,
        Death
    }

    StateMachine.StateMachine<BossState> m_StateMachine;
    public BossAttackState m_BossAttackState;

    float m_UpdateTimer;

    //Side
    float m_SideMoveSpeed;
    /// <summary>
    /// Together with m_SideMoveSpeed this radius sets Side's sway; both are read from the design
    /// data once in InitBoss.
    /// </summary>
    float m_SideRadius;
    //Move
    float m_Timer;
    float m_Time;
    float v_Prograss;
    Vector3 v_Pos = Vector3.zero;

    int m_CheckCount;
    /// <summary>
    /// Two BodyShot phases indexed by m_CheckCount: a one-second lead-in, then the sum of all
    /// shots' after-delays.
    /// </summary>
    float[] m_BodyShotDelayTimeArr =new float[2];

    protected override void _Awake()
    {
        base._Awake();
    }
    protected override void InitMessageManager()
    {
        DontDestroySingleton<MessageManager>.instance.AddReceiver(
            MessageHandler_Enum,
            e_message_manager.e_message_inside_axf_ingame_boss_partsdeath,
            e_message_manager.e_Message_inside_axf_ingame_boss_death
        );
    }

    protected override void MessageHandler_Enum(e_message_manager p_Msg, object p_Obj)
    {
        switch (p_Msg)
        {
            case e_message_manager.e_message_inside_axf_ingame_boss_partsdeath: AllPartsDeathCheck(); break;
            case e_message_manager.e_Message_inside_axf_ingame_boss_death:
                {
                    Death();
                }
                break;
        }
    }

    public override void InitBoss(table_Boss_Info p_Info)
    {
        // Starting in Enter begins the approach coroutine. The attack machine starts in AttackStop
        // and damage at NONE, and all of these are set before base.InitBoss runs.
        m_StateMachine = StateMachine.StateMachine<BossState>.Initialize(this, BossState.Enter);
        m_BossAttackState.InitStateMachine(this);
        m_BossDamegeState = BossDamegeState.NONE;

        m_SideRadius = NormalSingleton<GallgBossDesign>.instance.m_MiddleBoss.m_SideRadius;
        m_SideMoveSpeed = NormalSingleton<GallgBossDesign>.instance.m_MiddleBoss.m_SideMoveSpeed;

        base.InitBoss(p_Info);
    }

    public override void Death()
    {
        base.Death();
        var l_Effect = NormalSingleton<EffectPoolManager>.instance.Get_pool_object("Fx_Explosion_Boss");
        l_Effect.EffectStart(m_Trans.position);

        NormalSingleton<BossPoolManager>.instance.Relese_Pool_Object(this.name, this);

        NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_end, null);
    }

    public override void ChangeState(int p_EnumIdx)
    {
        m_StateMachine.ChangeState((BossState)p_EnumIdx);
    }



    IEnumerator Enter_Enter()
    {
        m_Time = NormalSingleton<GallgBossDesign>.instance.m_MiddleBoss.m_StartPointMoveTime;
        v_Prograss = 0;
        while (true)
        {
            m_Timer += Time.deltaTime;

            // Progress is elapsed time over the design's start-move time, so 1.5 s of a 3 s move
            // gives 0.5; x and y are eased separately from the start point to the idle point, and
            // z is kept.
            v_Prograss = m_Timer / m_Time;
            v_Pos = m_Trans.position;
            v_Pos.x = TweenMath.EaseInOutSine(NormalSingleton<InGameManager>.instance.m_BossStartPoint.position.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss);
            v_Pos.y = TweenMath.EaseInOutSine(NormalSingleton<InGameManager>.instance.m_BossStartPoint.position.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss);

            m_Trans.position = v_Pos;

            if (v_Prograss >= 1)
            {
                m_Timer = 0;
                NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_boss_hpbar_open, null);
                // PARTS is set before Ready because Ready_Enter branches on it and sends the boss
                // to Side.
                m_BossDamegeState = BossDamegeState.PARTS;
                m_StateMachine.ChangeState(BossState.Ready);
                yield break;
            }

            yield return null;
        }
    }

    void Ready_Enter()
    {
        if (m_BossDamegeState == BossDamegeState.PARTS)
        {
            m_StateMachine.ChangeState(BossState.Side);
        }
        else if (m_BossDamegeState == BossDamegeState.MAINBODY || m_BossDamegeState == BossDamegeState.MAINBODY_HALF)
        {
            m_StateMachine.ChangeState(BossState.BodyShot);
        }
    }

    IEnumerator Idle_Enter()
    {
        v_Prograss = 0;
        m_Time = NormalSingleton<GallgBossDesign>.instance.m_MiddleBoss.m_IdleMoveTime;

        // States up to PARTS in enum order restart the attack cycle; any later state stops it
        // while the boss returns to the idle point.
        if (m_BossDamegeState <= BossDamegeState.PARTS)
        {
            m_BossAttackState.ChangeState((int)SkullAState.AttackState.AttackReady);
        }
        else
        {
            m_BossAttackState.ChangeState((int)SkullAState.AttackState.AttackStop);
        }

        v_Pos = m_Trans.position;

        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / m_Time;

            // Each frame eases from the last written position, since v_Pos is read once before the
            // loop and fed back as the start value.
            v_Pos.x = TweenMath.EaseInSine(v_Pos.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss);
            v_Pos.y = TweenMath.EaseInSine(v_Pos.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss);

            m_Trans.position = v_Pos;

            // Ends on full progress or once within 0.1 units of the idle point in x and y; being
            // 0.08 units away, for example, ends it early even at progress 0.6.
            if (v_Prograss >= 1|| Vector2.Distance(m_Trans.position, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position) <= 0.1f)
            {
                m_Timer = 0;
                // With a main ship present the boss goes to Ready; otherwise body shots stop and
                // it waits.
                if(NormalSingleton<InGameManager>.instance.MainShip!=null)
                {
                    m_StateMachine.ChangeState(BossState.Ready);
                }
                else
                {
                    m_BodyShotCtrl.StopShotRoutine();
                    m_StateMachine.ChangeState(BossState.Wait);
                }

                yield break;
            }
            yield return null;
        }
    }

    IEnumerator Wait_Enter()
    {
        m_BodyShotCtrl.StopShotRoutine();

        v_Prograss = 0;
        // A fixed half-second wait, during which the boss keeps easing toward the idle point with
        // attacks and body shots stopped.
        m_Time = 0.5f;
        m_BossAttackState.ChangeState((int)SkullAState.AttackState.AttackStop);

        v_Pos = m_Trans.position;

        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / m_Time;

            v_Pos.x = TweenMath.EaseInOutSine(v_Pos.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss);
            v_Pos.y = TweenMath.EaseInOutSine(v_Pos.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss);

            m_Trans.position = v_Pos;

            if (v_Prograss >= 1)
            {
                m_Timer = 0;
                m_StateMachine.ChangeState(BossState.WaitReady);
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator WaitReady_Enter()
    {
        while (true)
        {
            // Polls each frame until the player state is PlayerPlay, then returns to Ready, which
            // chooses Side or BodyShot from the damage state.
            if (NormalSingleton<InGameManager>.instance._InGamePlayerState == InGamePlayerState.PlayerPlay)
            {
                m_StateMachine.ChangeState(BossState.Ready);
                yield break;
            }
            yield return null;
        }
    }

    void Side_Enter()
    {
        // Side keeps the attack cycle running only in PARTS; in any other damage state the cycle
        // is stopped.
        if (m_BossDamegeState == BossDamegeState.PARTS)
        {
            m_BossAttackState.ChangeState((int)SkullAState.AttackState.AttackReady);
        }
        else
        {
            m_BossAttackState.ChangeState((int)SkullAState.AttackState.AttackStop);
        }
    }
    void Side_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        var l_Pos = m_Trans.position;

        // x is absolute and centred on world x 0, with y and z left as they are: with radius 2 and
        // speed 1, x reaches 2 at about 1.57 s. Side_Exit zeroes the timer, so each entry restarts
        // the sway at x 0.
        l_Pos.x = Mathf.Sin(m_UpdateTimer * m_SideMoveSpeed) * m_SideRadius;

        m_Trans.position = l_Pos;
    }
    void Side_Exit()
    {
        m_UpdateTimer = 0;
    }

    void BodyShot_Enter()
    {
        m_CheckCount = 0;
        m_BodyShotDelayTimeArr[0] = 1;
        m_BodyShotDelayTimeArr[1] = 0;//All Shots AfterDelay TimeSum

        m_BodyShotCtrl.StartShotRoutine();
        m_UpdateTimer = 0;

        // Example: after-delays 0.3, 0.7 and 1 give [1, 2], so the volley lasts a 1 s lead-in plus
        // 2 s.
        for (int i = 0; i < m_BodyShotCtrl._ShotList.Count; i++)
        {
            m_BodyShotDelayTimeArr[1] += m_BodyShotCtrl._ShotList[i]._AfterDelay;
        }
    }

    void BodyShot_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        if (m_UpdateTimer >= m_BodyShotDelayTimeArr[m_CheckCount])
        {
            m_UpdateTimer = 0;
            m_CheckCount++;

            // Once both phases pass, the boss returns to Idle; BodyShot_Exit then zeroes
            // m_CheckCount so indexing restarts at 0.
            if (m_CheckCount > m_BodyShotDelayTimeArr.Length - 1)
            {
                if (GetState() != (int)BossState.WaitReady || GetState() != (int)BossState.Wait)
                {
                    m_StateMachine.ChangeState(BossState.Idle);
                }
            }
        }
    }
    void BodyShot_Exit()
    {
        m_UpdateTimer = 0;
        m_CheckCount = 0;
    }

    void Death_Enter()
    {
    }

    void Death_Exit()
    {
    }

    #region PartsCrsystal

    public override bool AllPartsDeathCheck()
    {
        var l_IsDeath = base.AllPartsDeathCheck();

        // With all parts destroyed the boss becomes MAINBODY, drops to Idle and stops the attack
        // cycle, so the next Ready picks BodyShot.
        if (l_IsDeath)
        {
            DamegeState = BossDamegeState.MAINBODY;
            m_StateMachine.ChangeState(BossState.Idle);
            m_BossAttackState.ChangeState((int)SkullAState.AttackState.AttackStop);
        }

        return l_IsDeath;
    }

    public override int GetState()
    {
        return (int)m_StateMachine.State;
    }
    #endregion
}

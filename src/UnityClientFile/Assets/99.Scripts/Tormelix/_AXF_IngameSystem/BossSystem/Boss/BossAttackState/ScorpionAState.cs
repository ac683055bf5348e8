/*
 * Drives the scorpion boss's attack animations with a nested state machine that the boss switches
 * through ChangeState. AttackReady waits m_AttackReadyTime seconds, then takes the next attack
 * from the play list, and each attack state returns to AttackReady once its clip length has
 * passed. The list runs in inspector order first and is reshuffled whenever it runs out. One
 * m_UpdateTimer serves all states and is zeroed on every exit, and AttackStop has no update, so
 * cycling halts there.
 */
using System.Collections;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
using UnityEngine;
using StateMachine = MonsterLove.StateMachine;

public class ScorpionAState : BossAttackState
{
    /// <summary>
    /// Values double as indexes into m_AnimationStrArr, so that array must list the clips in this
    /// enum order.
    /// </summary>
    public enum AttackState
    {
        AttackReady = 0,
        Attack01 = 1, 
        Attack02 = 2,
        Attack03 = 3,
        AttackStop = 4
    };

    StateMachine.StateMachine<AttackState> m_AttackState;
    public AttackState[] m_BossNormalPlayListArr;
    public string[] m_AnimationStrArr;
    AttackState[] m_PlayListArr;

    float m_AnimationTime;
    float m_UpdateTimer;

    public float m_AttackReadyTime = 1.5f;
    IEnumerator m_PlayListEnumerator;

    public override void InitStateMachine(Boss p_Boss)
    {
        base.InitStateMachine(p_Boss);
        SetPlayList(m_BossNormalPlayListArr);

        // Starts in AttackStop, so nothing attacks until the boss calls ChangeState.
        m_AttackState = StateMachine.StateMachine<AttackState>.Initialize(this, AttackState.AttackStop);
    }

    public override void ChangeState(int p_EnumIdx)
    {
        m_AttackState.ChangeState((AttackState)p_EnumIdx);
    }

    #region State

    IEnumerator AttackReady_Enter()
    {
        yield return AttackAniPlay();
    }
    void AttackReady_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        // With the default 1.5, the first frame past 1.5 s pulls the next attack; that change runs
        // AttackReady_Exit, which clears the timer.
        if (m_UpdateTimer > m_AttackReadyTime)
        {
            NextPlayList();
        }
    }
    void AttackReady_Exit()
    {
        m_UpdateTimer = 0;
    }

    IEnumerator Attack01_Enter()
    {
        yield return AttackAniPlay();
    }
    void Attack01_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        if (m_UpdateTimer > m_AnimationTime)
        {
            m_UpdateTimer = 0;
            m_AttackState.ChangeState(AttackState.AttackReady);
        }
    }
    void Attack01_Exit()
    {
        m_UpdateTimer = 0;
    }

    IEnumerator Attack02_Enter()
    {
        yield return AttackAniPlay();
    }
    void Attack02_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        if (m_UpdateTimer > m_AnimationTime)
        {
            m_UpdateTimer = 0;
            m_AttackState.ChangeState(AttackState.AttackReady);
        }
    }
    void Attack02_Exit()
    {
        m_UpdateTimer = 0;
    }

    IEnumerator Attack03_Enter()
    {
        yield return AttackAniPlay();
    }
    void Attack03_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        if (m_UpdateTimer > m_AnimationTime)
        {
            m_UpdateTimer = 0;
            m_AttackState.ChangeState(AttackState.AttackReady);
        }
    }
    void Attack03_Exit()
    {
        m_UpdateTimer = 0;
    }

    void AttackStop_Enter()
    {
        m_Boss.Animator.CrossFade(m_AnimationStrArr[0], 0);
    }
    #endregion

    IEnumerator AttackAniPlay()
    {
        // The cast state indexes the clip name: Attack02, for example, plays m_AnimationStrArr[2],
        // fading over 0.1 s.
        m_Boss.Animator.CrossFade(m_AnimationStrArr[(int)m_AttackState.State],0.1f);
        yield return Yielders.EndOfFrame;
        // Read at the end of the frame, after the Animator has applied the cross-fade; while the
        // transition runs, the length of the target clip is taken rather than that of the outgoing
        // one.
        m_AnimationTime = m_Boss.Animator.IsInTransition(0) ? m_Boss.Animator.GetNextAnimatorStateInfo(0).length : m_Boss.Animator.GetCurrentAnimatorStateInfo(0).length;
    }

    public void PlayShotCtrl(int p_Index)
    {
        for (int i = 0; i < m_Boss.m_Boss_Parts.Length; i++)
        {
            if (m_Boss.m_Boss_Parts[i] is Boss_Parts_Destroy)
            {
                (m_Boss.m_Boss_Parts[i] as Boss_Parts_Destroy).ShotCtrlArrPlay(p_Index);
            }
        }
    }

    void SetPlayList(AttackState[] p_PlayListArr)
    {
        m_PlayListArr = p_PlayListArr;
        m_PlayListEnumerator = m_PlayListArr.GetEnumerator();
    }

    public override void NextPlayList()
    {
        if (m_PlayListEnumerator.MoveNext())
        {
            m_AttackState.ChangeState((AttackState)m_PlayListEnumerator.Current);
        }
        else
        {
            // Once the list is spent it is reshuffled and the recursive call takes its first
            // entry, so the play list needs at least one entry for that call to find one.
            m_PlayListEnumerator = InGameCommonClass.SwapRandowArr(m_PlayListArr).GetEnumerator();
            NextPlayList();
        }
    }

    public void AttackRightArm()
    {
        // Part 0 fires its first shot pattern here and part 1 does so in AttackLeftArm, so
        // m_Boss_Parts needs at least two entries.
        if (m_Boss.m_Boss_Parts[0] is Boss_Parts_Destroy)
        {
            (m_Boss.m_Boss_Parts[0] as Boss_Parts_Destroy).ShotCtrlArrPlay(0);
        }
    }
    public void AttackLeftArm()
    {
        if (m_Boss.m_Boss_Parts[1] is Boss_Parts_Destroy)
        {
            (m_Boss.m_Boss_Parts[1] as Boss_Parts_Destroy).ShotCtrlArrPlay(0);
        }
    }
}

/*
 * Runs the skull boss's attack animations as a nested state machine that the boss switches through
 * ChangeState. AttackReady waits m_AttackReadyTime seconds and then takes the next entry from a
 * play list that is reshuffled whenever it runs out, and each attack returns to AttackReady once
 * its clip length has elapsed. PlayShotCtrl fires the shot pattern matching the current attack on
 * the grouped boss parts.
 */
using System.Collections;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
using UnityEngine;
using StateMachine = MonsterLove.StateMachine;

public class SkullAState : BossAttackState
{
    /// <summary>
    /// Values index m_AnimationStrArr, and for the two attacks the value minus one picks the shot
    /// pattern in PlayShotCtrl.
    /// </summary>
    public enum AttackState
    {
        AttackReady = 0,
        AttackGunShot = 1,
        AttackMissile = 2,
        AttackStop = 3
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

        // Starts stopped; the play list enumerator is already set, so the first NextPlayList
        // works.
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

        if (m_UpdateTimer > m_AttackReadyTime)
        {
            NextPlayList();
        }
    }
    void AttackReady_Exit()
    {
        m_UpdateTimer = 0;
    }

    IEnumerator AttackGunShot_Enter()
    {
        yield return AttackAniPlay();
    }
    void AttackGunShot_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        if (m_UpdateTimer > m_AnimationTime)
        {
            m_UpdateTimer = 0;
            m_AttackState.ChangeState(AttackState.AttackReady);
        }
    }
    void AttackGunShot_Exit()
    {
        m_UpdateTimer = 0;
    }

    IEnumerator AttackMissile_Enter()
    {
        yield return AttackAniPlay();
    }
    void AttackMissile_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        if (m_UpdateTimer > m_AnimationTime)
        {
            m_UpdateTimer = 0;
            m_AttackState.ChangeState(AttackState.AttackReady);
        }
    }
    void AttackMissile_Exit()
    {
        m_UpdateTimer = 0;
    }

    void AttackStop_Enter()
    {
        m_Boss.Animator.Play(m_AnimationStrArr[0]);
    }
    #endregion

    IEnumerator AttackAniPlay()
    {
        // Play switches to the clip at once, without a cross-fade, so after the end-of-frame wait
        // the current state info already describes it.
        m_Boss.Animator.Play(m_AnimationStrArr[(int)m_AttackState.State]);
        yield return Yielders.EndOfFrame;
        m_AnimationTime = m_Boss.Animator.GetCurrentAnimatorStateInfo(0).length;
    }

    public void PlayShotCtrl()
    {
        // Calls while stopped are ignored. Otherwise AttackGunShot (1) fires pattern 0 and
        // AttackMissile (2) fires pattern 1 on every Boss_Parts_Group part.
        if (m_AttackState.State == AttackState.AttackStop) return;

        for (int i = 0; i < m_Boss.m_Boss_Parts.Length; i++)
        {
            if (m_Boss.m_Boss_Parts[i] is Boss_Parts_Group)
            {
                (m_Boss.m_Boss_Parts[i] as Boss_Parts_Group).ShotCtrlArrPlay((int)m_AttackState.State - 1);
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
            // Once the list is spent, the order returned by SwapRandowArr is enumerated and the
            // recursive call takes its first entry, so the list must not be empty.
            m_PlayListEnumerator = InGameCommonClass.SwapRandowArr(m_PlayListArr).GetEnumerator();
            NextPlayList();
        }
    }
}

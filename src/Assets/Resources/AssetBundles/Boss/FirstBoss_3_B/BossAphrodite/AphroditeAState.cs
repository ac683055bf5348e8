/*
 * Runs Aphrodite's weapon states as a second state machine next to the boss's movement one. It
 * maps weapons to part indices: parts 0–1 are shotguns, parts 2–3 are machine guns, and part 4 is
 * the laser. AttackWeaponCheck reports whether a weapon type still has a living part.
 * AttackBulletCheck shuffles the two gun types and switches to the first one still alive. The
 * laser state ends by sending the boss to Idle once its finish time passes or the laser part dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AphroditeAState : BossAttackState
{
    public enum AttackState
    {
        AttackReady     = 0,
        AttackMachineGun,
        AttackShotGun,
        AttackGunAll,
        AttackLaser,
    }

    MonsterLove.StateMachine.StateMachine<AttackState> m_AttackState;

    private Boss_Parts_Laser v_laser;
    private float m_LaserTimer;
    int[] v_Arr = new int[ 2 ];

    public override void InitStateMachine(Boss p_Boss)
    {
        base.InitStateMachine(p_Boss);
        // Starts in AttackReady, so no part fires until a movement state chooses a weapon.
        m_AttackState = MonsterLove.StateMachine.StateMachine<AttackState>.Initialize(this, AttackState.AttackReady);
    }

    public override int GetState()
    {
        return ( (int)m_AttackState.State );
    }

    public override void ChangeState(int p_EnumIdx)
    {
        m_AttackState.ChangeState((AttackState)p_EnumIdx);
    }

    #region //AttackReady
    void AttackReady_Enter()
    {
        // Snaps to the idle animation with zero blend and stops every part from shooting.
        m_Boss.Animator.CrossFade("Idle", 0);

        for (int i = 0; i < m_Boss.m_Boss_Parts.Length; i++)
        {
            m_Boss.m_Boss_Parts[i].PartsState = Boss_Parts.BossPartsState.STOPSHOT;
        }
    }
    #endregion
    #region //AttackMachineGun
    /// <summary>
    /// 기관총 공격
    /// </summary>
    IEnumerator AttackMachineGun_Enter()
    {
        // 머신 건 파츠 준비시간
        yield return Yielders.Get(0.5f);
        // The machine guns start firing after a half-second warm-up.
        m_Boss.m_Boss_Parts[2].PartsState = Boss_Parts.BossPartsState.SHOT;
        m_Boss.m_Boss_Parts[3].PartsState = Boss_Parts.BossPartsState.SHOT;
    }

    void AttackMachineGun_Exit()
    {
        m_Boss.m_Boss_Parts[2].PartsState = Boss_Parts.BossPartsState.STOPSHOT;
        m_Boss.m_Boss_Parts[3].PartsState = Boss_Parts.BossPartsState.STOPSHOT;
    }
    #endregion
    #region //AttackShotGun
    /// <summary>
    /// 샷건 공격 및 샷건 파츠 애니메이션 실행
    /// </summary>
    IEnumerator AttackShotGun_Enter()
    {
        m_Boss.Animator.CrossFade("Gun_Shoot", 0.1f);
        yield return Yielders.EndOfFrame;
    }

    void AttackShotGun_Exit()
    {

    }
    #endregion

    #region //AttackGunAll
    /// <summary>
    /// 샷건 + 머신건
    /// </summary>
    void AttackGunAll_Enter()
    {
        // Runs both gun entries as coroutines at the same time, so the machine guns start after
        // their 0.5 s delay.
        StartCoroutine(AttackShotGun_Enter());
        StartCoroutine(AttackMachineGun_Enter());
    }

    void AttackGunAll_Exit()
    {
        // Only the machine guns are stopped here; AttackShotGun_Exit does nothing.
        AttackMachineGun_Exit();
    }
    #endregion

    #region //AttackLaser
    /// <summary>
    /// 레이저 공격
    /// </summary>
    void AttackLaser_Enter()
    {
        // Part 4 is used as the laser part, and its m_LaserFinishTime sets how long the attack
        // lasts.
        v_laser = m_Boss.m_Boss_Parts[4] as Boss_Parts_Laser; 
        v_laser.PartsState = Boss_Parts.BossPartsState.SHOT;

        m_LaserTimer = 0;
    }

    void AttackLaser_Update()
    {
        m_LaserTimer += Time.deltaTime; 

        // Either when the time runs out or when the laser is destroyed, the laser animation is
        // turned off and the boss goes to Idle.
        if (m_LaserTimer >= v_laser.m_LaserFinishTime)
        {
            m_Boss.Animator.Play("Laze_Off");
            m_Boss.ChangeState((int)Aphrodite.BossState.Idle);
        }
        else
        {
            // 무기가 파괴되면 원래 상태로 돌아간다.
            if ( !AttackWeaponCheck((int)AttackState.AttackLaser) )
            {
                m_Boss.Animator.Play("Laze_Off");
                m_Boss.ChangeState((int)Aphrodite.BossState.Idle);
            }
        }
    }

    void AttackLaser_Exit()
    {
        // Only a laser part that is still alive is told to stop shooting.
        if ( AttackWeaponCheck((int)AttackState.AttackLaser) )
        {
            m_Boss.m_Boss_Parts[4].PartsState = Boss_Parts.BossPartsState.STOPSHOT;
        }
    }
    #endregion

    #region //AttackCheck
    /// <summary>
    /// 공격 체크
    /// </summary>
    public override bool AttackBulletCheck()
    {
        v_Arr[0] = (int)AttackState.AttackMachineGun;
        v_Arr[1] = (int)AttackState.AttackShotGun;

        // The two gun types are shuffled so that, when both are alive, either one may be chosen
        // first.
        v_Arr = InGameCommonClass.SwapRandowArr<int>(v_Arr);

        for( int i=0; i<v_Arr.Length; i++ )
        {
            if ( AttackWeaponCheck(v_Arr[i]) )
            {
                ChangeState(v_Arr[i]);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 무기 체크를 하는 상태
    /// </summary>
    public override bool AttackWeaponCheck(int p_State)
    {
        switch ((AttackState)p_State)
        {
            case AttackState.AttackMachineGun:
                {
                    // Part indices 2 and 3 are the machine guns; the check passes if either one is
                    // alive.
                    for (int i = 2; i < 4; i++) //기관총이 파괴되지 않은 상태면 기관총 공격으로 체인지
                    {
                        if (!m_Boss.m_Boss_Parts[i].IsDeath)
                        {
                            return true;
                        }
                    }
                }
                break;
            case AttackState.AttackShotGun:
                {
                    // Part indices 0 and 1 are the shotguns; the check passes if either one is
                    // alive.
                    for (int i = 0; i < 2; i++) //샷건이 파괴되지 않은 상태면 샷건 공격으로 체인지
                    {
                        if (!m_Boss.m_Boss_Parts[i].IsDeath)
                        {
                            return true;
                        }
                    }
                }
                break;
            case AttackState.AttackLaser:
                {
                    //레이저가 파괴 되지 않은 상태면 레이저 공격으로 체인지
                    if (!m_Boss.m_Boss_Parts[4].IsDeath )
                    {
                        return true;
                    }
                }
                break;
        }
        // Any other state, including AttackReady and AttackGunAll, counts as having no weapon.
        return false;
    }

    private void AttackManualShotList( int p_Idx )
    {
        // Only the AttackReady index fires; it fires parts 0 and 1 once each by hand, and any
        // other index does nothing.
        switch( p_Idx )
        {
            case (int)AttackState.AttackReady:
                {
                    m_Boss.m_Boss_Parts[0].ManualShot();
                    m_Boss.m_Boss_Parts[1].ManualShot();
                }
                break;
        }
    }
    #endregion
}

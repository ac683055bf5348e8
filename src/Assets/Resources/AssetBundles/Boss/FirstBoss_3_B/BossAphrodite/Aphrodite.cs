/*
 * Drives the Aphrodite boss through a move-and-attack cycle, using a state machine whose states
 * are bound to the methods named after each BossState. It enters the screen, waits, then takes
 * states one at a time from a playlist, reshuffling it each time it runs out. Movement states
 * (Circle, Mobius, Side) first ask the attack-state object for a live gun, and drop to Idle when
 * no weapon is left. Parts-death and boss-death messages arrive through the message handler. When
 * every part is destroyed, the boss switches to main-body damage and a harder playlist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

public class Aphrodite : Boss
{

    //begin- Inpsector 설정
    public GameObject			m_TransitionObject;			//변신 오브젝트
    public GameObject			m_DestroyEffect;			//파괴 이펙트
    //end- Inpsector 설정

    public enum BossState
    {
        /// <summary>
        /// MonsterLove's StateMachine finds handlers by naming convention, so renaming a value here
        /// also means renaming its Name_Enter, Name_Update and Name_Exit methods.
        /// </summary>
        None = 0,
        Enter,
        Ready,
        Idle,
        Wait,
        WaitReady,
        Circle,
        Mobius,
        Side,
        Laser,
        BodyCheck,
        BodyShot,
        Death
    }


    MonsterLove.StateMachine.StateMachine<BossState>	m_StateMachine;				//보스의 FSM(StateMachine)

    public BossAttackState		m_BossAttackState;
    Vector3 v_Pos = Vector3.zero;

    public List<BossState> m_BossNormalPlayListArr;	//공격 순번
    public List<BossState> m_BossHardPlayListArr;		//공격 순번
    public List<BossState> m_BossVeryHardPlayListArr;	//공격 순번

    /// <summary>
    /// Whichever of the Inspector lists is active; SetPlayList replaces it together with the
    /// enumerator below.
    /// </summary>
    List<BossState> m_PlayListArr = null;	//공격 순번
    float 			m_CircleRadius;			//원운동 하는 반지름
    float 			m_CircleSpeed;			//원운동 속도
    float 			m_MobiusRadius;			//Mobius운동 하는 반지름
    float 			m_MobiusSpeed;			//Mobius 운동 속도
    float 			m_SideRadius;			//좌우 움직임 반지름
    float 			m_SideSpeed;			//좌우 움직임 속도
    float 			m_SideMoveTime;			//좌우 움직음
    /// <summary>
    /// Shared by the Enter, Ready, Idle and Wait states; each of them resets it to zero before
    /// leaving, so the next state starts counting from zero.
    /// </summary>
    float			m_Timer;				//타이머
    float			m_Time;					//어느 정도 동작의 시간
    float 			v_Prograss; 			//애니메이션 프로그래스바
    float 			m_RotateTime;			//원 운동 하는동안 걸리는 시간
    float 			m_RotateSpeed;			//초당 회전각도
    /// <summary>
    /// Shared by Circle, Mobius, Side, BodyCheck and BodyShot; their Exit methods reset it so the
    /// next state starts from zero.
    /// </summary>
    float 			m_UpdateTimer;			//회전 타이머
    Vector2 		m_Center;				//원의 중점
    /// <summary>
    /// True makes the angle grow each frame (counter-clockwise), false makes it shrink.
    /// </summary>
    bool 			m_IsLeft;				//회전 방향 체크
    float 			m_Angle;				//회전시 각도
    float 			v_RotateSpeed;			//회전 속도

    Vector3 		m_BodyTargetPos = Vector3.zero;	// 몸으로 체크할 타겟 위치
    /// <summary>
    /// Index 0 is a fixed one-second lead-in; index 1 is the summed after-delays of the body shot
    /// list, filled in BodyShot_Enter.
    /// </summary>
    float[]			m_BodyShotDelayTimeArr = new float[2];			// 샷충돌모드 실행 타이머
    /// <summary>
    /// One duration per BodyCheck phase, indexed by m_CheckCount; phase 1 charges at the target and
    /// phase 3 returns to the idle point.
    /// </summary>
    public float[]	m_BodyCheckTimer;	// 몸체크로 움직이기 까지 딜레이

    /// <summary>
    /// Current phase index for BodyCheck and BodyShot, reset on entering either state.
    /// </summary>
    int m_CheckCount = 0;

    /// <summary>
    /// Walks m_PlayListArr; NextPlayList replaces it with a shuffled enumerator once it is
    /// exhausted.
    /// </summary>
    System.Collections.IEnumerator m_PlayListEnumerator = null;

    protected override void _Awake()
    {
        base._Awake();

    }

    protected override void InitMessageManager()
    {
        // Parts-death triggers the all-parts check, and boss-death runs Death, through
        // MessageHandler_Enum below.
        DontDestroySingleton<MessageManager>.instance.AddReceiver(this.MessageHandler_Enum
            , e_message_manager.e_message_inside_axf_ingame_boss_partsdeath
            , e_message_manager.e_Message_inside_axf_ingame_boss_death
            );
    }

    protected override void MessageHandler_Enum( e_message_manager p_Msg, object p_Obj )
    {
        switch (p_Msg)
        {
            case e_message_manager.e_message_inside_axf_ingame_boss_partsdeath:      	AllPartsDeathCheck();    break;
            case e_message_manager.e_Message_inside_axf_ingame_boss_death:      		Death();  break;
        }
    }

    /// <summary>
    /// 초기화 
    /// </summary>
    public override void InitBoss(table_Boss_Info p_Info)
    {
        m_TransitionObject.SetActive(true);
        m_DestroyEffect.SetActive(false);
        // Starts in Enter, so the entry coroutine runs at once and moves the boss onto the screen.
        m_StateMachine = MonsterLove.StateMachine.StateMachine<BossState>.Initialize(this, BossState.Enter);

        m_BossAttackState.InitStateMachine( this );

        SetPlayList(m_BossNormalPlayListArr);
        // NONE while entering; Enter_Enter raises it to PARTS once the boss reaches its idle
        // point.
        m_BossDamegeState = Boss.BossDamegeState.NONE;

        //원운동 설정
        m_CircleRadius 	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_CircleRadius;
        m_CircleSpeed  	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_CircleMoveSpeed;
        m_MobiusRadius 	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_MobiusRadius;
        m_MobiusSpeed  	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_MobiusMoveSpeed;
        m_SideRadius   	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_SideRadius;
        m_SideSpeed    	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_SideMoveSpeed;
        m_SideMoveTime 	= NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_SideMoveTime;

        base.InitBoss(p_Info);
        
    }

    /// <summary>
    /// 오브젝트 파괴 및 폭파 이펙트 호출
    /// </summary>
    public override void Death()
    {
        base.Death();

        // Explosion is drawn from the effect pool at the boss's current position before the boss
        // itself goes back to its pool.
        EffectSystem p_Effect = NormalSingleton<EffectPoolManager>.instance.Get_pool_object( "Fx_Explosion_Boss" );
        p_Effect.EffectStart( m_Trans.position );

        NormalSingleton<BossPoolManager>.instance.Relese_Pool_Object(name, this);
        NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_end, null);
    }

    /// <summary>
    /// 보스 상태 체인지
    /// </summary>
    public override void ChangeState(int p_EnumIdx)
    {
        // Any request made while the player is not in the PlayerPlay state is redirected to Wait,
        // which parks the boss at the idle point.
        if ( NormalSingleton<InGameManager>.instance._InGamePlayerState != InGamePlayerState.PlayerPlay )
        {
            m_StateMachine.ChangeState( BossState.Wait );
        }
        else
        {
            m_StateMachine.ChangeState( (BossState)p_EnumIdx );
        }
    }

    #region //BossState
    #region //Enter
    /// <summary>
    /// 화면안으로 들어오는 상태
    /// </summary>
    IEnumerator Enter_Enter()
    {
        // Enter assumes m_Timer is zero here; it is only reset when the move finishes.
        m_Time = NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_StartPointMoveTime;
        v_Prograss = 0;
        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / m_Time;

            v_Pos = m_Trans.position;
            // Eases from the start point to the idle point on both axes; for example, with a 2 s
            // move time, 1 s in gives progress 0.5 and the boss is halfway.
            v_Pos.x = TweenMath.EaseInOutSine(NormalSingleton<InGameManager>.instance.m_BossStartPoint.position.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss);
            v_Pos.y = TweenMath.EaseInOutSine(NormalSingleton<InGameManager>.instance.m_BossStartPoint.position.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss);
            m_Trans.position = v_Pos;

            // On arrival the boss becomes damageable by parts, the HP bar is opened, and control
            // passes to Ready.
            if (v_Prograss >= 1)
            {
                m_Timer = 0;
                m_BossDamegeState = Boss.BossDamegeState.PARTS;
                NormalSingleton<UiIngameController>.instance.MessageHandler_enum (e_message_manager.e_message_inside_axf_ingame_ui_boss_hpbar_open, null);

                m_StateMachine.ChangeState( BossState.Ready );
                yield break;
            }
            yield return null;
        }
    }
    #endregion

    #region //Ready
    /// <summary>
    /// 들어오는 상태
    /// </summary>
    void Ready_Enter()
    {
        m_Timer = 0;
        m_Time = NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_AttackReadyTime;
    }

    void Ready_Update()
    {
        if (m_Timer < m_Time)
        {
            m_Timer += Time.deltaTime;
        }

        // Once the ready delay has run out, the playlist picks the next state; Ready_Exit then
        // clears the timer.
        if (m_Timer >= m_Time)
        {
            NextPlayList();
        }
    }

    void Ready_Exit()
    {
        m_Timer = 0;
    }
    #endregion

    #region 유휴 상태
    /// <summary>
    /// 제자리키포인트로 돌아오는동작
    /// </summary>
    IEnumerator Idle_Enter()
    {
        v_Prograss = 0;
        m_Time = NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_IdleMoveTime;
        // Guns stop firing during the return to the idle point.
        m_BossAttackState.ChangeState( (int) AphroditeAState.AttackState.AttackReady );

        v_Pos = m_Trans.position;
        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / m_Time;

            // Each frame eases from the position reached so far rather than from a fixed start, so
            // the approach speeds up as progress grows.
            v_Pos.x = TweenMath.EaseInOutSine(v_Pos.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss);
            v_Pos.y = TweenMath.EaseInOutSine(v_Pos.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss);
            m_Trans.position = v_Pos;

            // The move also ends within 0.1 units of the idle point, so it can finish before the
            // full move time.
            if (v_Prograss >= 1 || Vector2.Distance(m_Trans.position, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position ) <= 0.1f )
            {
                m_Timer = 0;
                m_StateMachine.ChangeState( BossState.Ready );
                yield break;
            }
            yield return null;
        }
    }
    #endregion
    #region 대기 상태
    /// <summary>
    /// 방어형태에서 방어형태
    /// </summary>
    IEnumerator Wait_Enter()
    {
        // The body shot routine is stopped because Wait can interrupt BodyShot.
        m_BodyShotCtrl.StopShotRoutine();

        v_Prograss = 0;
        m_Time = NormalSingleton<GallgBossDesign>.instance.m_BossAphrodite.m_IdleMoveTime;
        m_BossAttackState.ChangeState( (int) AphroditeAState.AttackState.AttackReady );

        v_Pos = m_Trans.position;
        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = m_Timer / m_Time;

            v_Pos.x = TweenMath.EaseInOutSine(v_Pos.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss);
            v_Pos.y = TweenMath.EaseInOutSine(v_Pos.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss);
            m_Trans.position = v_Pos;

            if (v_Prograss >= 1 || Vector2.Distance(m_Trans.position, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position) <= 0.1f)
            {
                m_Timer = 0;
                // Goes to WaitReady rather than Ready, so attacks resume only after the player is
                // playing again.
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
            // Polls each frame until the player is back in PlayerPlay.
            if (NormalSingleton<InGameManager>.instance._InGamePlayerState == InGamePlayerState.PlayerPlay)
            {
                m_StateMachine.ChangeState(Aphrodite.BossState.Ready);
                yield break;
            }
            yield return null;
        }
    }

    #endregion
    #region 원운동
    /// <summary>
    /// 원운동
    /// </summary>
	void Circle_Enter()
	{
		// AttackBulletCheck both tests for a live gun and switches the attack state to it; with no
		// gun left, this state is skipped.
		if ( !m_BossAttackState.AttackBulletCheck() )
		{
			NextPlayList();
			return;
		}

        // The centre sits one radius below the boss, so the circle starts at its top point.
        m_Center = new Vector2(m_Trans.position.x, m_Trans.position.y - m_CircleRadius);
        // Angular speed in radians per second; for example, speed 4 and radius 2 give 2 rad/s.
        m_RotateSpeed = m_CircleSpeed / m_CircleRadius;

        // Time for one full turn: with radius 2 and speed 4, 2π·2/4 ≈ 3.14 s.
        m_RotateTime = (Mathf.PI * 2) * m_CircleRadius / m_CircleSpeed;

        m_Angle = InGameCommonClass.AngleBetweenVector2(m_Center, m_Trans.position);
        // The helper's angle is converted from degrees to radians for Cos and Sin.
        m_Angle = m_Angle * Mathf.PI / 180;

        // Random.Range with int bounds returns 0 or 1, so each direction has an even chance.
        m_IsLeft = Random.Range(0, 2) < 1 ? true : false;
    }

    void Circle_Update()
    {
        Vector3 v_Pos = m_Trans.position;
        v_Pos.x = Mathf.Cos(m_Angle) * m_CircleRadius + m_Center.x;
        v_Pos.y = Mathf.Sin(m_Angle) * m_CircleRadius + m_Center.y;
        m_Trans.position = v_Pos;

        float tmp = m_RotateSpeed * Time.deltaTime;

        if (!m_IsLeft)
        { 
            tmp = -tmp;
        }
        m_Angle = m_Angle + tmp;

        m_UpdateTimer += Time.deltaTime;

        // The current attack's weapon and both gun types are all checked, so losing the gun in use
        // only ends the move when no other gun is alive.
        if ( !m_BossAttackState.AttackWeaponCheck( (int)m_BossAttackState.GetState() ) && !m_BossAttackState.AttackBulletCheck() )
        {
            // 공격할 만한 무기가 없다. Idle 로 상태변환한다.
            m_StateMachine.ChangeState(BossState.Idle);
        }

        // After one full turn the boss returns to Idle.
        if (m_UpdateTimer >= m_RotateTime)
        {
            m_UpdateTimer = 0;
            m_StateMachine.ChangeState(Aphrodite.BossState.Idle);
        }
    }

    void Circle_Exit()
    {
        m_UpdateTimer = 0;
    }
    #endregion
    #region 바운스운동
    /// <summary>
    /// 뫼비우스 운동
    /// </summary>
    void Mobius_Enter()
    {
		if ( !m_BossAttackState.AttackBulletCheck() )
		{
			NextPlayList();
			return;
		}
        // Direction is always left here, so the else branches below never run in this state.
        m_IsLeft = true;

        float tmp = 0f;
        if (m_IsLeft)
        {
            tmp = -m_MobiusRadius;
        }
        else
        {
            tmp = m_MobiusRadius;
        }

        // The centre starts one radius to the left of the boss, so the boss begins on the circle's
        // right edge.
        m_Center = new Vector2(m_Trans.position.x + tmp, m_Trans.position.y);

        m_RotateSpeed = (m_MobiusSpeed / m_MobiusRadius);

        m_RotateTime = (Mathf.PI * 2) * m_MobiusRadius / m_MobiusSpeed;
        // Doubled so the run covers two loops, one around each centre.
        m_RotateTime *= 2f;
        m_Angle = InGameCommonClass.AngleBetweenVector2(m_Center, m_Trans.position);
        m_Angle = m_Angle * Mathf.PI / 180;
    }

    void Mobius_Update()
    {
        Vector3 v_Pos = m_Trans.position;

        // From halfway on, while the centre's x is negative, the centre is moved one radius to the
        // right of the boss and the angle is measured again, so the second loop curves around the
        // opposite side.
        if (m_Center.x < 0 && m_UpdateTimer > m_RotateTime * 0.5f)
        {
            float tmp = 0f;
            if (m_IsLeft)
            {
                tmp = m_MobiusRadius;
            }
            else
            {
                tmp = -m_MobiusRadius;   
            }

            m_Center.x = m_Trans.position.x + tmp;

            m_Angle = InGameCommonClass.AngleBetweenVector2(m_Center, m_Trans.position);
            m_Angle = m_Angle * Mathf.PI / 180;
        }

        // The second half negates the angle, which reverses the direction of travel on the new
        // circle.
        if (m_UpdateTimer > m_RotateTime * 0.5f)
        {
            v_Pos.x = Mathf.Cos(-m_Angle) * m_MobiusRadius + m_Center.x;
            v_Pos.y = Mathf.Sin(-m_Angle) * m_MobiusRadius + m_Center.y;
        }
        else
        {
            v_Pos.x = Mathf.Cos(m_Angle) * m_MobiusRadius + m_Center.x;
            v_Pos.y = Mathf.Sin(m_Angle) * m_MobiusRadius + m_Center.y;
        }
        m_Trans.position = v_Pos;

        v_RotateSpeed = m_RotateSpeed * Time.deltaTime;

        if (!m_IsLeft)
        {
            v_RotateSpeed = -v_RotateSpeed;
        }
        m_Angle = m_Angle + v_RotateSpeed;


        m_UpdateTimer += Time.deltaTime;

        if ( !m_BossAttackState.AttackWeaponCheck( (int)m_BossAttackState.GetState() ) && !m_BossAttackState.AttackBulletCheck() )
        {
            // 공격할 만한 무기가 없다. Idle 로 상태변환한다.
            m_StateMachine.ChangeState(BossState.Idle);
        }

        if (m_UpdateTimer >= m_RotateTime)
        {
            m_UpdateTimer = 0;
            m_StateMachine.ChangeState(Aphrodite.BossState.Idle);
        }
    }
    
    void Mobius_Exit()
    {
        m_UpdateTimer = 0;
    }
    #endregion
    #region 좌우운동
    /// <summary>
    /// 좌우운동
    /// </summary>
    void Side_Enter()
    {
		if ( !m_BossAttackState.AttackBulletCheck() )
		{
			NextPlayList();
			return;
		}
    }

    void Side_Update()
    {
        m_UpdateTimer += Time.deltaTime;
        Vector3 v_Pos = m_Trans.position;

        // x swings between -m_SideRadius and +m_SideRadius around world zero; y keeps its current
        // value.
        v_Pos.x = Mathf.Sin(m_UpdateTimer * m_SideSpeed) * m_SideRadius;

        m_Trans.position = v_Pos;

        if ( !m_BossAttackState.AttackWeaponCheck( (int)m_BossAttackState.GetState() ) && !m_BossAttackState.AttackBulletCheck() )
        {
            // 공격할 만한 무기가 없다. Idle 로 상태변환한다.
            m_StateMachine.ChangeState(BossState.Idle);
        }

        // Side lasts m_SideMoveTime seconds from the design data, then returns to Idle.
        if (m_UpdateTimer > m_SideMoveTime)
        {
            m_StateMachine.ChangeState(Aphrodite.BossState.Idle);
        }
    }

    void Side_Exit()
    {
        m_UpdateTimer = 0;
    }
    #endregion

    #region //레이저
    /// <summary>
    /// 레이저 공격
    /// </summary>
    IEnumerator Laser_Enter()
    {
        m_BossAttackState.ChangeState((int)AphroditeAState.AttackState.AttackReady);
        // Waits one frame so the switch to AttackReady takes effect before the laser part is
        // checked.
        yield return Yielders.EndOfFrame;

        // If the laser part is destroyed, the state is skipped without playing the laser
        // animation.
        if ( !m_BossAttackState.AttackWeaponCheck( (int)AphroditeAState.AttackState.AttackLaser ) )
        {
            NextPlayList();
            yield break;
        }
        Animator.Play("Laze_On");
        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound( SfxName.sfx_boss_laser );
    }
        

    void Laser_Update()
    {
        if ( !m_BossAttackState.AttackWeaponCheck( (int)AphroditeAState.AttackState.AttackLaser ) )
        {
            NextPlayList();
        }

        if (NormalSingleton<InGameManager>.instance.MainShip != null )
        {
            Vector3 pos = m_Trans.position;
            // Closes part of the x gap to the player's ship each frame; at 60 fps that is about
            // 0.8% of the gap per frame, so the boss follows slowly.
            pos.x = Mathf.Lerp(pos.x, NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position.x, Time.deltaTime * 0.5f);
            m_Trans.position = pos;
        }
    }
    #endregion

    #region //충돌 몸모드
    /// <summary>
    /// 몸체JI
    /// </summary>
    void BodyCheck_Enter()
    {
        m_CheckCount = 0;
        // 공격 정리
        m_BodyShotCtrl.StopShotRoutine();
        m_BossAttackState.ChangeState((int)AphroditeAState.AttackState.AttackReady);


        Animator.Play("Rotate90");
        if ( NormalSingleton<InGameManager>.instance.MainShip != null )
        {
            m_BodyTargetPos = NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position;
        }
        else
        {
            // If there is no player ship, the charge aims at a fixed point low on the screen.
            m_BodyTargetPos = new Vector3( 0,-6f,0 );
        }

        // 이동
        v_Pos = m_Trans.position;
    }

    void BodyCheck_Update()
    {
        m_UpdateTimer += Time.deltaTime;
        // Progress within the current phase; for example, a 0.5 s phase reaches 1 after 0.5 s.
        v_Prograss = m_UpdateTimer / m_BodyCheckTimer[ m_CheckCount ];

        // Only phases 1 and 3 move the boss; the other phases hold it still for their duration.
        if ( m_CheckCount.Equals( 1 ) )
        {
            v_Pos.x = TweenMath.EaseInSine( v_Pos.x, m_BodyTargetPos.x, v_Prograss );
            v_Pos.y = TweenMath.EaseInSine( v_Pos.y, m_BodyTargetPos.y, v_Prograss );
        }
        else if ( m_CheckCount.Equals( 3 ) )
        {
            v_Pos.x = TweenMath.EaseInSine( v_Pos.x, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.x, v_Prograss );
            v_Pos.y = TweenMath.EaseInSine( v_Pos.y, NormalSingleton<InGameManager>.instance.m_BossIdlePoint.position.y, v_Prograss );
        }

        m_Trans.position = v_Pos;

        if ( v_Prograss >= 1 )
        {
            m_UpdateTimer = 0;
            m_CheckCount++;
            // After the last phase the state goes back to Idle.
            if ( m_CheckCount > m_BodyCheckTimer.Length-1 )
            {
                if ( GetState() != (int)BossState.Wait || GetState() != (int)BossState.WaitReady )
                {
                    m_StateMachine.ChangeState(Aphrodite.BossState.Idle);
                    return;
                }
            }
        }
    }

    void BodyCheck_Exit()
    {
        Animator.Play("RotateReturn");
        m_UpdateTimer = 0;
        m_CheckCount = 0;
    }
    #endregion

    #region //충돌 총모드
    /// <summary>
    /// 몸체JI
    /// </summary>
    void BodyShot_Enter()
    {
        // 몸체 총충돌 데이터 초기화
        m_CheckCount = 0;
        // Phase 0 waits one second while the shot routine starts.
        m_BodyShotDelayTimeArr[0] = 1;
        m_BodyShotDelayTimeArr[1] = 0;

        // 몸체 총충돌모드 실행
        m_BodyShotCtrl.StartShotRoutine();

        m_UpdateTimer = 0;
        // Phase 1 lasts as long as all shots' after-delays added together, so the state stays
        // until the list has run through.
        for( int i=0; i<m_BodyShotCtrl._ShotList.Count; i++ )
        {
            m_BodyShotDelayTimeArr[1] += m_BodyShotCtrl._ShotList[i]._AfterDelay;
        }
    }

    void BodyShot_Update()
    {
        m_UpdateTimer += Time.deltaTime;

        // Each phase ends after its delay; after phase 1 the boss returns to Idle.
        if ( m_UpdateTimer >= m_BodyShotDelayTimeArr[m_CheckCount] )
        {
            m_UpdateTimer = 0;
            m_CheckCount++;
            if ( m_CheckCount > m_BodyShotDelayTimeArr.Length-1 )
            {
                if ( GetState() != (int)BossState.Wait || GetState() != (int)BossState.WaitReady )
                {
                    m_StateMachine.ChangeState(Aphrodite.BossState.Idle);
                    return;
                }
            }
        }
    }

    void BodyShot_Exit()
    {
        m_UpdateTimer = 0;
    }
    #endregion

    #region //Death
    void Death_Enter()
    {
    }

    void Death_Exit()
    {
    }
    #endregion
    #endregion

    public override bool AllPartsDeathCheck()
    {
        bool p_return = base.AllPartsDeathCheck();

        if ( p_return )
        {
            // With all parts gone, the main body takes damage, the boss regroups at Idle, and the
            // hard playlist takes over from its first entry.
            DamegeState = Boss.BossDamegeState.MAINBODY;
            m_StateMachine.ChangeState( Aphrodite.BossState.Idle );
            SetPlayList( m_BossHardPlayListArr );
        }
        return p_return;
    }
    /// <summary>
    /// 실행 순번 셋팅
    /// </summary>
    void SetPlayList( List<BossState> p_PlayListArr )
    {
        m_PlayListArr = p_PlayListArr;
        // A new enumerator always starts from the list's first entry.
        m_PlayListEnumerator = m_PlayListArr.GetEnumerator();
    }
    /// <summary>
    /// 다음 순번
    /// </summary>
    void NextPlayList()
    {
        // With no ship and the player dead, the boss waits instead of starting an attack.
        if ( NormalSingleton<InGameManager>.instance.MainShip == null && NormalSingleton<InGameManager>.instance._InGamePlayerState == InGamePlayerState.PlayerDeath )
        {
            m_StateMachine.ChangeState( Aphrodite.BossState.Wait );
            return;
        }

        if (m_PlayListEnumerator.MoveNext())
        {
            m_StateMachine.ChangeState((BossState)m_PlayListEnumerator.Current);
        }
        else
        {
            // When the list is used up, a shuffled order is built and the call repeats, so the
            // next state comes from the new order.
            m_PlayListEnumerator = InGameCommonClass.SwapRandowList<Aphrodite.BossState>( m_PlayListArr ).GetEnumerator();
            NextPlayList();
        }
    }

    /// <summary>
    /// 현재 상태 반환
    /// </summary>
    public override int GetState()
    {
        return ( (int)m_StateMachine.State );
    }

    protected override void SetDamageState(BossDamegeState p_State)
    {
        switch (p_State)
        {
            // MAINBODY hides the transition object; MAINBODY_HALF shows the destroy effect and
            // swaps in the second texture.
            case Boss.BossDamegeState.MAINBODY:     	m_TransitionObject.SetActive(false);   break;
            case Boss.BossDamegeState.MAINBODY_HALF:    m_DestroyEffect.SetActive(true);       m_Renderer.material.mainTexture = m_TexArr[1];   break;
        }
    }
}

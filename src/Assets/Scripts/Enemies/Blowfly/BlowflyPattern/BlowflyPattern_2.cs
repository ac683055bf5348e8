/*
 * Same step machine as the first Blowfly pattern, with a PlatMove inserted after the circling: the
 * enemy stops firing, runs a PlatMove built from m_platVel and m_platWarpPoint, then flies back to
 * its formation slot before maybe turning. On looping the sequence restarts at SecondState, so the
 * sway about the slot runs only on the first pass.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
public class Blowfly_P2 : PrivatePattern
{
	protected enum PrivateState
	{
		None = -1,
		FirstState,
		SecondState,
		ThirdState,
		FourthState,
		FifthState,
		SixthState,
		StateEnd
	}

	//원 이동
	//타겟, 트랜스폼 이동
	//	원 이동
	//	반대방향으로 회전
	//패턴 종료

	private int					m_State = -1;
	private PrivateAction		m_StateMove;

	private Vector3 			m_TargetVec = Vector3.zero;

	private List<CircleMoveData>	m_CircleMoveDataList = new List<CircleMoveData>();	// [0] : 좌우 원이동, [1] : 타겟 원이동
	private List<TargetMoveData>	m_TargetMoveDataList = new List<TargetMoveData>();	// [0] : 타겟, [1] : 트랜스폼 이동

	/// <summary>
	/// Velocity and warp point handed unchanged to the PlatMove in FourthState.
	/// </summary>
	private Vector3 m_platVel, m_platWarpPoint;
	private Ship v_Ship;

	public Blowfly_P2(Enemy p_Enemy, bool p_Loop, List<CircleMoveData> p_Clist, List<TargetMoveData> p_Tlist, Vector3 p_Pvel, Vector3 p_PwarpPoint) : base(p_Enemy, p_Loop)
	{
		m_CircleMoveDataList = p_Clist;
		m_TargetMoveDataList = p_Tlist;
		m_platVel = p_Pvel;
		m_platWarpPoint = p_PwarpPoint;
	}
	
	public override void SetStateAndData()
	{
		// Pre-increment from -1 gives FirstState on the first call. After SixthState the pattern
		// ends unless the enemy's pattern is active and the stage loops; then it resumes at
		// SecondState, skipping the sway.
		if ( ++m_State >= (int)PrivateState.StateEnd ) 
		{
			if ( !m_Enemy.PrivatePatternActive )
			{
				EndPrivatePattern();
				return;
			}


			if(NormalSingleton<StageManager>.instance.StageLoop)
			{
				m_State = (int)PrivateState.SecondState;
			}
			else
			{
				EndPrivatePattern();
				return;
			}
		}

		switch((PrivateState)m_State)
		{
			case PrivateState.FirstState :
				CircleMove circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.FORMATION, m_CircleMoveDataList[0], Vector3.zero);	// 좌우반복
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.SecondState :
				// 타겟방향으로 날아가기	: 총알 발사

				// 공격모드
				m_Enemy.A_States = Enemy_Attack_States.ATTACK;
				m_Enemy.AttackRoutine();

				v_Ship = NormalSingleton<InGameManager>.instance.MainShip;

				if(v_Ship != null)
				{
					m_TargetVec = NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position;
				}
				else
				{
					// No ship: aim straight below the enemy at y = -6.
					m_TargetVec = new Vector3(m_Enemy.m_Trans.position.x, -6f, m_Enemy.m_Trans.position.z);
				}

				float radianX = 0f;
				float radianY = 0f;

				// The offset has length equal to the circle radius, since cos² + sin² = 1, so the
				// approach point lies one radius from m_TargetVec, the centre circled in
				// ThirdState.
				radianX = m_CircleMoveDataList[1].m_Radius * Mathf.Cos(40.0f);
				radianY = m_CircleMoveDataList[1].m_Radius * Mathf.Sin(40.0f);

				Vector3 radianVec = new Vector3(radianX, radianY, 0);

				// Flip the horizontal offset when the enemy starts left of the target, mirroring
				// the approach side.
				if(m_Enemy.m_Trans.position.x < m_TargetVec.x)
				{
					radianVec.x = -radianVec.x;
				}

				TargetMove targetMove = new TargetMove(m_Enemy, m_TargetMoveDataList[0], m_TargetVec + radianVec, m_CircleMoveDataList[1].m_Radius, m_Enemy.PatternLoop);	
				m_StateMove = targetMove;
				break;

			case PrivateState.ThirdState :
				circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.TARGET, m_CircleMoveDataList[1], m_TargetVec);	// 특정 지점에서 원이동
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.FourthState :
				m_Enemy.A_States = Enemy_Attack_States.NONE;
				m_Enemy.StopAttackRoutine();
				PlatMove platMove = new PlatMove(m_Enemy, PlatMove.PlatTarget.FORMATION, m_platVel, m_platWarpPoint, m_CircleMoveDataList[1].m_Radius);	
				m_StateMove = platMove;
				break;

			case PrivateState.FifthState :
				TargetTransMove targetTransMove = new TargetTransMove(m_Enemy, m_TargetMoveDataList[1], m_Enemy.FormationTrans, 1f, m_Enemy.PatternLoop);	// 특정 지점으로 날아감
				m_StateMove = targetTransMove;
				break;
			
			case PrivateState.SixthState :
				// Outside Stage_Wait while looping, m_StateMove is null and the recursion below
				// moves straight to the wrap-around check.
				if(!m_Enemy.PatternLoop || NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Wait){
					m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1f);	// 반대방향으로 회전
				} else {
					m_StateMove = null;
				}
				break;
		}

		if(m_StateMove != null) {
			m_StateMove.SetPatternData();	
			m_StateMove.Play();
		} else {
			SetStateAndData();
		}
	}
	
	public override void PrivateUpdate()
	{
		if(m_Update)
		{
			m_StateMove.PrivateUpdate();
			if(!m_StateMove.m_Update)
			{
				SetStateAndData();
			}
		}
	}
}

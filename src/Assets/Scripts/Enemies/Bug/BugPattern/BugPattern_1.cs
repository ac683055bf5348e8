/*
 * Moves a Bug enemy through five steps: sway about its slot, open fire and fly toward the main
 * ship, zig-zag back toward the formation, stop firing and return to the slot, then maybe turn
 * around. SetStateAndData builds each step's PrivateAction and PrivateUpdate advances when it
 * finishes; a loop resumes at SecondState, so the sway happens once.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;


public class Bug_P1 : PrivatePattern
{
	protected enum PrivateState
	{
		None = -1,
		FirstState,
		SecondState,
		ThirdState,
		FourthState,
		FifthState,
		StateEnd
	}
	
	private int					m_State = -1;
	private PrivateAction		m_StateMove;

	private Vector3 			m_TargetVec = Vector3.zero;

	/// <summary>
	/// Its radius also serves as the TargetMove radius in SecondState.
	/// </summary>
	private CircleMoveData	m_CircleMoveData;
	private SLineMoveData	m_SlineMoveData;
	private List<TargetMoveData>	m_TargetMoveDataList = new List<TargetMoveData>();

	public Bug_P1(Enemy p_Enemy, bool p_Loop, CircleMoveData p_CircleMoveData, SLineMoveData p_SlineMoveData, List<TargetMoveData> p_TargetList) : base(p_Enemy, p_Loop)
	{
		m_CircleMoveData = p_CircleMoveData;
		m_SlineMoveData = p_SlineMoveData;
		m_TargetMoveDataList = p_TargetList;
	} 
	
	public override void SetStateAndData()
	{
		// Pre-increment from -1 starts at FirstState; after FifthState the pattern ends unless it
		// is still active and the stage loops.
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
				CircleMove circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.FORMATION, m_CircleMoveData, Vector3.zero);	// 좌우반복
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.SecondState :
				// 타겟방향으로 날아가기	: 총알 발사

				// 공격모드
				m_Enemy.A_States = Enemy_Attack_States.ATTACK;
				m_Enemy.AttackRoutine();

				Ship ship = NormalSingleton<InGameManager>.instance.MainShip;

				if(ship != null)
				{
					m_TargetVec = NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position;
				}
				else
				{
					// No ship: aim straight below the enemy at y = -6, though y is forced to 0
					// below anyway.
					m_TargetVec = new Vector3(m_Enemy.m_Trans.position.x, -6f, m_Enemy.m_Trans.position.z);
				}

				Vector2[] spawnArea = NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr;

				// Clamps the aim's x to the area's x bounds inset by the SLine radius and half the
				// enemy's width. Example: bounds -4 and 4, radius 1, scale x 1 give limits -2.5
				// and 2.5, so a ship at x = 3 yields 2.5.
				float minLimitX = spawnArea[0].x + m_SlineMoveData.m_Radius + m_Enemy.m_Trans.localScale.x * 0.5f;
				float maxLimitX = spawnArea[1].x - m_SlineMoveData.m_Radius - m_Enemy.m_Trans.localScale.x * 0.5f;

				if(m_TargetVec.x < minLimitX)
				{
					m_TargetVec.x = minLimitX;
				}
				else if(m_TargetVec.x > maxLimitX)
				{
					m_TargetVec.x = maxLimitX;
				}

				// The fly-in always targets height 0, whatever the ship's height.
				m_TargetVec.y = 0;

				TargetMove targetMove = new TargetMove(m_Enemy, m_TargetMoveDataList[0], m_TargetVec, m_CircleMoveData.m_Radius, m_Enemy.PatternLoop);	
				m_StateMove = targetMove;
				break;

			case PrivateState.ThirdState :
				// 지그재그로 날아가기
				SLineMove sLineMove = new SLineMove(m_Enemy, m_Enemy.PatternLoop, SLineMove.SLineTarget.FORMATION, m_SlineMoveData);
				m_StateMove = sLineMove;
				break;

			case PrivateState.FourthState :
				m_Enemy.A_States = Enemy_Attack_States.NONE;
				m_Enemy.StopAttackRoutine();
				TargetTransMove targetTransMove = new TargetTransMove(m_Enemy, m_TargetMoveDataList[1], m_Enemy.FormationTrans, 1f, m_Enemy.PatternLoop);	// 특정 지점으로 날아감
				m_StateMove = targetTransMove;
				break;

			case PrivateState.FifthState :
				// Looping outside Stage_Wait: no turn, and the null action makes the call below
				// recurse to the wrap check.
				if(!m_Enemy.PatternLoop || NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Wait){
					m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1.5f);	// 반대방향으로 회전
				}else{
					m_StateMove = null;
				}
				break;
		}

		if(m_StateMove != null){
			m_StateMove.SetPatternData();	
			m_StateMove.Play();
		}else{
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

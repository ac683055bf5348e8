/*
 * Drives the bug king through eight steps: sway about its slot, move level with the main ship,
 * spin while unbeatable, run its spider action for the time it reports, then branch on m_Catched.
 * If caught it flies straight back to the slot and skips the later movement steps; otherwise it
 * circles in reverse, runs a PlatMove and flies back. SetStateAndData picks each step,
 * PrivateUpdate advances when the current action finishes, and a loop restarts at SecondState.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
public class BugKing_P1 : PrivatePattern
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
		SeventhState,
		EighthState,
		StateEnd
	}

	private int	m_State = -1;
	private PrivateAction m_StateMove;
	private Vector3 m_TargetVec = Vector3.zero;

	private List<CircleMoveData> m_CircleMoveDataList = new List<CircleMoveData>();	// [0] : 보스움직임, [1] : 거미줄 액션
	private List<TargetMoveData> m_TargetMoveDataList = new List<TargetMoveData>();	// [0] : 보스움직임 , [1] : 거미줄 액션

	private Vector3 m_platVel, m_platWarpPoint;
	/// <summary>
	/// Set in FourthState by casting m_Enemy; FifthState to EighthState read it, so the enemy must
	/// be a Bugking.
	/// </summary>
	private Bugking m_BugKing;

	public BugKing_P1(Enemy p_Enemy, bool p_Loop, List<CircleMoveData> p_CircleData, List<TargetMoveData> p_TargetList, Vector3 p_PlatVel, Vector3 p_PlatWarpPont) : base(p_Enemy, p_Loop)
	{
		m_CircleMoveDataList = p_CircleData;
		m_TargetMoveDataList = p_TargetList;
		m_platVel = p_PlatVel;
		m_platWarpPoint = p_PlatWarpPont;
	}
	
	public override void SetStateAndData()
	{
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

		Vector3 targetVec;
		Vector3 dirVec;
		float[] bound = new float[2] {4f, 2f};

		TargetMoveData targetMoveData = new TargetMoveData();

		switch((PrivateState)m_State)
		{
			case PrivateState.FirstState :
				CircleMove circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.FORMATION, m_CircleMoveDataList[0], Vector3.zero);	// 좌우반복
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.SecondState :
				//캐릭터 쪽으로 이동
				Ship myShip = NormalSingleton<InGameManager>.instance.MainShip;

				if(myShip == null)
				{
					// Target keeps the enemy's z and y = 0; x follows the ship, or is 0 when there
					// is none. Example: a ship at x = 2.5 gives (2.5, 0, enemy z).
					targetVec = new Vector3(0f, 0f, m_Enemy.m_Trans.position.z);
				}
				else
				{
					targetVec = new Vector3(myShip.m_Trans.position.x, 0f, m_Enemy.m_Trans.position.z);
				}

				if(m_TargetVec != targetVec)
				{
					m_TargetVec = targetVec;
				}

				targetMoveData = m_TargetMoveDataList[0];
				m_StateMove = new TargetMove(m_Enemy, targetMoveData, m_TargetVec, 3f, m_Enemy.PatternLoop);
				break;

			case PrivateState.ThirdState :
				// Unbeatable from the spin until FifthState sets NORMAL again, covering the spider
				// action.
				m_Enemy.State = Enemy_State.UNBEATABLE;
				//회전
				m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1.5f);
				break;

			case PrivateState.FourthState :
				m_BugKing = m_Enemy as Bugking;
				//거미줄 : 회전 끝난 후 액션
				float actionTime = m_BugKing.SpiderAction();
				m_StateMove = new TimerAction(m_Enemy, actionTime, null);
				break;

			case PrivateState.FifthState :
				m_Enemy.State = Enemy_State.NORMAL;
				// m_Catched, read after the spider action, picks the branch here and in every
				// later step.
				if(m_BugKing.m_Catched)
				{
					targetMoveData = m_TargetMoveDataList[1];
					m_StateMove = new TargetTransMove(m_Enemy, m_TargetMoveDataList[1], m_Enemy.FormationTrans, 1f, m_Enemy.PatternLoop);	// 특정 지점으로 날아감
				}
				else
				{
					circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.REVERSE, m_CircleMoveDataList[1], Vector3.zero);	// 좌우반복
					m_StateMove = circleLeftRightMove;
				}
				// Both spider flags are cleared whichever branch was taken.
				m_BugKing.m_SpiderAction = false;
				NormalSingleton<StageManager>.instance.m_IsSpiderAction = false;
				break;

			case PrivateState.SixthState :
				if(!m_BugKing.m_Catched)
				{
					PlatMove platMove = new PlatMove(m_Enemy, PlatMove.PlatTarget.FORMATION, m_platVel, m_platWarpPoint, 3f);	
					m_StateMove = platMove;
				}
				else
				{
					// Caught: skip this step; the null action makes the call below recurse into
					// the next one.
					m_StateMove = null;
				}
				break;

			case PrivateState.SeventhState :
				if(!m_BugKing.m_Catched)
				{
					targetMoveData = m_TargetMoveDataList[1];
					TargetTransMove targetTransMove = new TargetTransMove(m_Enemy, m_TargetMoveDataList[1], m_Enemy.FormationTrans, 1f, m_Enemy.PatternLoop);	// 특정 지점으로 날아감
					m_StateMove = targetTransMove;
				}
				else
				{
					m_StateMove = null;
				}
				break;
			case PrivateState.EighthState :
				if(!m_Enemy.PatternLoop || NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Wait){
					m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1.5f);	// 반대방향으로 회전
				}
				// The catch-ship move starts only once, guarded by m_CatchMoveShip.
				if(m_BugKing.m_Catched && !m_BugKing.m_CatchMoveShip)
				{
					m_BugKing.CatchShipMove();
				}
				break;
			
		}
		
		if(m_StateMove != null)
		{
			m_StateMove.SetPatternData();
			m_StateMove.Play();
		}
		else
		{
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

/*
 * Steps the bug king through nine moves: sway about its slot, move to y = 2 at its current x and
 * z, circle a point at the world origin, turn over, trigger the Attack animation on a half-second
 * timer, sway in reverse, drop onto a platform at the bottom of the background area, fly back to
 * its slot, and maybe turn. Each step is one PrivateAction created in SetStateAndData and ticked
 * by PrivateUpdate until its m_Update clears; looping resumes at SecondState.
 */
using UnityEngine;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;
public class BugKing_P2 : PrivatePattern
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
		NinthState,
		StateEnd
	}

	private int	m_State = -1;
	private PrivateAction m_StateMove;
	private Vector3 m_TargetVec = Vector3.zero;

	private List<CircleMoveData> m_CircleMoveDataList = new List<CircleMoveData>();	// [0] : 좌우 원이동, [1] : 타겟 원이동
	private List<TargetMoveData> m_TargetMoveDataList = new List<TargetMoveData>();	// [0] : 타겟, [1] : 트랜스폼 이동
	private SLineMoveData m_SlineMoveData;

	public BugKing_P2(Enemy p_Enemy, bool p_Loop, List<CircleMoveData> p_CircleMoveDataList, List<TargetMoveData> p_TargetMoveDataList, SLineMoveData p_SlineMoveData) : base(p_Enemy, p_Loop)
	{
		m_CircleMoveDataList = p_CircleMoveDataList;
		m_TargetMoveDataList = p_TargetMoveDataList;
		m_SlineMoveData = p_SlineMoveData;
	}
	
	public override void SetStateAndData()
	{
		// Past NinthState the pattern ends unless it is still active and the stage loops, in which
		// case it resumes at SecondState.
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

		switch((PrivateState)m_State)
		{
			case PrivateState.FirstState :
				CircleMove circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.FORMATION, m_CircleMoveDataList[0], Vector3.zero);	// 좌우반복
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.SecondState :
				//캐릭터 앞쪽으로 이동
				targetVec = new Vector3(m_Enemy.m_Trans.position.x, 2f, m_Enemy.m_Trans.position.z);

				m_TargetVec = targetVec;
				TargetMove targetMove = new TargetMove(m_Enemy, m_TargetMoveDataList[0], m_TargetVec, 3f, m_Enemy.PatternLoop);	
				m_StateMove = targetMove;
				break;

			case PrivateState.ThirdState :
				targetVec = Vector3.zero;
				Ship targetShip = NormalSingleton<InGameManager>.instance.MainShip;

				// targetVec is Vector3.zero here, so the circle is centred on the world origin.
				circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.TARGET, m_CircleMoveDataList[1], targetVec);	// 특정 지점에서 원이동
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.FourthState :
				//뒤집힌다...
				m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1f);
				break;

			case PrivateState.FifthState :
				//공격 : 왕관 효과가 나올 즈음 실제 발생시키기
				m_StateMove = new TimerAction
				(
					m_Enemy, 
					0.5f, 
					() =>
					{
						m_Enemy.AnimatorController.PlayOnce("Attack");
					}
				);
				break;

			case PrivateState.SixthState :
				//다시 뒤집힌다
				circleLeftRightMove = new CircleMove(m_Enemy, CircleMove.CircleTarget.REVERSE, m_CircleMoveDataList[0], Vector3.zero);	// 좌우반복
				m_StateMove = circleLeftRightMove;
				break;

			case PrivateState.SeventhState :
				//왕관 밑 플랫폼 활성화
				Vector3 pos = new Vector3((m_Enemy as HenchMan).FormationTrans.position.x, NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y + m_Enemy.m_Trans.localScale.y * 0.5f , m_Enemy.m_Trans.position.z);
				PlatMove platMove = new PlatMove(m_Enemy, PlatMove.PlatTarget.FORMATION, Vector3.down, pos, 3f);	
				m_StateMove = platMove;
				break;

			case PrivateState.EighthState :
				TargetTransMove targetTransMove = new TargetTransMove(m_Enemy, m_TargetMoveDataList[1], m_Enemy.FormationTrans, 1f, m_Enemy.PatternLoop);	// 특정 지점으로 날아감
				m_StateMove = targetTransMove;
				break;

			case PrivateState.NinthState :
				// When looping outside Stage_Wait there is no turn; the null action recurses into
				// the end-of-sequence check.
				if(!m_Enemy.PatternLoop || NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Wait){
					m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1.5f);	// 반대방향으로 회전
				} else { 
					m_StateMove = null;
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

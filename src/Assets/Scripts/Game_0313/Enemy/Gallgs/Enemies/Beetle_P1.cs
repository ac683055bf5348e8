/*
 * Runs one enemy's individual attack as six steps in order. It circles beside its position, dives
 * straight to y = 0 while attacking, then circles with its direction set from the world origin.
 * Next it stops attacking, flies down past the area limit and warps above it, flies back onto its
 * formation transform, and finally straightens its rotation. SetStateAndData builds each step and
 * runs SetPatternData and Play on it; PrivateUpdate drives the current step and moves to the next
 * once the step clears m_Update. On a looping pattern the sequence restarts from the dive.
 */
using System.Collections.Generic;
using UnityEngine;

public class Beetle_P1 : PrivatePattern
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
        StateEnd,
    }

    SLineMoveData m_SlineMoveData;
    PrivateAction m_StateMove;

    List<CircleMoveData> m_CircleMoveDataList = new List<CircleMoveData>();
    List<TargetMoveData> m_TargetMoveDataList = new List<TargetMoveData>();

    /// <summary>
    /// Starts at -1 so that the first SetStateAndData lands on FirstState.
    /// </summary>
    int m_State = -1;

    Vector3 m_TargetVec = Vector3.zero;

    public Beetle_P1(Enemy p_Enemy, bool p_Loop, List<CircleMoveData> p_CircleMoveDataList, List<TargetMoveData> p_TargetMoveDataList, SLineMoveData p_SlineMoveData) : base(p_Enemy, p_Loop)
    {
        m_CircleMoveDataList = p_CircleMoveDataList;
        m_TargetMoveDataList = p_TargetMoveDataList;
        m_SlineMoveData = p_SlineMoveData;
    }

    public override void SetStateAndData()
    {
        // After SixthState the run ends unless the enemy's private pattern is still active and
        // looping. In that case it resumes at SecondState, skipping the opening circle.
        if (++m_State >= (int)PrivateState.StateEnd)
        {
            if (m_Enemy.PrivatePatternActive == false)
            {
                EndPrivatePattern();
                return;
            }
            else if (m_Enemy.PatternLoop)
            {
                m_State = (int)PrivateState.SecondState;
            }
            else
            {
                EndPrivatePattern();
                return;
            }
        }

        switch ((PrivateState)m_State)
        {
            case PrivateState.FirstState:
                // The zero centre is replaced in SetPatternData by a point one unit beside the
                // enemy. The states use two entries from each data list.
                CircleMove v_Circle = new CircleMove(m_Enemy, CircleMove.CircleTarget.FORMATION, m_CircleMoveDataList[0], Vector3.zero);
                m_StateMove = v_Circle;
                break;
            case PrivateState.SecondState:
                
                m_Enemy.A_States = Enemy_Attack_States.ATTACK;
                m_Enemy.AttackRoutine();

                m_TargetVec = new Vector3(m_Enemy.m_Trans.position.x, 0, m_Enemy.m_Trans.position.z);
                TargetMove v_Target = new TargetMove(m_Enemy, m_TargetMoveDataList[0], m_TargetVec, m_CircleMoveDataList[1].m_Radius, m_Enemy.PatternLoop);
                m_StateMove = v_Target;
                break;
            case PrivateState.ThirdState:
                Vector3 temp = Vector3.zero;
                // TARGET keeps this zero centre, which only sets the turn direction from the
                // origin's x.
                v_Circle = new CircleMove(m_Enemy, CircleMove.CircleTarget.TARGET, m_CircleMoveDataList[1], temp);
                m_StateMove = v_Circle;
                break;
            case PrivateState.FourthState:
                m_Enemy.A_States = Enemy_Attack_States.NONE;
                m_Enemy.StopAttackRoutine();

                // The cast requires the enemy to be a HenchMan; any other type throws
                // InvalidCastException.
                Vector3 v_WarpPoint = new Vector3(((HenchMan)m_Enemy).FormationTrans.position.x, InGameManager.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y + m_Enemy.m_Trans.localScale.y * 0.5f, m_Enemy.m_Trans.position.z);

                PlatMove v_Plat = new PlatMove(m_Enemy, PlatMove.PlatTarget.FORMATION, Vector3.down, v_WarpPoint, 3);
                m_StateMove = v_Plat;
                break;
            case PrivateState.FifthState:
                TargetTransMove v_TargetTrans = new TargetTransMove(m_Enemy, m_TargetMoveDataList[1], m_Enemy.FormationTrans, 1f, m_Enemy.PatternLoop);
                m_StateMove = v_TargetTrans;
                break;
            case PrivateState.SixthState:
                // A null step while looping skips the rotation. The recursive call below advances
                // to StateEnd and from there back to SecondState.
                if (m_Enemy.PatternLoop == false || StageManager.instance._StageState == StageState.Stage_Wait)
                {
                    m_StateMove = new PrivateRotate(m_Enemy, Vector3.up, 1.5f);
                }
                else
                {
                    m_StateMove = null;
                }

                break;
        }

        if (m_StateMove != null)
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
        if (m_Update)
        {
            m_StateMove.PrivateUpdate();

            if (m_StateMove.m_Update == false)
            {
                SetStateAndData();
            }
        }
    }
}

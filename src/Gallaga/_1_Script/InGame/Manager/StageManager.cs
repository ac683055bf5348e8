using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using ax.util;
using CYNOVIA.Common.Utils;

/// <summary>
/// 스테이지를 관리하는 매니저입니다.
/// </summary>
public class StageManager : NormalSingleton<StageManager>
{
    /// <summary>
    /// 스테이지에 등장하는 에너미 타입(에너미 그룹).
    /// </summary>
    private StageType m_EnemyGroupType = StageType.Normal;
    /// <summary>
    /// 스테이지 상태.
    /// </summary>
    private StageState m_StageState = StageState.Stage_Ready;
    /// <summary>
    /// 스테이지 모드타입
    /// </summary>
    private StageMode m_StageMode = StageMode.NORMAL;
    /// <summary>
    /// 스테이지 상태 세팅 및 리턴
    /// </summary>
    public StageState _StageState
    {
        get
        {
            return m_StageState;
        }
        set
        {
            m_StageState = value;
        }
    }
    /// <summary>
    /// 스테이지 모드타입 세팅 및 리턴
    /// </summary>
    public StageMode _StageMode
    {
        get
        {
            return m_StageMode;
        }
        set
        {
            m_StageMode = value;
        }
    }
    /// <summary>
    /// 스테이지에 등장하는 에너미 리스트.
    /// </summary>
    [HideInInspector]
    public List<Enemy> m_EnemyList = new List<Enemy>();
    /// <summary>
    /// Upper limit on how many enemies _PrivatePatternStart keeps in m_PrivateObjList at once.
    /// </summary>
    public int m_privateObjCount = 4;
    /// <summary>
    /// 스테이지 패턴에서 변하는 에너미 리스트.
    /// </summary>
    private List<Enemy> m_PrivateObjList = new List<Enemy>();
    /// <summary>
    /// 스테이지 루프 타입.
    /// </summary>
    private bool m_StageLoop = false;
    /// <summary>
    /// 스테이지 루프 타입, true: 스테이지 루프 동작 중.
    /// </summary>
    public bool StageLoop
    {
        get
        {
            return m_StageLoop;
        }
    }
    /// <summary>
    /// 현재 스테이지 정보 리턴.
    /// </summary>
    public table_Stage_Info _StageInfo
    {
        get
        {
            return m_Stage_Info;
        }
    }
    /// <summary>
    /// 현재 진행하는 스테이지 번호.
    /// </summary>
    private int m_StageNumber;
    /// <summary>
    /// 누적 진행 하는 스테이지 번호.
    /// </summary>
    private int m_AccumulateStageNumber;
    /// <summary>
    /// 누적 진행 하는 스테이지 번호.
    /// </summary>
    public int AccumelageStageNumber
    {
        get
        {
            return m_AccumulateStageNumber;
        }
    }
    private IEnumerator m_Stage_Routine = null;
    
    private IEnumerator m_Private_Routine = null;
    /// <summary>
    /// 포만이닙니다
    /// </summary>
    [HideInInspector]
    public FormationMoving m_FormationMoving;
    /// <summary>
    /// 보스입니다
    /// </summary>
    [HideInInspector]
    public Boss m_Boss;
    /// <summary>
    /// 보스 타겟입니다.
    /// </summary>
    public BossTarget[] m_BossTargetArr;
    /// <summary>
    /// 현재 스테이지 정보.
    /// </summary>
    private table_Stage_Info m_Stage_Info;
    /// <summary>
    /// 스테이지 정보.
    /// </summary>
    private table_Stage_Info[] m_Stage_InfoArr;
    /// <summary>
    /// 패턴 정보 리스트.
    /// </summary>
    private List<table_Pattern_Info> m_Pattern_InfoList;
    /// <summary>
    /// 누적: 체력.
    /// </summary>
    public int m_AccumulateHP = 0;
    /// <summary>
    /// 누적: 이동속도.
    /// </summary>
    public float m_Accumulate_MoveSpeed = 0;
    /// <summary>
    /// 누적: 탄 발사 속도.
    /// </summary>
    public float m_Accumulate_BulletSpeed = 0;
    /// <summary>
    /// 누적: 발사 확률.
    /// </summary>
    public int m_Accumulate_Probability = 0;
    /// <summary>
    /// 누적: 탄 발사 딜레이.
    /// </summary>
    public float m_Accumulate_BulletDelay = 0;
    /// <summary>
    /// 누적: 스코어.
    /// </summary>
    public int m_Accumulate_Score = 0;
    /// <summary>
    /// 누적: 골드.
    /// </summary>
    public int m_Accumulate_Gold = 0;
    /// <summary>
    /// 스테이지 클래스.
    /// </summary>
    private Stage m_CurrentStage;
    /// <summary>
    /// 현재 스테이지 클래스.
    /// </summary>
    public Stage CurrentStage
    {
        get
        {
            return m_CurrentStage;
        }
    }
    /// <summary>
    /// 적이 거미집 액션 유무.
    /// </summary>
    [HideInInspector]
    public bool m_IsSpiderAction = false;
    /// <summary>
    /// 적이 거미집 액션에 걸림 유무.
    /// </summary>
    [HideInInspector]
    public bool m_IsCatched = false;
    /// <summary>
    /// 포탈 오브젝트입니다.
    /// </summary>
    public GameObject m_PortalObject;
    /// <summary>
    /// 스테이지 포탈 코루틴입니다.
    /// </summary>
    private IEnumerator m_StagePortalRoutine = null;
    /// <summary>
    /// 스테이지 패턴 코루틴.
    /// </summary>
    private IEnumerator m_PrivatePatternEndRoutine = null;
    /// <summary>
    /// 스테이지 패턴 종료 체크.
    /// </summary>
    public bool m_PrivatePatternEnd = false;

    protected override void _Awake()
    {
        InitMessageManager();
        InitStageManager();
    }

    protected override void _Destroy()
    {
        base._Destroy();
        release_message_manager();
    }

    /// <summary>
    /// 메세지 매니저 초기화.
    /// </summary>
    private void InitMessageManager()
    {
        // Every message listed here is routed to MessageHandler_enum. _Destroy removes the
        // receiver again.
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum, new e_message_manager[]
        {
            e_message_manager.e_message_inside_axf_ingame_stage_ready,
            e_message_manager.e_message_inside_axf_ingame_stage_start,
            e_message_manager.e_message_inside_axf_ingame_next_stage,
            e_message_manager.e_message_inside_axf_ingame_stage_pause,
            e_message_manager.e_message_inside_axf_ingame_stage_resume,
            e_message_manager.e_message_inside_axf_ingame_stage_wave_end,
            e_message_manager.e_message_inside_axf_ingame_stage_end,
            e_message_manager.e_message_inside_axf_ingame_game_end,
        });
    }
    /// <summary>
    /// 메세지 매니저 해제.
    /// </summary>
    private void release_message_manager()
    {
        MessageManager.SAFE_RemoveAllReceiver(MessageHandler_enum);
    }
    /// <summary>
    /// 메세지 핸들러.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="obj"></param>
    public void MessageHandler_enum(e_message_manager message, object obj)
    {
        switch (message)
        {
        case e_message_manager.e_message_inside_axf_ingame_stage_ready:
            _StageState = StageState.Stage_Ready;
            NextStage();
            break;
        case e_message_manager.e_message_inside_axf_ingame_stage_start:
            {
                // A start message that arrives after the game has ended is ignored.
                if (NormalSingleton<InGameManager>.instance._InGameState == InGameState.End)
                {
                    return;
                }
                m_CurrentStage.StageStart();
                _StageState = StageState.Stage_Play;
                if (NormalSingleton<InGameManager>.instance.MainShip != null)
                {
                    NormalSingleton<InGameManager>.instance.MainShip.PlayShip();
                }
            }
            break;
        case e_message_manager.e_message_inside_axf_ingame_next_stage:
            // Advances only when every enemy is dead; otherwise the current stage resumes.
            if (EnemyAllDeathCheck())
            {
                NextStage();
            }
            else
            {
                ResumeStage();
            }
            break;
        case e_message_manager.e_message_inside_axf_ingame_stage_pause:
            PauseStage();
            break;
        case e_message_manager.e_message_inside_axf_ingame_stage_resume:
            { 
                ResumeStage();
            }
            break;
        case e_message_manager.e_message_inside_axf_ingame_stage_wave_end:
            {
                // When the wave ends with every enemy dead, the stage ends at once. Otherwise the
                // private pattern is handed to wait_event under a condition that holds only in
                // Stage_Play.
                if (EnemyAllDeathCheck())
                {
                    MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_end, null);
                    break;
                }
                AXDontDestroyObject<CoroutineHelper>.instance.wait_event(delegate()
                {
                    if (_StageState == StageState.Stage_Play)
                        return true;
                    else return false;
                }, PrivatePatternStart);
            }
            break;
        case e_message_manager.e_message_inside_axf_ingame_stage_end:
            {
                _StageState = StageState.Stage_End;
                // State becomes Stage_End at once, which blocks AllEnemyFreeze. Advancing waits
                // until no item is left on the field and the ship is present, in PlayerPlay and
                // not in a union action. With no ship the condition holds only after the game has
                // ended, and then the callback returns without advancing.
                AXDontDestroyObject<CoroutineHelper>.instance.wait_event(delegate()
                {
                    if (NormalSingleton<InGameItemManager>.instance.IngameItemList.Count > 0)
                        return false;

                    Ship v_Ship = NormalSingleton<InGameManager>.instance.MainShip;
                    if (v_Ship == null)
                    {
                        if (NormalSingleton<InGameManager>.instance._InGameState == InGameState.End)
                        {
                            return true;
                        }
                        return false;
                    }
                    if (NormalSingleton<InGameManager>.instance._InGamePlayerState != InGamePlayerState.PlayerPlay)
                    {
                        return false;
                    }
                    if (v_Ship.m_ShipUnionState == ShipUnionState.UnionAction)
                    {
                        return false;
                    }
                    
                    return true;
                }, delegate()
                {
                    // Nothing advances during a super warp, after the game has ended, or while
                    // m_IsContinue is above 0.
                    if (m_StageMode == StageMode.SUPER_WARP)
                    {
                        return;
                    }
                    if (NormalSingleton<InGameManager>.instance._InGameState == InGameState.End)
                    {
                        return;
                    }
                    if(NormalSingleton<InGameManager>.instance.m_IsContinue > 0)
                    {
                        return;
                    }
                    SetStageEnd();
                });
            }
            break;

        case e_message_manager.e_message_inside_axf_ingame_game_end:
            PauseStage();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 스테이지 매니저 초기화.
    /// </summary>
    public void InitStageManager()
    {
        m_EnemyList.Clear();
        if (m_Stage_Routine != null)
        {
            StopCoroutine(m_Stage_Routine);
            m_Stage_Routine = null;
        }
        m_AccumulateHP = 0;
        m_Accumulate_BulletSpeed = 0;
        m_Accumulate_MoveSpeed = 0;
        // Attack probability starts from 50 and every other total from 0. StageAccumulateAdd then
        // adds each stage's ratios on top.
        m_Accumulate_Probability = 50;
        m_Accumulate_BulletDelay = 0;
        m_Accumulate_Score = 0;
        m_Accumulate_Gold = 0;
        SetStage();
    }

    /// <summary>
    /// 스테이지 배치 프로세스.
    /// </summary>
    public void SetStage()
    {
		m_StageState = StageState.Stage_Ready;
        m_StageMode = StageMode.NORMAL;
        Ingame_Infomation_Data v_Ingame_Infomation_Data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
        m_StageNumber = v_Ingame_Infomation_Data.m_StageNum;
        m_AccumulateStageNumber = v_Ingame_Infomation_Data.m_StageNum;
        // An IngameType not listed here leaves m_Stage_InfoArr as it was.
        switch(v_Ingame_Infomation_Data.m_IngameType)
        {
            case IngameType.StoryMode:
                // StoryMode uses every stage with Index above 0 and BossMode only boss stages. In
                // both, m_StageNum is used directly as the index into that filtered array.
                m_Stage_InfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Stage>().get_objects(x => x.Index > 0 );
                break;
            case IngameType.BossMode:
                m_Stage_InfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Stage>().get_objects(x => x.Type == StageType.Boss);
                break;
            case IngameType.PlanetMode:
                {
                    //글로벌 스테이지 번호!
                    table_Planet_Info v_Planet = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngamePlanetInfo;
                    // In PlanetMode the accumulated stage number starts from the planet's
                    // StartIndex, not from m_StageNum. A StartIndex of 1005 gives 1005 - 1000 - 1
                    // = 4, so NextStage shows stage 5 for the first planet stage.
                    m_AccumulateStageNumber = v_Planet.StartIndex - 1000 - 1;
                    List<table_Stage_Info> v_StageList = new List<table_Stage_Info>();
                    table_Stage_Info[] v_StageTable = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Stage>().get_objects(x => x.Index > 0);
                    // Adds the ratios of every table stage that comes before StartIndex in table
                    // order, so enemy growth matches having played them. The scan stops at the
                    // first entry whose Index equals StartIndex; if no entry matches, every stage
                    // is added.
                    for (int i = 0; i < v_StageTable.Length; i++)
                    {
                        if (v_StageTable[i].Index == v_Planet.StartIndex)
                            break;
                        else
                            StageAccumulateAdd(v_StageTable[i]);
                    }
                    // FinishIndex is inclusive. m_Stage_InfoArr holds only the planet's range, so
                    // m_StageNumber indexes into that range, not into the whole table.
                    for (int i = v_Planet.StartIndex; i <= v_Planet.FinishIndex; i++)
                    {
                        table_Stage_Info v_Stage = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Stage>().get_object<table_Stage_Info>(i);
                        v_StageList.Add(v_Stage);
                    }
                    m_Stage_InfoArr = v_StageList.ToArray();
                }
                break;
        }
    }
    /// <summary>
    /// 스테이지 생성.
    /// </summary>
    /// <param name="p_StageInfo"></param>
    public void CreateStage(table_Stage_Info p_StageInfo)
    {
        // m_StageLoop is reset only for normal stages, so a boss stage keeps whatever loop state
        // was left. Only the Normal and Boss types create a new stage.
        if (p_StageInfo.Type == StageType.Normal)
        {
            m_StageLoop = false;
            m_CurrentStage = new NormalStage(p_StageInfo);
        }
        else if (p_StageInfo.Type == StageType.Boss)
        {
            m_CurrentStage = new BossStage(p_StageInfo);
        }
        m_CurrentStage.StageSetting();
    }
    /// <summary>
    /// 다음 스테이지.
    /// </summary>
    private void NextStage()
    {
        // m_StageNumber must be a valid index into m_Stage_InfoArr. SetStageEnd and SuperWarpStage
        // wrap it back into range.
        m_Stage_Info = m_Stage_InfoArr[m_StageNumber];
        CreateStage(m_Stage_Info);


        // The UI receives a 1-based number.
        NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_check, new mm_axf_ingame_ui_stage(m_AccumulateStageNumber+1, m_Stage_Info.Type));
        // The stage's ratios are added only after CreateStage, so anything reading the accumulated
        // totals during StageSetting sees the totals of earlier stages only.
        StageAccumulateAdd(m_Stage_InfoArr[m_StageNumber]);
    }
    /// <summary>
    /// 스테이지를 멈춥니다.
    /// </summary>
    private void PauseStage()
    {
        // Pausing stops enemy attacks and the private pattern only once the wave type is
        // StageWave_End; before that it does nothing.
        if (m_CurrentStage._StageWaveType == StageWaveType.StageWave_End)
        {
            AllStopEnemyAttack();
            StopPrivatePatternEnd();
        } 
    }
    /// <summary>
    /// 스테이지를 재시작 합니다.
    /// </summary>
    private void ResumeStage()
    {
        // A normal stage resumes only if it has not ended. In wave mode it starts the stage if it
        // is not already playing; in private pattern mode it restarts the pattern. A boss stage
        // resumes by clearing IsStop and putting the boss back into Ready.
        if (m_CurrentStage is NormalStage)
        {
            if (!IsStageEnd())
            {
                if (m_CurrentStage.StageModeType.Equals(StageModeType.Wave))
                {
                    if (!m_CurrentStage.m_IsPlaying) {
                        m_CurrentStage.StageStart();
                        _StageState = StageState.Stage_Play;
                    }
                    m_CurrentStage._StageWaveType = StageWaveType.StageWave_Play;
                }
                else if (m_CurrentStage.StageModeType.Equals(StageModeType.PrivatePatten))
                {
                    PrivatePatternStart();
                }
            }
        }
        else if (m_CurrentStage is BossStage)
        {
            m_Boss.IsStop = false;
            m_Boss.ChangeState((int)Boss.BossState.Ready);
        }
        
        NormalSingleton<InGameManager>.instance.MainShip.PlayShip();
    }

    /// <summary>
    /// 스테이지 누적 수치 추가.
    /// </summary>
    private void StageAccumulateAdd(table_Stage_Info p_StageInfo)
    {
        m_AccumulateHP += p_StageInfo.HPRatio;
        m_Accumulate_MoveSpeed += p_StageInfo.MoveSpeedRatio;
        m_Accumulate_BulletSpeed += p_StageInfo.BulletSpeedRatio;
        m_Accumulate_Probability += p_StageInfo.AttackRatio;
        m_Accumulate_BulletDelay += p_StageInfo.BulletDelayRatio;
        m_Accumulate_Score += (int)p_StageInfo.ScoreRatio;
        m_Accumulate_Gold += p_StageInfo.GoldRatio;
    }
    /// <summary>
    /// 적 리스트 아웃.
    /// 스테이지 루프로 변환 체크.
    /// </summary>
    public void EnemyListOut(Enemy p_Enemy)
    {
        // The enemy leaves the private list and is reported to the stage before the alive count is
        // taken.
        EnemyDeathCheck(m_CurrentStage, p_Enemy);

        // 스테이지 루프 변환.
        if (!m_StageLoop)
        {
            // Once 5 or fewer enemies are alive, all of them switch to looping their private
            // pattern. m_StageLoop makes this happen once until it is cleared.
            if (GetEnemyListAliveCount() < 6)
            {
                m_StageLoop = true;
                EnemyPattenAllLoop(true);
            }
        }
        // Killing enemies during a super warp never ends the stage from here.
        if (IsStageEnd() && m_StageMode == StageMode.NORMAL)
        {
            MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_end, null);
        }
    }

    /// <summary>
    /// 모든 적 패턴 루프.
    /// </summary>
    private void EnemyPattenAllLoop(bool p_Loop)
    {
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (m_EnemyList[i].State != Enemy_State.DEATH)
            {
                m_EnemyList[i].SetPrivatePatternLoop(p_Loop);
            }
        }
    }

    /// <summary>
    /// 스테이지 패턴 종료 체크.
    /// </summary>
    /// <param name="p_End"></param>
    private void EnemyPrivatePattenEnd(bool p_End)
    {
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (m_EnemyList[i].State != Enemy_State.DEATH)
            {
                m_EnemyList[i].SetPrivatePatternEnd(p_End);
            }
        }
    }

    /// <summary>
    /// 적 사망 체크.
    /// </summary>
    private void EnemyDeathCheck(Stage p_Stage, Enemy p_Enemy)
    {
        if (p_Stage is NormalStage)
        {
            if (m_PrivateObjList != null)
            {
                PrivateObjListContains(p_Enemy);
            }
        }
        m_CurrentStage.EnemyDeath(p_Enemy);
    }

    /// <summary>
    /// 스테이지 종료 체크.
    /// </summary>
    public bool IsStageEnd()
    {
        // True only when the wave type is StageWave_End and no enemy is alive. An empty enemy list
        // counts as all dead.
        if (m_CurrentStage._StageWaveType == StageWaveType.StageWave_End)
        {
            if (EnemyAllDeathCheck())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 적 리스트 남은 수 체크.
    /// </summary>
    private int GetEnemyListAliveCount()
    {
        int v_Count = 0;
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (m_EnemyList[i].State != Enemy_State.DEATH)
            {
                v_Count++;
            }
        }
        return v_Count;
    }

    /// <summary>
    /// 적 리스트 사망 체크.
    /// </summary>
    public bool EnemyAllDeathCheck()
    {
        // Returns true for an empty list.
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (m_EnemyList[i].State != Enemy_State.DEATH)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 스테이지 최종 종료.
    /// </summary>
    public void SetStageEnd()
    {
        // Past the last index, Story and Boss modes wrap to 0 and keep going. PlanetMode instead
        // runs the portal and returns before the accumulated number is raised or StageEndType
        // runs. With 5 stages and m_StageNumber 4, the increment gives 5, which is above 4, so it
        // wraps to 0.
        m_StageNumber++;
        if(m_StageNumber > m_Stage_InfoArr.Length - 1)
        {
            Ingame_Infomation_Data v_Data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
            if(v_Data.m_IngameType != IngameType.PlanetMode)
            {
                m_StageNumber = 0;
            }
            else
            {
                StagePortalRoutine();
                return;
            }
        }
        m_AccumulateStageNumber++;
        // m_Stage_Info still holds the stage just finished, since NextStage has not run yet.
        StageEndType(m_Stage_Info.Type);
    }

    /// <summary>
    /// 스테이지 최종 종료 타입.
    /// </summary>
    private void StageEndType(StageType p_StageType)
    {
        if (p_StageType == StageType.Normal)
        {
            if (m_FormationMoving != null)
            {
                NormalSingleton<FormationPoolManager>.instance.Relese_Pool_Object(m_FormationMoving.name, m_FormationMoving);
                m_FormationMoving = null;
            }
            if (m_Private_Routine != null)
            {
                StopCoroutine(m_Private_Routine);
                m_Private_Routine = null;
            }
            if (m_PrivatePatternEndRoutine != null)
            {
                StopCoroutine(m_PrivatePatternEndRoutine);
                m_PrivatePatternEndRoutine = null;
            }
            m_PrivateObjList.Clear();
            // After a normal stage, m_CurrentStage stays null until NextStage creates the next
            // one. PauseStage, ResumeStage, IsStageEnd and other readers of it must not run in
            // between.
            m_CurrentStage = null;
            NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_end, null);
        }
        else if (p_StageType == StageType.Boss)
        {
            // Only a main boss in StoryMode goes through the portal; other boss ends report
            // stage_end to the UI directly. m_CurrentStage is kept after boss stages.
            if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.StoryMode
                && m_Boss.m_BossType == Boss.BossType.MainBoss)
            {
                StagePortalRoutine();
            }
            else
            {
                NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_end, null);
            }
        }
    }

    /// <summary>
    /// 스테이지 종료 시 적 공격 정지.
    /// </summary>
    public void AllStopEnemyAttack()
    {
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            m_EnemyList[i].StopAttackRoutine();
        }
    }

    /// <summary>
    /// 스테이지 패턴 무브 시작.
    /// </summary>
    private void PrivatePatternStart()
    {
        // m_PrivatePatternEnd is cleared here and set only by PrivatePatternEndCheck.
        m_PrivatePatternEnd = false;
        if (!m_StageLoop)
        {
            if (GetEnemyListAliveCount() < 6)
            {
                m_StageLoop = true;
                EnemyPattenAllLoop(true);
            }
        }
        else
        {
            // When already looping, loop mode is applied again to every living enemy.
            EnemyPattenAllLoop(true);
        }

        // Stopping the previous routine first keeps only one pattern routine running.
        if (m_Private_Routine != null)
        {
            StopCoroutine(m_Private_Routine);
        }
        m_Private_Routine = _PrivatePatternStart();
        StartCoroutine(m_Private_Routine);
    }

    /// <summary>
    /// 스테이지 패턴 무브 종료.
    /// </summary>
    public void StopPrivatePatternEnd()
    {
        if (m_Private_Routine != null)
        {
            StopCoroutine(m_Private_Routine);
            m_Private_Routine = null;
        }
        if (m_PrivatePatternEndRoutine != null)
        {
            StopCoroutine(m_PrivatePatternEndRoutine);
            m_PrivatePatternEndRoutine = null;
        }
        // Both routines are stopped and every living enemy leaves loop mode. Then a check runs
        // until no enemy in the private list is still in PRIVATE_MOVE.
        EnemyPrivatePattenEnd(false);

        m_StageLoop = false;
        EnemyPattenAllLoop(false);

        if (m_PrivatePatternEndRoutine != null)
        {
            StopCoroutine(m_PrivatePatternEndRoutine);
        }
        m_PrivatePatternEndRoutine = PrivatePatternEndCheck();
        StartCoroutine(m_PrivatePatternEndRoutine);
    }

    /// <summary>
    /// private pattern 시작 
    /// </summary>
    IEnumerator _PrivatePatternStart()
    {
        Enemy v_Enemy = null;
        while (true)
        {
            if (EnemyAllDeathCheck())
            {
                yield break;
            }

            // At most one enemy gets a pattern each second. While the list holds fewer than
            // m_privateObjCount, a random NORMAL enemy joins it if it is not already in private or
            // body attack movement and not in the list. Once the list is full, a random member
            // that is NORMAL and not moving privately is sent again. The routine ends when all
            // enemies are dead.
            if (m_PrivateObjList.Count < m_privateObjCount)
            {
                v_Enemy = (from enemy in m_EnemyList
                           where (enemy.State == Enemy_State.NORMAL) && !(enemy.M_States == Enemy_Move_States.PRIVATE_MOVE) && !(enemy.M_States == Enemy_Move_States.BODYATTACK_MOVE)
                           select enemy).Randomize().Where(x => !m_PrivateObjList.Contains(x)).FirstOrDefault();
 

                if (v_Enemy != null)
                {
                    v_Enemy.SetRandomPrivatePattern();
                    m_PrivateObjList.Add(v_Enemy);
                }
            }
            else
            {
                if (m_PrivateObjList.Count > 0)
                {
                    v_Enemy = (from enemy in m_PrivateObjList
                               where (enemy.State == Enemy_State.NORMAL) && !(enemy.M_States == Enemy_Move_States.PRIVATE_MOVE)
                               select enemy).Randomize().FirstOrDefault();

                    if (v_Enemy != null)
                    {
                        v_Enemy.SetRandomPrivatePattern();
                    }
                }
            }

            yield return Yielders.Get(1.0f);
        }
    }

    /// <summary>
    /// private pattern 리스트에 적이 있는지 확인.
    /// </summary>
    public void PrivateObjListContains(Enemy p_Enemy)
    {
        if (m_PrivateObjList.Contains(p_Enemy))
        {
            m_PrivateObjList.Remove(p_Enemy);
        }
    }

    /// <summary>
    /// 스테이지 패턴 종료 체크.
    /// </summary>
    IEnumerator PrivatePatternEndCheck()
    {
        while (true)
        {
            bool v_End = true;
            // Loop mode is switched off again on every frame while this check runs.
            if (m_StageLoop)
            {
                m_StageLoop = false;
                EnemyPattenAllLoop(false);
            }
            for (int i = 0; i < m_PrivateObjList.Count; i++)
            {
                if (m_PrivateObjList[i].M_States == Enemy_Move_States.PRIVATE_MOVE)
                {
                    v_End = false;
                }
            }
            // An empty private list ends the check on the first frame.
            if (v_End)
            {
                m_PrivateObjList.Clear();
                m_PrivatePatternEnd = true;
                yield break;
            }
            yield return Yielders.EndOfFrame;
        }
    }

    /// <summary>
    ///  주인공 비행기에게 탄 발사 플레이어중에 가장 가까운 비행기가 누구냐.
    /// </summary>
    /// <param name="p_trans"></param>
    /// <returns></returns>
    public Transform GetMinDisEnemy(Transform p_trans)
    {
        // Only enemies inside the bullet area count: index 0 is the top-left corner (smallest x,
        // largest y) and index 1 the bottom-right. The start value 100000 is a squared distance,
        // so an enemy farther than about 316 units is never returned. Null means no enemy
        // qualified.
        Transform v_returnTrans = null;
        float v_moveMovingLengthSqr = 100000;
        Vector2[] v_BackgroundAreaArr = NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr;
        if (m_EnemyList.Count <= 0)
        {
            return null;
        }
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (m_EnemyList[i].M_States == Enemy_Move_States.NONE)
            {
                continue;
            }
            if (m_EnemyList[i].m_Trans.position.x < v_BackgroundAreaArr[0].x ||
               m_EnemyList[i].m_Trans.position.y > v_BackgroundAreaArr[0].y ||
               m_EnemyList[i].m_Trans.position.x > v_BackgroundAreaArr[1].x ||
               m_EnemyList[i].m_Trans.position.y < v_BackgroundAreaArr[1].y)
            {
                continue;
            }
            float v_moveMovingLength = (p_trans.position - m_EnemyList[i].m_Trans.position).sqrMagnitude;
            if (v_moveMovingLength < v_moveMovingLengthSqr)
            {
                v_moveMovingLengthSqr = v_moveMovingLength;
                v_returnTrans = m_EnemyList[i].m_Trans;
            }
        }
        return v_returnTrans;
    }

    Boss.BossDamegeState m_TempBossDamegeState;

    /// <summary>
    /// 보스 타겟 중에 가장 가까운 타겟 리턴.
    /// </summary>
    /// <param name="p_trans"></param>
    /// <returns></returns>
    public Transform GetMinDisBoss(Transform p_trans)
    {
        Transform v_returnTrans = null;
        // Squared distance as in GetMinDisEnemy: targets beyond about 316 units are never
        // returned.
        float v_moveMovingLengthSqr = 100000;
        Vector2[] v_BackgroundAreaArr = NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr;
        // PARTS targets are chosen in the PARTS state, and MAINBODY targets for both MAINBODY and
        // MAINBODY_HALF. Any other state keeps the mapping from the previous call, because
        // m_TempBossDamegeState is a field.
        switch (m_Boss.DamegeState)
        {
            case Boss.BossDamegeState.PARTS:
                m_TempBossDamegeState = Boss.BossDamegeState.PARTS;
                break;
            case Boss.BossDamegeState.MAINBODY:
            case Boss.BossDamegeState.MAINBODY_HALF:
                m_TempBossDamegeState = Boss.BossDamegeState.MAINBODY;
                break;
        }

        if (m_BossTargetArr.Length <= 0)
        {
            return null;
        }
        for (int i = 0; i < m_BossTargetArr.Length; i++)
        {
            if (m_BossTargetArr[i].m_IsTargetDestroy)
            {
                continue;
            }
            if (m_BossTargetArr[i].m_TargetState != m_TempBossDamegeState)
            {
                continue;
            }
            if (m_BossTargetArr[i].m_Trans.position.x < v_BackgroundAreaArr[0].x ||
               m_BossTargetArr[i].m_Trans.position.y > v_BackgroundAreaArr[0].y ||
               m_BossTargetArr[i].m_Trans.position.x > v_BackgroundAreaArr[1].x ||
               m_BossTargetArr[i].m_Trans.position.y < v_BackgroundAreaArr[1].y)
            {
                continue;
            }
            float v_moveMovingLength = (p_trans.position - m_BossTargetArr[i].m_Trans.position).sqrMagnitude;
            if (v_moveMovingLength < v_moveMovingLengthSqr)
            {
                v_moveMovingLengthSqr = v_moveMovingLength;
                v_returnTrans = m_BossTargetArr[i].m_Trans;
            }
        }
        return v_returnTrans;
    }

    /// <summary>
    /// 모든 적 사망 시킴.
    /// </summary>
    public void AllEnemyDeath()
    {
        if (EnemyAllDeathCheck())
        {
            return;
        }

        // Enemy bullets are cleared before any enemy is killed.
        EnemyBulletAllClear();
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            // In NORMAL mode, only living enemies that are not in the NONE state and whose
            // renderer is visible to some camera are killed. In SUPER_WARP every living enemy is
            // killed; in any other mode none are.
            if (m_StageMode == StageMode.NORMAL)
            {
                if (m_EnemyList[i].State != Enemy_State.DEATH && m_EnemyList[i].State != Enemy_State.NONE && m_EnemyList[i].m_Renderer.isVisible)
                {
                    m_EnemyList[i].Death(ItemID.Normal);
                }
            }else if(m_StageMode == StageMode.SUPER_WARP)
            {
                if (m_EnemyList[i].State != Enemy_State.DEATH)
                {
                    m_EnemyList[i].Death(ItemID.Normal);
                }
            }
        }
    }

    /// <summary>
    /// 적 탄 모두 제거.
    /// </summary>
    public void EnemyBulletAllClear()
    {
        NormalSingleton<BulletObjectPoolManager>.instance.EnemyBulletAllClear();
    }
    /// <summary>
    /// 플레이어 탄 모두 제거.
    /// </summary>
    public void PlayerBulletClear()
    {
        NormalSingleton<BulletObjectPoolManager>.instance.PlayerBulletAllClear();
    }

    /// <summary>
    /// 적 클리어 타겟.
    /// </summary>
    public void EnemyClearTarget()
    {
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (m_EnemyList[i].State != Enemy_State.DEATH)
            {
                m_EnemyList[i].ClearBulletTarget();
            }
        }
    }

    #region 전체 에너미 프리즈 관련 멤버 변수 및 프로퍼티.
    /// <summary>
    /// 프리즈 체크.
    /// </summary>
    public bool m_IsFreeze = false;
    /// <summary>
    /// 에너미 전체 프리즈 타이머 코루틴.
    /// </summary>
    private IEnumerator m_AllEnemyFreezeRoutine = null;
    /// <summary>
    /// 타이머.
    /// </summary>
    private float m_Timer = 0;
    #endregion 

    /// <summary>
    /// 모든 적 프리즈.
    /// </summary>
    public void AllEnemyFreeze(float p_Time)
    {
        // Ignored when no enemy is alive, during a super warp, or after the stage has ended.
        if (EnemyAllDeathCheck())
        {
            return;
        }
        if (m_StageMode == StageMode.SUPER_WARP)
        {
            return;
        }
        if (m_StageState == StageState.Stage_End)
        {
            return;
        }
        // A new freeze replaces the running one and restarts the timer at 0, so the full new
        // duration applies; enemies are frozen again with the new time.
        if (m_AllEnemyFreezeRoutine != null)
        {
            StopCoroutine(m_AllEnemyFreezeRoutine);
            m_Timer = 0;
        }
        EnemyBulletAllClear();

        m_AllEnemyFreezeRoutine = _AllEnemyFreeze(p_Time);
        StartCoroutine(m_AllEnemyFreezeRoutine);
    }

    /// <summary>
    /// 모든 적 동작 정지 코루틴.
    /// </summary>
    IEnumerator _AllEnemyFreeze(float p_Time)
    {
        m_IsFreeze = true;
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            // Dead enemies in the list are frozen as well.
            m_EnemyList[i].Freeze(true, p_Time);
        }

        if (m_FormationMoving != null)
        {
            m_FormationMoving.SetIsMove(false);
        }

        while (true)
        {
            // m_Timer is also used by _StagePortalRoutine, and both expect it at 0 when they
            // start.
            m_Timer += Time.deltaTime;
            // If every enemy dies mid-freeze, the routine ends without unfreezing enemies or
            // restarting the formation.
            if (EnemyAllDeathCheck())
            {
                m_Timer = 0;
                m_IsFreeze = false;
                yield break;
            }
            // The timer must exceed p_Time strictly.
            if (m_Timer > p_Time)
            {
                if (m_FormationMoving != null)
                {
                    m_FormationMoving.SetIsMove(true);
                }
                for (int i = 0; i < m_EnemyList.Count; i++)
                {
                    m_EnemyList[i].Freeze(false, 0);
                }
                m_IsFreeze = false;
                m_Timer = 0;
                yield break;
            }
            yield return null;
        }
    }


    private List<WarpFormation> m_WarpFormationList = new List<WarpFormation>();
    /// <summary>
    /// 워프 포메이션 생성 수.
    /// </summary>
    private int m_WarpObjCount;
    /// <summary>
    /// 초고속 진행 => 포만결과 => 결과가 나올 수 있게.
    /// </summary>
    public List<WarpFormation> SuperWarpStage(int p_WarpNum, bool m_MaxStage = false)
    {
        // The mode is switched before AllEnemyDeath. That makes AllEnemyDeath kill every living
        // enemy regardless of visibility, and it keeps EnemyListOut and the stage_end callback
        // from advancing the stage during the warp.
        m_StageMode = StageMode.SUPER_WARP;
        AllEnemyDeath();
        m_WarpFormationList.Clear();
        if (m_FormationMoving != null)
        {
            NormalSingleton<FormationPoolManager>.instance.Relese_Pool_Object(m_FormationMoving.name, m_FormationMoving);
            m_FormationMoving = null;
        }


        m_WarpObjCount = 0;
        // Each warp step adds the ratios of the stage it passes, so the totals match having played
        // those stages. Without m_MaxStage, the loop stops at the first boss stage after adding
        // its ratios but before the index moves on, so that boss stage is played next. Example:
        // m_StageNumber 3, p_WarpNum 5 and a boss at 5 add stages 3, 4 and 5, leave m_StageNumber
        // at 5 and raise the accumulated number by 2.
        int v_CurrentStage = m_StageNumber;
        for (int p_Index = 0; p_Index < p_WarpNum; p_Index++)
        {
            StageAccumulateAdd(m_Stage_InfoArr[v_CurrentStage]);
            // At most 10 warp formations are created, whatever p_WarpNum is. Each is placed 50
            // units above the previous one, so step 3 starts at the start point plus (0, 150, 0).
            if (m_WarpObjCount < 10)
            {
                // Enum.GetName returns null for a Formation value that is not a defined
                // FormationName. Both that case and 0 fall back to "Formation01".
                string v_Pattern = System.Enum.GetName(typeof(FormationName), (FormationName)m_Stage_InfoArr[v_CurrentStage].Formation);
                if (string.IsNullOrEmpty(v_Pattern) || m_Stage_InfoArr[v_CurrentStage].Formation == 0)
                {
                    v_Pattern = "Formation01";
                }
                
                WarpFormation v_WarpFormation = NormalSingleton<WarpFormationPoolManager>.instance.Get_pool_object(v_Pattern);
                v_WarpFormation.SetPosition(NormalSingleton<InGameManager>.instance.m_WarpFormationStartPoint.position + Vector3.up * 50f * p_Index);
                v_WarpFormation.m_FormationSpeed = 100f;
                v_WarpFormation.SetIndex(m_WarpObjCount);
                m_WarpFormationList.Add(v_WarpFormation);
                m_WarpObjCount++;
            }
            if (!m_MaxStage)
            {
                if (m_Stage_InfoArr[v_CurrentStage].Type == StageType.Boss)
                {
                    break;
                }
            }
            
            v_CurrentStage++;

            if (v_CurrentStage >= m_Stage_InfoArr.Length)
                v_CurrentStage = 0;

            m_AccumulateStageNumber++;
        }
        if(!m_MaxStage)
            m_StageNumber = v_CurrentStage;
        else
        {
            // With m_MaxStage the boss stop is skipped. The stage index becomes p_WarpNum wrapped
            // to the array length, e.g. 45 warps over 30 stages gives index 15, while the
            // accumulated number becomes p_WarpNum itself.
            m_AccumulateStageNumber = p_WarpNum;
            if (p_WarpNum >= m_Stage_InfoArr.Length)
                p_WarpNum = p_WarpNum % m_Stage_InfoArr.Length;

            m_StageNumber = p_WarpNum;
        }

        if (m_FormationMoving != null)
        {
            NormalSingleton<FormationPoolManager>.instance.Relese_Pool_Object(m_FormationMoving.name, m_FormationMoving);
            m_FormationMoving = null;
        }
        if (m_Private_Routine != null)
        {
            StopCoroutine(m_Private_Routine);
            m_Private_Routine = null;
        }
        if (m_PrivatePatternEndRoutine != null)
        {
            StopCoroutine(m_PrivatePatternEndRoutine);
            m_PrivatePatternEndRoutine = null;
        }
        m_PrivateObjList.Clear();
        for (int i = 0; i < m_WarpFormationList.Count; i++)
        {
            m_WarpFormationList[i].WarpFormationMove();
        }
        // The returned list is the same instance that the next call clears.
        return m_WarpFormationList;
    }
    
    /// <summary>
    /// 스테이지 포탈 요놈과 저놈이 만나요.
    /// </summary>
    private void StagePortalRoutine()
    {
        NormalSingleton<InGameManager>.instance.MainShip.StopShip();
        // Restarting keeps only one portal sequence running.
        if (m_StagePortalRoutine != null)
        {
            StopCoroutine(m_StagePortalRoutine);
            m_StagePortalRoutine = null;
        }
        m_StagePortalRoutine = _StagePortalRoutine();
        StartCoroutine(m_StagePortalRoutine);
    }
    /// <summary>
    /// 스테이지 포탈 요놈과 저놈이 만나요.
    /// </summary>
    IEnumerator _StagePortalRoutine()
    {
        // Runs in phases. The ship slides to x = 0 over 2 seconds and pauses 1 second, then rises
        // to y = 3.54 over 1.3 seconds with its engines off. It then shrinks x to 0 and stretches
        // y to 2 over 1 second, and jumps to the ship start point. The first phase relies on
        // m_Progress and m_Timer being 0 on entry.
        Ship v_Ship = NormalSingleton<InGameManager>.instance.MainShip;
        v_Ship.StopShip();
        m_ShipPos = v_Ship.m_Trans.position;
        m_TargetPos = v_Ship.m_Trans.position;
        m_TargetPos.x = 0;
        
        m_TestMoveTime = 2.0f;
        m_PortalObject.SetActive(true);
        while (m_Progress < 1.0f)
        {
            m_Timer += Time.deltaTime;
            m_Progress = m_Timer / m_TestMoveTime;
            m_ShipPos.x = TweenMath.EaseInQuint(m_ShipPos.x, m_TargetPos.x, m_Progress);
            v_Ship.m_Trans.position = m_ShipPos;
            if (m_Progress >= 1.0f)
            {
                m_ShipPos.x = 0;
                m_Timer = 0;
                v_Ship.m_Trans.position = m_ShipPos;
            }
            yield return null;
        }
        yield return Yielders.Get(1.0f);
        m_Progress = 0;
        m_ShipPos = v_Ship.m_Trans.position;
        m_TargetPos = v_Ship.m_Trans.position;
        m_TestMoveTime = 1.3f;
        while (m_Progress < 1.0f)
        {
            m_Timer += Time.deltaTime;
            m_Progress = m_Timer / m_TestMoveTime;
            m_ShipPos.y = TweenMath.EaseInQuint(m_TargetPos.y, 3.54f, m_Progress);
            v_Ship.m_Trans.position = m_ShipPos;
            if (m_Progress >= 1.0f)
            {
                m_Timer = 0;
                v_Ship.m_Trans.position = m_ShipPos;
                v_Ship.MainEngineActive(false);
                if (v_Ship.ShipParts != null)
                {
                    v_Ship.PartsEngineActive(false);
                }
                v_Ship.WingEngineActive(false);
            }
            yield return null;
        }
        m_Progress = 0;
        m_TestMoveTime = 1.0f;
        m_ShipScale = v_Ship.m_Trans.localScale;
        m_TargetScale = v_Ship.m_Trans.localScale;
        if (v_Ship.m_Shield != null)
        {
            v_Ship.m_Shield.m_GO.SetActive(false);
        }
        while (m_Progress < 1.0f)
        {
            m_Timer += Time.deltaTime;
            m_Progress = m_Timer / m_TestMoveTime;
            m_ShipScale.x = TweenMath.EaseOutQuint(m_TargetScale.x, 0, m_Progress);
            m_ShipScale.y = TweenMath.EaseOutQuint(m_TargetScale.y, 2.0f, m_Progress);
            v_Ship.m_Trans.localScale = m_ShipScale;
            if (m_Progress >= 1.0f)
            {
                m_Timer = 0;
                // Scale is set to 1 here, not back to the stored m_TargetScale.
                v_Ship.m_Trans.position = NormalSingleton<InGameManager>.instance.m_ShipStartPoint.position;
                m_ShipScale.x = 1.0f;
                m_ShipScale.y = 1.0f;
                v_Ship.m_Trans.localScale = m_ShipScale;
                v_Ship.MainEngineActive(true);
                if (v_Ship.ShipParts != null)
                {
                    v_Ship.PartsEngineActive(true);
                }
                v_Ship.WingEngineActive(true);
            }
            yield return null;
        }

        Ingame_Infomation_Data v_Data = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
        // PlanetMode ends the game here. The ship stays at the start point, the shield stays
        // hidden and the portal object stays active.
        if(v_Data.m_IngameType == IngameType.PlanetMode)
        {
            NormalSingleton<InGameManager>.instance._InGameState = InGameState.End;
            DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetClear = true;
            DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetPause = false;


            NormalSingleton<UiIngameController>.instance.m_UIIngameOverPlanet.SetIngameOverPlanet(v_Data.m_Score, v_Data.m_Gold, v_Data.m_ItemBox,
                DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetClear);

            
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_planetmode_exit, null, null);
            
            
            yield break;
        }

        // Other modes fly the ship down to y = -6 over the design's start move time, then report
        // stage_end to the UI and resume the ship. Both counters end at 0, ready for the next run.
        yield return Yielders.Get(0.7f);

        if (v_Ship.m_Shield != null)
        {
            v_Ship.m_Shield.m_GO.SetActive(true);
        }
        m_TestMoveTime = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipStartPointMoveTime;
        m_Timer = 0;
        m_Progress = 0;
        m_ShipPos = v_Ship.m_Trans.position;
        while (true)
        {
            m_Timer += Time.deltaTime;
            m_Progress = m_Timer / m_TestMoveTime;
            m_ShipPos.y = TweenMath.EaseInQuint(m_ShipPos.y, -6.0f, m_Progress);
            v_Ship.m_Trans.position = m_ShipPos;
            if (m_Progress >= 1.0f)
            {
                m_Timer = 0;
                m_Progress = 0;
                NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_end, null);
                v_Ship.PlayShip();
                m_PortalObject.SetActive(false);
                yield break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 스테이지 포탈 ship 이동 변수.
    /// </summary>
    Vector3 m_ShipPos = Vector3.zero;
    /// <summary>
    /// 스테이지 포탈 ship 이동 변수.
    /// </summary>
    Vector3 m_TargetPos = Vector3.zero;
    /// <summary>
    /// 스테이지 포탈 ship 스케일.
    /// </summary>
    Vector3 m_ShipScale = Vector3.zero;
    /// <summary>
    /// 스테이지 포탈 ship 스케일.
    /// </summary>
    Vector3 m_TargetScale = Vector3.zero;

    /// <summary>
    /// 하강 이동 시간.
    /// </summary>
    float m_TestMoveTime = 0;
    /// <summary>
    /// 퍼센트.
    /// </summary>
    float m_Progress;
}

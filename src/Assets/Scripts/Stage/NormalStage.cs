/*
 * Runs a wave stage as a sequence of enemy groups. StageSetting reads the stage's wave rows and
 * resolves each one to a pattern row. For every pattern entry it pulls a pooled enemy, places it
 * at the pattern start and binds it to a formation slot; adjacent patterns with the same Group
 * value share one StagePatternGroup. StageStart launches the first group, and a polling helper
 * waits until the group's last enemy is idle or the list is empty, then waits for the player to be
 * in play before starting the next group. When groups run out it raises the wave-end message, and
 * EnemyDeath pays a group's bonus once its last moving member dies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYNOVIA.Common.Utils;
using UnityEngine;

/// <summary>
/// Holds the enemies of one group and the bonus score paid when all of them are killed during
/// pattern or formation movement.
/// </summary>
public class StagePatternGroup
{
	public int m_PatternBonusScore;

	public List<HenchMan> m_EnemyList = new List<HenchMan> ();

	public StagePatternGroup (int p_BonusScore)
	{
		m_PatternBonusScore = p_BonusScore;
	}
}

public class NormalStage : Stage
{
	protected List<table_Pattern_Info> m_Pattern_InfoList = new List<table_Pattern_Info>();
	protected List<StagePatternGroup> m_Group_List = new List<StagePatternGroup> ();

	private StagePatternGroup m_CurrentGroup;

	private int m_PatternListIdx;

	private List<HenchMan> m_PatternList = new List<HenchMan>();
	public NormalStage (table_Stage_Info p_Info)
		:base (p_Info)
	{
		m_PatternListIdx = 0;
	}

	public override void StageSetting ()
	{
		m_IsPlaying = false;
		m_StageWaveType = StageWaveType.StageWave_Ready;
		m_StageModeType = StageModeType.Wave;
		StageManager stageManager = NormalSingleton<StageManager>.instance;

		FormationMoving formationMoving = NormalSingleton<FormationPoolManager>.
			instance.Get_pool_object( Enum.GetName( typeof( FormationName ), m_Stage_Info.Formation ) );
		stageManager.m_FormationMoving = formationMoving;
		stageManager.m_FormationMoving.SetIsMove( true );

		// Wave rows come from the user's game data, filtered by the stage's StageWave index and
		// kept in their stored order.
		List<table_Wave_Info> weveInfoList = DontDestroySingleton<data_manager>.instance.user_info.
			m_GameData.data.WaveInfo.Where( x => x.Index == m_Stage_Info.StageWave ).ToList();

		HenchMan enemy = null;

		if( m_Pattern_InfoList != null )
		{
			m_Pattern_InfoList.Clear();
		}
		else
		{
			m_Pattern_InfoList = new List<table_Pattern_Info>();
		}

		for( int i = 0; i < weveInfoList.Count; i++  )
		{
			table_Pattern_Info patternInfo = DontDestroySingleton<TableLoadManager>.instance.
				get_table<table_Pattern>().get_object<table_Pattern_Info>( weveInfoList[i].Pattern );
			m_Pattern_InfoList.Add( patternInfo );
		}

		int groupIndex = -1;
		int preGroup = 0;

		for( int i = 0; i < m_Pattern_InfoList.Count; i++ )
		{
			List<Pattern_Table_Data> patterndata = m_Pattern_InfoList[i].PatternDetail;
			// A new group opens whenever Group differs from the previous pattern's, so Groups 1,
			// 1, 2, 1 give three groups, since only adjacent equal values merge.
			if( m_Pattern_InfoList[i].Group != preGroup )
			{
				groupIndex++;
				// A group's bonus score is taken from the first pattern that opens it.
				m_Group_List.Add(new StagePatternGroup(m_Pattern_InfoList[i].Score));
				preGroup = m_Pattern_InfoList[i].Group;
			}
			for( int j = 0; j < patterndata.Count; j++ )
			{
				table_Enemy_Info enemyInfo = DontDestroySingleton<TableLoadManager>.instance.
					get_table<table_Enemy>().get_object<table_Enemy_Info>( patterndata[j].PrefabName );

				enemy = NormalSingleton<EnemyPoolManager>.instance.Get_pool_object<HenchMan>( enemyInfo.PrefabName );

				// Enemy stats are scaled by the stage manager's accumulated modifiers, while
				// Attack comes from the pattern entry.
				enemy.InitEnemy( enemyInfo, stageManager.m_AccumulateHP, stageManager.m_Accumulate_MoveSpeed, 
					stageManager.m_Accumulate_BulletSpeed, stageManager.m_Accumulate_Probability, 
					patterndata[j].Attack, stageManager.m_Accumulate_BulletDelay );

				List<PatternData> movePattern = DontDestroySingleton<PatternManager>.instance.
					GetPatternData( (PatternName)m_Pattern_InfoList[i].PatternIdx );

				// Every enemy of a pattern starts at the first point of its move pattern, and
				// SetPatternData receives its index j, the entry count and the pattern's
				// SpaceTime.
				enemy.m_Trans.position = movePattern[0].m_Position;
				enemy.SetFormationTrans( formationMoving.GetFormationPos( patterndata[j].FPoint ) );
				enemy.SetPatternData( movePattern, patterndata.Count, j, m_Pattern_InfoList[i].SpaceTime );
				m_Group_List[groupIndex].m_EnemyList.Add(enemy);
				stageManager.m_EnemyList.Add( enemy );
			}
		}
	}

	public override void StageStart ()
	{
		m_IsPlaying = true;
		m_StageWaveType = StageWaveType.StageWave_Play;
		PatternStart ();
	}

	private void PatternStart ()
	{
		m_CurrentGroup = m_Group_List [m_PatternListIdx];
		// A copy is taken so removals from m_PatternList do not touch the group's own list, which
		// EnemyDeath trims separately for the bonus.
		m_PatternList = new List<HenchMan> (m_Group_List [m_PatternListIdx].m_EnemyList);
		PatternAction (m_PatternList);
	}

	private void PatternAction (List<HenchMan> p_List)
	{
		for (int i = 0; i < p_List.Count; i++) {
			p_List [i].Start_Pattern ();
		}
		StagePatternCheck ();
	}

	private void StagePatternCheck ()
	{
		ax.util.AXDontDestroyObject<CoroutineHelper>.instance.wait_event (() => {
			// During super warp the wait ends at once and the completion does nothing, so the wave
			// sequence stops advancing.
			if( NormalSingleton<StageManager>.instance._StageMode == StageMode.SUPER_WARP )
			{
				return true;
			}
			// While the stage is frozen the check never completes, which holds the wave in place.
			if( NormalSingleton<StageManager>.instance.m_IsFreeze )
			{
				return false;
			}
			if( m_PatternList.Count <= 0 ) 
				return true;
			// Only the last enemy in the list is checked, and the group counts as finished once
			// that enemy reaches IDLE.
			if( m_PatternList[ m_PatternList.Count-1 ].M_States == Enemy_Move_States.IDLE ) 
				return true;
			return false;
		}, () => {
			if( NormalSingleton<StageManager>.instance._StageMode == StageMode.SUPER_WARP )
			{
				return;
			}
			StageWaveCheck();
		});
	}

	private void StageWaveCheck ()
	{
		m_StageWaveType = StageWaveType.StageWave_Wait;
		ax.util.AXDontDestroyObject<CoroutineHelper>.instance.wait_event (() => {
			if( NormalSingleton<InGameManager>.instance._InGamePlayerState.Equals( InGamePlayerState.PlayerPlay ) )
			{
				m_StageWaveType = StageWaveType.StageWave_Play;
				return true;
			}
			return false;
		}, () => {
			// Advances to the next group; after the last one the stage switches to PrivatePatten
			// mode and notifies the stage manager.
			m_PatternListIdx++;
			if( m_PatternListIdx < m_Group_List.Count )
			{
				PatternStart();
			}
			else
			{
				m_CurrentGroup = null;
				m_StageWaveType = StageWaveType.StageWave_End;
				m_StageModeType = StageModeType.PrivatePatten;
				NormalSingleton<StageManager>.instance.MessageHandler_enum( 
					CYNOVIA.Common.Utils.e_message_manager.e_message_inside_axf_ingame_stage_wave_end, null );
			}
		});
	}

	private float m_Increase;
	private int m_Gold;

	public override void EnemyDeath (Enemy p_Enemy)
	{
		// Deaths that occur when no group is running are ignored.
		if (m_PatternList == null || m_PatternList.Count <= 0) {
			return;
		}

		HenchMan enemy = p_Enemy as HenchMan;

		m_PatternList.Remove (enemy);
		if (m_CurrentGroup != null) {
			// The bonus counts only kills made while the enemy is in pattern or formation
			// movement.
			if (enemy.M_States == Enemy_Move_States.PATTERN_MOVE ||
			    enemy.M_States == Enemy_Move_States.FORMATION_MOVE) {
				if (m_CurrentGroup.m_EnemyList.Contains (enemy)) {
					m_CurrentGroup.m_EnemyList.Remove (enemy);
					if (m_CurrentGroup.m_EnemyList.Count <= 0) {
						m_Increase = 0f;
						m_Gold = m_CurrentGroup.m_PatternBonusScore;

						if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterScore > 0) {
							m_Increase += DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterScore;
						}

						// Booster score is a percentage: a bonus of 200 with a booster of 50 gives
						// 200 + round(200 * 0.5) = 300.
						m_Gold += Mathf.RoundToInt (m_Gold * (m_Increase * 0.01f));
						DontDestroySingleton<InGameDataManager>.instance.IngameScoreAdd (m_Gold);
						UIIngameScore ingameScore = NormalSingleton<UIIngamePoolManager>.instance.
							Get_pool_object<UIIngameScore> ("Label_Score");
						ingameScore.SetPosition (enemy.m_Trans.position);
						ingameScore.SetLabelText (m_Gold.ToString ());
						ingameScore.PlayUI ();
					}
				}
			}
		}
	}
}

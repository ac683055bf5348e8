/*
 * Sets up a boss fight: StageSetting looks up the boss row keyed by the stage's StageWave, takes a
 * boss from the pool, places it at the boss start point, registers it with the stage manager and
 * initializes it. StageStart only marks the stage as playing.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class BossStage : Stage
{
	public BossStage (table_Stage_Info p_Info)
		:base (p_Info)
	{
	}

	public override void StageSetting ()
	{
		m_IsPlaying = false;
		m_StageModeType = StageModeType.None;
		table_Boss_Info bossInfo = DontDestroySingleton<TableLoadManager>.instance.
			get_table<table_Boss> ().get_object<table_Boss_Info> (m_Stage_Info.StageWave);
		Boss boss = NormalSingleton<BossPoolManager>.instance.Get_pool_object<Boss>(bossInfo.PrefabName);
		boss.m_Trans.position = NormalSingleton<InGameManager>.instance.m_BossStartPoint.position;
		NormalSingleton<StageManager>.instance.m_Boss = boss;
		boss.InitBoss (bossInfo);
	}

	public override void StageStart ()
	{
		m_IsPlaying = true;
	}
}

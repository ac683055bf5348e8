/*
 * Beetle enemy: gives each muzzle position its own pooled lock-on shooter, and builds its private
 * flight pattern from shared and beetle-specific design values. SetRandomPrivatePattern passes an
 * index to SetPrivatePattern. That method fills the circle and target lists, wraps them with an
 * S-line setting in a Beetle_P1, switches to PRIVATE_MOVE and starts the pattern. From then on the
 * base move loop calls PrivateMove every frame, and PrivateMove forwards to the pattern's
 * PrivateUpdate.
 */
using System.Collections.Generic;
using ArabicSupport;
using UnityEngine;
using CYNOVIA.Common.Utils;
using static CYNOVIA.Join.Ingame.SessionRoom;

public class Beetle : HenchMan
{
	#region  beetle - pattern  idx
	/// <summary>
	/// Pattern indices start at 0, so an int from SetRandomPrivatePattern casts straight onto this
	/// enum; SetPrivatePattern only has a case for PR_Pattern1.
	/// </summary>
	protected enum m_PrivatePatternEnum
	{
		PR_Pattern1 = 0,
		PR_Pattern2,
		PR_Pattern3,
		PR_Pattern4,
	}

	m_PrivatePatternEnum m_PrivateEnum;
	
	#endregion


	/// <summary>
	/// The base setup runs first. Then each position gets one shooter from the bullet pool,
	/// parented at that position's origin and filled from the trigger data. Each shooter is added
	/// to m_BulletList so that ClearBulletTarget can reach it later; three positions give three
	/// shooters.
	/// </summary>
	public override void SetEnemyBullet(Transform[] p_PosList, BulletTriggerData p_TriggerData)
	{
		base.SetEnemyBullet(p_PosList, p_TriggerData);
		for (int i = 0; i < p_PosList.Length; i++)
		{
			UbhLinearLockOnShot t_LockOnShot = BulletPoolManager.instance.Get_pool_object<UbhLinearLockOnShot>(m_BaseBulletTriggerName);
			t_LockOnShot.transform.parent = p_PosList[i];
			t_LockOnShot.transform.localPosition = Vector2.zero;
			t_LockOnShot._BulletNum = p_TriggerData.m_BulletNum;
			t_LockOnShot._BulletSpeed = p_TriggerData.m_BulletSpeed;
			t_LockOnShot._AccelerationSpeed = p_TriggerData.m_AccelerationSpeed;
			t_LockOnShot._AccelerationTurn = p_TriggerData.m_AccelerationTurn;
			t_LockOnShot._BetweenDelay = p_TriggerData.m_BetweenDelay;
			t_LockOnShot._BulletSpeed = p_TriggerData.m_BulletSpeed;
			t_LockOnShot.m_Power = m_BulletDamege;
			t_LockOnShot.m_Penetration = 0;
			m_BulletList.Add(t_LockOnShot);
		}
	}


	#region privatePattern //
	public override void SetRandomPrivatePattern()
	{
		base.SetRandomPrivatePattern();
		int t_PatternIdx = Random.Range(0, 3);
		// Index 0 maps to PR_Pattern1, the one case the switch in SetPrivatePattern fills in.
		SetPrivatePattern((int)0);
	}

	protected override void SetPrivatePattern(int p_PatternIdx)
	{
		base.SetPrivatePattern(p_PatternIdx);
		// The first circle entry is the shared start circle from the general enemy design, and the
		// pattern case appends its own second entry.
		List<CircleMoveData> m_CircleData = new List<CircleMoveData>();
		List<TargetMoveData> m_TargetData = new List<TargetMoveData>();


		CircleMoveData t_StartCir;
		t_StartCir.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartRadius;
		t_StartCir.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartRountCount;
		t_StartCir.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartAngleHalf;
		// t_StartCir is a struct, so overwriting its fields below leaves the entry already added
		// unchanged.
		m_CircleData.Add(t_StartCir);
		switch ((m_PrivatePatternEnum)p_PatternIdx)
		{
			case m_PrivatePatternEnum.PR_Pattern1:
				t_StartCir.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BeetleDesign.m_Pattern1_Radius;
				t_StartCir.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BeetleDesign.m_Pattern1_RountCount;
				t_StartCir.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BeetleDesign.m_Pattern1_AngleHalf;
				m_CircleData.Add(t_StartCir);
				// Two target steps are added in order: distance 0.15 first, then 0.1.
				TargetMoveData t_Tar;
				t_Tar.m_TargetDis = 0.15f;
				m_TargetData.Add(t_Tar);
				t_Tar.m_TargetDis = 0.1f;
				m_TargetData.Add(t_Tar);
				SLineMoveData t_SLineMoveData;
				t_SLineMoveData.m_Radius = 3.0f;
				t_SLineMoveData.m_AngleHalf = 3.0f;
				Beetle_P1 n_P1 = new Beetle_P1(this, PatternLoop, m_CircleData, m_TargetData, t_SLineMoveData);
				m_PrivatePattern = n_P1;

				break;
		}
		// The move loop only calls PrivateMove in PRIVATE_MOVE. The pattern is prepared with
		// SetStateAndData before PlayPrivatePattern detaches the enemy and calls Play.
		M_States = Enemy_Move_States.PRIVATE_MOVE;
		m_PrivatePattern.SetStateAndData();
		PlayPrivatePattern();
	}

	protected override void PrivateMove()
	{
		m_PrivatePattern.PrivateUpdate();
	}
	#endregion
}

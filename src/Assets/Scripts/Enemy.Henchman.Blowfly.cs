/*
 * Blowfly enemy: gives each muzzle position a pooled lock-on shooter and picks one of three
 * private flight patterns. With PatternLoop set it always takes PR_Pattern3; otherwise it draws a
 * random index from 0 to 2. SetPrivatePattern builds the circle and target lists and creates the
 * matching Blowfly_P1, P2 or P3. It then sets PRIVATE_MOVE and starts the pattern, after which the
 * base move loop drives it each frame through PrivateMove.
 */
using System.Collections.Generic;
using ArabicSupport;
using UnityEngine;
using CYNOVIA.Common.Utils;
using static CYNOVIA.Join.Ingame.SessionRoom;

public class Blowfly : HenchMan
{
    #region  blowfly - pattern  idx
	protected enum m_PrivatePatternEnum
	{
		PR_Pattern1 = 0,
		PR_Pattern2,
		PR_Pattern3,
		PR_Pattern4,
	}
    #endregion
    /// <summary>
    /// Holds the shooter from the latest pass of the loop in SetEnemyBullet; every shooter is also
    /// kept in m_BulletList.
    /// </summary>
    UbhLinearLockOnShot m_ShotBullet;

	/// <summary>
	/// Runs the base setup, then takes one pooled shooter per position, places it at that
	/// position's origin, copies the trigger data into it and records it in m_BulletList.
	/// </summary>
	public override void SetEnemyBullet(Transform[] p_PosList, BulletTriggerData p_TriggerData)
    {
        base.SetEnemyBullet(p_PosList, p_TriggerData);
		for (int i = 0; i < p_PosList.Length; i++)
		{
			m_ShotBullet = BulletPoolManager.instance.Get_pool_object<UbhLinearLockOnShot>(m_BaseBulletTriggerName);
			m_ShotBullet.transform.parent = p_PosList[i];
			m_ShotBullet.transform.localPosition = Vector2.zero;
			m_ShotBullet._BulletNum = p_TriggerData.m_BulletNum;
			m_ShotBullet._BulletSpeed = p_TriggerData.m_BulletSpeed;
			m_ShotBullet._AccelerationSpeed = p_TriggerData.m_AccelerationSpeed;
			m_ShotBullet._AccelerationTurn = p_TriggerData.m_AccelerationTurn;
			m_ShotBullet._BetweenDelay = p_TriggerData.m_BetweenDelay;
			m_ShotBullet._BulletSpeed = p_TriggerData.m_BulletSpeed;
			m_ShotBullet.m_Power = m_BulletDamege;
            m_ShotBullet.m_Penetration = 0;
			m_BulletList.Add(m_ShotBullet);
		}
	}

	#region privatePattern //
	public override void SetRandomPrivatePattern()
	{
		base.SetRandomPrivatePattern();
		int t_PatternIdx = 0;
		// In loop mode the choice is fixed to PR_Pattern3 (index 2).
		if (PatternLoop)
		{
			t_PatternIdx = (int)m_PrivatePatternEnum.PR_Pattern3;
		}
		else
		{
			// Random.Range with int arguments excludes the upper bound, so this gives 0, 1 or 2,
			// which is PR_Pattern1 to PR_Pattern3.
			t_PatternIdx = Random.Range(0, 3);
		}
		SetPrivatePattern((int)t_PatternIdx);

	}

	protected override void SetPrivatePattern(int p_PatternIdx)
	{
		base.SetPrivatePattern(p_PatternIdx);
		List<CircleMoveData> m_CircleData = new List<CircleMoveData>();
		List<TargetMoveData> m_TargetData = new List<TargetMoveData>();

		// The shared start circle always comes first in the list. Because CircleMoveData is a
		// struct, reusing t_StartCir in a case does not change that stored first entry.
		CircleMoveData t_StartCir;
		t_StartCir.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartRadius;
		t_StartCir.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartRountCount;
		t_StartCir.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_PrivateStartAngleHalf;
		m_CircleData.Add(t_StartCir);
		switch ((m_PrivatePatternEnum)p_PatternIdx)
		{
			case m_PrivatePatternEnum.PR_Pattern1:
				t_StartCir.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern1_Radius;
				t_StartCir.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern1_RountCount;
				t_StartCir.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern1_AngleHalf;
				m_CircleData.Add(t_StartCir);
				// Switch sections share one scope, so t_Tar (declared here) and v_Pos (declared in
				// the PR_Pattern2 case) are reused by the later cases, which assign them before
				// use.
				TargetMoveData t_Tar;
				t_Tar.m_TargetDis = 0.15f;
				m_TargetData.Add(t_Tar);
				t_Tar.m_TargetDis = 0.1f;
				m_TargetData.Add(t_Tar);
				Blowfly_P1 n_P1 = new Blowfly_P1(this, PatternLoop, m_CircleData, m_TargetData);
				m_PrivatePattern = n_P1;
				break;
			case m_PrivatePatternEnum.PR_Pattern2:
				t_StartCir.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern2_Radius;
				t_StartCir.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern2_RountCount;
				t_StartCir.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern2_AngleHalf;
				m_CircleData.Add(t_StartCir);
				t_Tar.m_TargetDis = 0.15f;
				m_TargetData.Add(t_Tar);
				t_Tar.m_TargetDis = 0.1f;
				m_TargetData.Add(t_Tar);
				// The dive start uses the formation slot's x, the background area's upper y bound
				// plus half the enemy's scale height, and the current z. For example, a bound of 5
				// and a scale y of 0.8 give y 5.4. The pattern is told to head down from there.
				Vector3 v_Pos = new Vector3(FormationTrans.position.x, CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y + m_Trans.localScale.y * 0.5f, m_Trans.position.z);
				Blowfly_P2 n_P2 = new Blowfly_P2(this, PatternLoop, m_CircleData, m_TargetData, Vector3.down, v_Pos);
				m_PrivatePattern = n_P2;
				break;
			case m_PrivatePatternEnum.PR_Pattern3:
				t_StartCir.m_Radius = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern3_Radius;
				t_StartCir.m_RoundCount = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern3_RountCount;
				t_StartCir.m_AngleHalf = CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_BlowflyDesign.m_Pattern3_AngleHalf;
				m_CircleData.Add(t_StartCir);
				t_Tar.m_TargetDis = 0.15f;
				m_TargetData.Add(t_Tar);
				t_Tar.m_TargetDis = 0.1f;
				m_TargetData.Add(t_Tar);
				// PR_Pattern3 uses the same start point formula as PR_Pattern2.
				v_Pos = new Vector3(FormationTrans.position.x, CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_BackgroundBulletArea.m_BackGroundAreaArr[0].y + m_Trans.localScale.y * 0.5f, m_Trans.position.z);
				Blowfly_P3 n_P3 = new Blowfly_P3(this, PatternLoop, m_CircleData, m_TargetData, Vector3.down, v_Pos);
				m_PrivatePattern = n_P3;

				break;
			case m_PrivatePatternEnum.PR_Pattern4:
				break;
		}
		// PRIVATE_MOVE must be set for the move loop to call PrivateMove. The pattern is prepared
		// before PlayPrivatePattern calls Play.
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

/*
 * Boss part that fires through a UbhShotCtrl: SHOT starts the shot routine, STOPSHOT stops it, and
 * DEATH runs PartsDeath, which also stops it. State changes and ManualShot do nothing once the
 * part is dead.
 */
using UnityEngine;




// 보스 파츠 미사일

public class Boss_Parts_Bullet : Boss_Parts {

	public UbhShotCtrl m_ShotCtrl;



	protected override void SetPartsState (BossPartsState p_State) {

		if (!m_IsDeath) {

			switch (p_State) {

			case BossPartsState.SHOT:

				m_ShotCtrl.StartShotRoutine ();

				break;

			case BossPartsState.STOPSHOT:

				m_ShotCtrl.StopShotRoutine ();

				break;

			case BossPartsState.DEATH:

				PartsDeath ();

				break;

			}

		}

	}



	public override void ManualShot () {

		if (!m_IsDeath) {

			// Fires every entry in the shot list once, right away, outside the shot routine.
			for (int i = 0; i < m_ShotCtrl._ShotList.Count; i++) {

				m_ShotCtrl._ShotList [i]._ShotObj.Shot (0, 0);

			}

		}

	}



	protected override void PartsDeath () {

		base.PartsDeath ();



		m_ShotCtrl.StopShotRoutine();



	}

}

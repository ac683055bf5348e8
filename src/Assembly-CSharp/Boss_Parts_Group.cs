using UnityEngine;




// 보스 파트 그룹

public class Boss_Parts_Group : Boss_Parts {

	public UbhShotCtrl[] m_ShotCtrlArr;



	/// <summary>
	/// Only DEATH is handled here; SHOT and STOPSHOT do nothing. Shooting is started through
	/// ShotCtrlArrPlay.
	/// </summary>
	protected override void SetPartsState (BossPartsState p_State) {

		if (!m_IsDeath) {

			switch (p_State) {

			case BossPartsState.DEATH:

				PartsDeath ();

				break;

			}

		}

	}



	protected override void PartsDeath () {

		base.PartsDeath ();



		// 슈트 컨트롤러 실행 중지

		for (int i = 0; i < m_ShotCtrlArr.Length; i++) {

			m_ShotCtrlArr [i].StopShotRoutine ();

		}

	}



	/// <summary>

	/// 특정 슈트 컨트롤러 재생(인덱스 부여)

	/// </summary>

	public void ShotCtrlArrPlay (int p_Idx) {

		// A dead part never restarts a controller. p_Idx must be a valid index into m_ShotCtrlArr.
		if (m_IsDeath) {

			return;

		}



		m_ShotCtrlArr[p_Idx].StartShotRoutine();

	}

}

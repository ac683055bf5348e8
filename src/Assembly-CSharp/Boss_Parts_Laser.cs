/*
 * Boss part whose attack is a laser object, switched on by SHOT and off by STOPSHOT, by death and
 * on every enable. Awake estimates how long the laser's particles run from the child particle
 * systems.
 */
using UnityEngine;




// 보스 파츠 레이저

public class Boss_Parts_Laser : Boss_Parts {



	// 레이저 오브젝트

	public GameObject m_LaserObj;



	// 레이저 끝나는 시간을 미리 계산

	public float m_LaserFinishTime;



	void Awake () {

		ParticleSystem[] arrParticleSystems = m_LaserObj.GetComponentsInChildren<ParticleSystem>();

		for (int i = 0; i < arrParticleSystems.Length; i++) {

			// For example, duration 2, start delay 0.5 and lifetime 1 give 3.5. The field keeps
			// the largest total across systems, starting from its inspector value.
			float t = arrParticleSystems[i].main.duration + arrParticleSystems[i].main.startDelayMultiplier + arrParticleSystems[i].main.startLifetimeMultiplier;

			if (m_LaserFinishTime < t) {

				m_LaserFinishTime = t;

			}

		}

	}



	void OnEnable () {

		m_LaserObj.SetActive (false);

	}



	protected override void SetPartsState (BossPartsState p_State) {

		if (!m_IsDeath) {

			switch (p_State) {

			case BossPartsState.SHOT:

				m_LaserObj.SetActive (true);

				break;

			case BossPartsState.STOPSHOT:

				m_LaserObj.SetActive (false);

				break;

			case BossPartsState.DEATH:

				PartsDeath ();

				break;

			}

		}

	}



	protected override void PartsDeath () {

		base.PartsDeath ();



		if (m_LaserObj.activeSelf) {

			m_LaserObj.SetActive (false);

		}

	}

}

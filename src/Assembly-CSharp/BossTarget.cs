using UnityEngine;




/// <summary>
/// Marks a targetable point on a boss together with the damage state it belongs to; the destroyed
/// flag is cleared on each enable and set by Boss_Parts when its part dies.
/// </summary>
public class BossTarget : MonoBehaviour {



	// Transform

	private Transform m_Transform;

	public Transform m_Trans {

		get {

			if (m_Transform == null) {

				m_Transform = transform;

			}

			return m_Transform;

		}

		set {

			m_Transform = value;

		}

	}



	[HideInInspector]

	public bool m_IsTargetDestroy;



	public Boss.BossDamegeState m_TargetState;



	void OnEnable () {

		m_IsTargetDestroy = false;

	}

}

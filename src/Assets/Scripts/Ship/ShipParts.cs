/*
 * Breaks a ship apart into its parts. Awake caches each part's renderer, OnEnable turns all part
 * effects off, and PartsBreakupAction turns them on and reparents the parts to this object.
 * Through a helper that polls a condition each frame, it then pushes each part along its direction
 * in m_PartsStartVec until none is visible, and destroys this object.
 */
using UnityEngine;

[System.Serializable]
public class PartsData
{
	public GameObject m_Parts;
	public Renderer m_PartsRenderer;

	public GameObject m_PartsEffect;
}

public class ShipParts : MonoBehaviour
{
	public PartsData[] m_PartsArr;
	public Ship m_MainShip;

	/// <summary>
	/// Indexed in step with m_PartsArr, so there must be at least as many directions as parts; the
	/// seven entries point up, sideways and down.
	/// </summary>
	public Vector3[] m_PartsStartVec =
	{
		Vector3.up,
		Vector3.right + Vector3.up,
		Vector3.left + Vector3.up,
		Vector3.right,
		Vector3.left,
		Vector3.down + Vector3.right,
		Vector3.down + Vector3.left
	};

	public float m_StartDistince = 3f;
	public float m_BreakUpSpeed = 10f;

	void Awake ()
	{
		for (int i = 0; i < m_PartsArr.Length; i++) {
			m_PartsArr[i].m_PartsRenderer = m_PartsArr [i].m_Parts.GetComponentInChildren <Renderer> ();
		}
	}

	void OnEnable ()
	{
		PartsEffectActive (false);
	}

	public void PartsEffectActive (bool p_Active)
	{
		for (int i = 0; i < m_PartsArr.Length; i++) {
			m_PartsArr [i].m_PartsEffect.SetActive (p_Active);
		}
	}

	public void PartsBreakupAction ()
	{
		PartsEffectActive (true);
		for (int i = 0; i < m_PartsArr.Length; i++) {
			m_PartsArr [i].m_Parts.transform.parent = transform;
		}

		ax.util.AXDontDestroyObject<CYNOVIA.Common.Utils.CoroutineHelper>.instance.wait_event (() => {
			bool IsEnd = true;
			for (int i = 0; i < m_PartsArr.Length; i++) {
				m_PartsArr [i].m_Parts.transform.position += m_PartsStartVec [i] * m_BreakUpSpeed * Time.deltaTime;
			}
			for (int i = 0; i < m_PartsArr.Length; i++) {
				// Waiting continues while any part renderer is still visible to a camera.
				if (m_PartsArr [i].m_PartsRenderer.isVisible) {
					return false;
				}
			}
			return IsEnd;
		}, () => {
			Destroy (gameObject);
		});
	}
}

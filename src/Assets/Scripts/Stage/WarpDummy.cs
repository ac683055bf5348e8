/*
 * Stands in for an enemy during a warp. Awake finds the enemy row whose PrefabName matches this
 * object's name. WarpDummyAction optionally plays that row's explosion effect, optionally spawns
 * gold items, and deactivates the object.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class WarpDummy : MonoBehaviour
{
	private Transform m_Transform;
	private GameObject m_GameObject;

	public Transform m_Trans 
	{
		get{
			if (m_Transform == null) {
				m_Transform = transform;
			}
			return m_Transform;
		}
	}

	public GameObject m_GO
	{
		get{
			if (m_GameObject == null) {
				m_GameObject = gameObject;
			}
			return m_GameObject;
		}
	}

	private table_Enemy_Info m_EnemyInfo;

	private EffectSystem m_Effect;

	void Awake ()
	{
		m_EnemyInfo = DontDestroySingleton<TableLoadManager>.instance.
			get_table<table_Enemy> ().get_object<table_Enemy_Info> (x=>x.PrefabName == name);
	}

	public void WarpDummyAction (bool p_Effect = true, bool p_Gold = true)
	{
		if (p_Effect) {
			m_Effect = CYNOVIA.Common.Utils.NormalSingleton<EffectPoolManager>.
				instance.Get_pool_object (m_EnemyInfo.ExplosionEffect);
			m_Effect.EffectStart (transform.position);
		}

		int count = 0;
		if (p_Gold) {
			if (NormalSingleton<InGameManager>.instance.m_WarpType.Equals (InGameWarpType.Item)) {
				// Item warps drop 1 to 5 gold, since the upper bound of the int Random.Range is
				// exclusive; other warp types keep count at 0.
				count = Random.Range (1, 6);
			} else if (NormalSingleton<InGameManager>.instance.m_WarpType.Equals (InGameWarpType.Nitro)) {
			}
			
			// CreateIngameItem is called even when count is 0.
			NormalSingleton<InGameItemManager>.instance.
				CreateIngameItem (70006, 
                    "Item_Gold_02",
				                  count, m_Trans.position, Random.Range (5, 15));
		}

		m_GameObject.SetActive (false);
	}
}

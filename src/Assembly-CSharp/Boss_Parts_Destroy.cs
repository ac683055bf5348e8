/*
 * Group part that also manages extra objects. InitBossParts shows every one of m_DestroyObject. On
 * death it spawns a pooled boss explosion at the part's position and hides those objects after the
 * base group stops its shooting.
 */
using UnityEngine;




// 보스 파트 파괴

public class Boss_Parts_Destroy : Boss_Parts_Group {

	public GameObject[] m_DestroyObject;



	public override void InitBossParts (int p_Idx, int p_PartsHP, Boss p_Boss) {

		base.InitBossParts (p_Idx, p_PartsHP, p_Boss);



		for (int i = 0; i < m_DestroyObject.Length; i++) {

			m_DestroyObject [i].SetActive (true);

		}

	}



	protected override void PartsDeath () {

		base.PartsDeath ();

		m_IsDeath = true;



		EffectSystem v_Irem =

			EffectPoolManager.instance.Get_pool_object ("Fx_Explosion_Boss");



		v_Irem.EffectStart (m_Trans.position);



		for (int i = 0; i < m_DestroyObject.Length; i++) {

			m_DestroyObject [i].SetActive (false);

		}

	}

}

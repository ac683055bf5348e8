/*
 * Gold item that works out a boosted gold amount, adds it to InGameDataManager, and shows it in a
 * pooled money label at the pickup point. It uses the same magnet pull toward the main ship as the
 * other items.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using Utils = CYNOVIA.Common.Utils;

public class ItemGold : IngameItem {

	int m_Gold;
	UIIngameMoney v_UIMoney;
	float m_Increase;

	Vector2 m_Dir = new Vector2();

	protected override void IngameItemAction ()
	{
		if(Utils.NormalSingleton<StageManager>.instance._StageMode.Equals(StageMode.SUPER_WARP))
		{
			// In SUPER_WARP mode the gold is random and ignores Get; Unity's integer Random.Range
			// excludes its maximum, so the result is 2, 3 or 4.
			m_Gold = Random.Range(2,5);
		}else
		{
			m_Gold = m_IngameItemInfo.Get + Utils.NormalSingleton<StageManager>.instance.m_Accumulate_Gold;
		}
		
		// The percentage is reset on each pickup, so bonuses from an earlier pickup never carry
		// over.
		m_Increase = 0f;
		
		if(m_Helper_Info != null)
		{
			m_Increase += m_Helper_Info.GoldIncrease;
		}
		
		if(Utils.DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterGold > 0)
		{
			m_Increase += Utils.DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterGold;
		}
		
		// m_Increase is a percentage. For example, 10 gold with a 20 helper bonus and a 10 booster
		// gives 10 + RoundToInt(10 * 0.30) = 13.
		m_Gold += Mathf.RoundToInt(m_Gold * (m_Increase * 0.01f));
		
		Utils.DontDestroySingleton<InGameDataManager>.instance.IngameItemAddData(m_IngameItemInfo.ItemType, m_Gold);
		
		// The label is taken from the UI pool by the key Label_Money, placed at the item's world
		// position and filled with the final amount, so the player sees the boosted value.
		v_UIMoney = Utils.NormalSingleton<UIIngamePoolManager>.instance.Get_pool_object<UIIngameMoney>("Label_Money");
		v_UIMoney.SetPosition(m_Trans.position);
		v_UIMoney.SetLabelText(m_Gold.ToString());
		v_UIMoney.PlayUI();
		
		base.IngameItemAction ();
	}

	protected override void _Update ()
	{
		if(Utils.NormalSingleton<InGameManager>.instance.MainShip != null && m_Helper_Info != null && m_Helper_Info.Magnet > 0)
		{
			if(Vector2.Distance(m_Trans.position, Utils.NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position) < 3f)
			{
				m_IsMagnet = true;
			}
			else
			{
				m_IsMagnet = false;
			}
		}
		else
		{
			m_IsMagnet = false;
		}

		
		if(!m_IsMagnet)
		{
			base._Update();
		}
		else
		{
			m_Pos = m_Trans.position;
			m_Dir = Utils.NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position - m_Trans.position;
			m_Pos.x += m_Dir.normalized.x * (20.0f * Time.deltaTime);
			m_Pos.y += m_Dir.normalized.y * (20.0f * Time.deltaTime);
			m_Trans.position = m_Pos;
		}
	}
}

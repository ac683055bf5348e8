/*
 * Bullet item that turns on the main ship's power bullet with its Get value, and is pulled toward
 * the ship by the same 3-unit magnet rule as the other pickups.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using Utils = CYNOVIA.Common.Utils;

public class ItemBullet : IngameItem {

	Vector2 m_Dir = new Vector3();

	protected override void IngameItemAction ()
	{
		// The power bullet is skipped when there is no ship or the ship is in SuperWarp. The base
		// action still runs in both cases.
		if(Utils.NormalSingleton<InGameManager>.instance.MainShip != null && Utils.NormalSingleton<InGameManager>.instance.MainShip.ShipState != ShipState.SuperWarp)
		{
			Utils.NormalSingleton<InGameManager>.instance.MainShip.SetPowerBulletItem(true, m_IngameItemInfo.Get);
		}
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
			// The item moves toward the ship at 20 units per second along the normalized
			// direction, so the step does not depend on distance; at deltaTime 0.02 that is 0.4
			// units per frame.
			m_Pos = m_Trans.position;
			m_Dir = Utils.NormalSingleton<InGameManager>.instance.MainShip.m_Trans.position - m_Trans.position;
			m_Pos.x += m_Dir.normalized.x * (20.0f * Time.deltaTime);
			m_Pos.y += m_Dir.normalized.y * (20.0f * Time.deltaTime);
			m_Trans.position = m_Pos;
		}

	}
}

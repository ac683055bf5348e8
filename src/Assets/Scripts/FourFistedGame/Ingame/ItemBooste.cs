/*
 * Boost item that, after its base action, starts a super warp with the item's Get value.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using Utils = CYNOVIA.Common.Utils;

public class ItemBooste : IngameItem {

	protected override void IngameItemAction ()
	{
		base.IngameItemAction ();
		Utils.NormalSingleton<InGameManager>.instance.SuperWarp(m_IngameItemInfo.Get);
	}
}

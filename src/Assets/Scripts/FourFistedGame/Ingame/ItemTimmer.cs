/*
 * Freeze item: after its base action it freezes all enemies for the item's Get value, but only
 * while the stage is in Stage_Play.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using Utils = CYNOVIA.Common.Utils;

public class ItemTimmer : IngameItem {

	protected override void IngameItemAction ()
	{
		base.IngameItemAction ();
		if(Utils.NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Play)
		{
			Utils.NormalSingleton<StageManager>.instance.AllEnemyFreeze(m_IngameItemInfo.Get);
		}
	}
}

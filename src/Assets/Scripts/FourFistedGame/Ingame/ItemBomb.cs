/*
 * Bomb item that, after its base action, kills every enemy through StageManager.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;
using Utils = CYNOVIA.Common.Utils;

public class ItemBomb : IngameItem {

	protected override void IngameItemAction ()
	{
		base.IngameItemAction ();
		Utils.NormalSingleton<StageManager>.instance.AllEnemyDeath();
	}
}

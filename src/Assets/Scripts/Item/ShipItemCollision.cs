/*
 * Forwards trigger hits from objects tagged IngameItem to their IngameItemAction receiver, but
 * only while the in-game manager has a main ship.
 */
using UnityEngine;

public class ShipItemCollision : MonoBehaviour
{
	void OnTriggerEnter (Collider p_Col)
	{
		if (CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.MainShip == null) {
			return;
		}

		switch (p_Col.tag) {
		case "IngameItem":
			p_Col.SendMessage ("IngameItemAction", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}
}

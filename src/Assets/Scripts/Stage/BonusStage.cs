/*
 * Behaves exactly like a NormalStage built from the same stage table row.
 */
using UnityEngine;

public class BonusStage : NormalStage
{
	public BonusStage (table_Stage_Info p_Info)
		:base (p_Info)
	{
	}
}

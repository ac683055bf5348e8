/*
 * Singleton that holds the mid-boss and Aphrodite boss design data for access through its
 * instance.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class GallgBossDesign : NormalSingleton<GallgBossDesign>
{
	public Data_Design_MiddleBoss m_MiddleBoss;

	public Data_Design_BossAphrodite m_BossAphrodite;

	protected override void _Awake()
	{
		
	}
}

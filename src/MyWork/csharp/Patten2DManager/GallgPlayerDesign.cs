/*
 * Singleton that exposes the player design data through its instance.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class GallgPlayerDesign : NormalSingleton<GallgPlayerDesign>
{
    public Data_Design_Player m_Design_Player;
	
	protected override void _Awake()
	{
		
	}
}

/*
 * Singleton that exposes the design data for generic enemies and for the blowfly, bug, beetle and
 * bug king enemies.
 */
using CYNOVIA.Common.Utils;
using UnityEngine;

public class GallgEnemyDesign : NormalSingleton<GallgEnemyDesign>
{
	public Data_Design_Enemy m_EnemyDesign;

	public Data_Design_Blowfly m_BlowflyDesign;

	public Data_Design_Bug m_BugDesign;

	public Data_Design_Beetle m_BeetleDesign;

	public Data_Design_BugKing m_BugKingDesign;

	protected override void _Awake()
	{

	}
}

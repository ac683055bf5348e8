/*
 * Pattern with an empty per-frame update and no states of its own.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public class Blowfly_P4 : PrivatePattern
{
	public Blowfly_P4(Enemy p_Enemy, bool p_Loop) : base (p_Enemy, p_Loop)
	{

	}

	public override void PrivateUpdate () {
	}
}

/*
 * UI panel whose awake, destroy, init and refresh hooks only pass through to the UiBaseObject
 * base.
 */
using UnityEngine;

public class UIReward : UiBaseObject<UIReward>
{
	protected override void __Awake()
	{
		base.__Awake();
	}

	protected override void __Destroy()
	{
		base.__Destroy();
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Reflash()
	{
		base.Reflash();
	}
}

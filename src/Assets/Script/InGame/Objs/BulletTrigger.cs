/*
 * Holds a target tag and a background tag; its trigger handler does nothing.
 */
using UnityEngine;

/// <summary>
/// 弾幕の当たり判定管理
/// </summary>
public class BulletTrigger : MonoBehaviour 
{
	public string m_TargetTag;
	public string m_BackGroundTag;
	
	void OnTriggerEnter(Collider p_Col)
	{
	}
}

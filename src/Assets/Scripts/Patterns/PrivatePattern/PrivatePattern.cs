/*
 * Base for enemy movement patterns: Play raises m_Update, which subclasses check each frame, and
 * EndPrivatePattern lowers it, sets the enemy to IDLE_MOVE and notifies StageManager.
 */
using UnityEngine;
using CYNOVIA.Common.Utils;

public abstract class PrivatePattern
{
	protected Enemy m_Enemy;
	protected bool m_Update;

	public PrivatePattern(Enemy p_Enemy, bool p_Loop)
	{
		m_Enemy = p_Enemy;
	}

	public abstract void PrivateUpdate();

	public virtual void Play()
	{
		m_Update = true;
	}
	
	public virtual void SetState(int p_State)
	{
		
	}
	
	public virtual void SetStateAndData()
	{
		
	}

	protected virtual void EndPrivatePattern()
	{
		m_Update = false;
		m_Enemy.M_States = Enemy_Move_States.IDLE_MOVE;

		// An unparented enemy is reattached at its formation slot's origin.
		if(m_Enemy.m_Trans.parent == null)
		{
			m_Enemy.m_Trans.parent = m_Enemy.FormationTrans;
			m_Enemy.m_Trans.localPosition = Vector3.zero;
		}
		
		NormalSingleton<StageManager>.instance.PrivateObjListContains(m_Enemy);
	}
}

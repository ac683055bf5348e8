using UnityEngine;




/// <summary>
/// Base for boss attack state machines: InitStateMachine stores the boss, and every other member is
/// an empty virtual hook returning 0 or false until a subclass overrides it.
/// </summary>
public class BossAttackState : MonoBehaviour {

	protected Boss m_Boss;

	
	public virtual void InitStateMachine (Boss p_Boss) {

		m_Boss = p_Boss;

	}



	public virtual void ChangeState (int p_EnumIdx) {}

	public virtual int GetState () {return 0;}



	public virtual bool AttackBulletCheck () {return false;}

	public virtual bool AttackWeaponCheck (int p_State) {return false;}



	public virtual void NextPlayList () {}



}

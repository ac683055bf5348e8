/*
 * Base class for small enemies that fly in along a list of points, settle into a formation slot,
 * and may dive at the player or run a private pattern. Movement is a state machine:
 * FSM_MoveRoutine checks m_M_States each frame while m_IsMove is set. The normal sequence is
 * PATTERN_MOVE, then FORMATION_MOVE, then ROTAION_MOVE, then IDLE; pattern events can switch to
 * BODYATTACK_MOVE, and subclasses switch to PRIVATE_MOVE. SetPatternData must run before
 * Start_Pattern because it creates the delay routine. DamageCheck applies hits, Freeze pauses
 * movement and attacks, and Death returns the enemy to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using CYNOVIA.Common.Utils;
using static CYNOVIA.Join.Ingame.SessionRoom;

public class HenchMan : Enemy
{
	

	#region 변수 선언

	float m_PatternSpacingTime;
	float m_PatternDelayTime;
	private int m_CurrntIndex;       //현재 진행하고 있는 Point Idx
	private int m_FormationIdx = 0;  //Formation Idx

	private FormationName m_FormationName; //full formation or Symmetry formation 
	private int m_PatternMoveIdx; //같은 패턴으로 이동하는 적군들 순서 0~
	private int m_PatternCount; //순차적으로 나타나는 적 모임 횟수
	protected int m_PrivateIdx;  //PrivateMove Idx
	protected PrivatePattern m_PrivatePattern; //PrivatePattern

	public List<PatternData> m_PatternData = new List<PatternData>();  //Enemy Move Position List

	System.Collections.IEnumerator m_PatternMoveRoutine;
	float m_Time;
	Vector3 v_vec;
	Vector3 v_vecRelative;
	Vector3 v_LineDirecion;
	Vector3 v_Vel;
	Vector3 v_Dir;
	Vector3 v_TargetVec;
	CYNOVIA.Common.Utils.mm_axf_player_base _z_base;
	CYNOVIA.Common.Utils.mm_axf_collision_bullet mm_Bullet;
	Ingame_Damage_Info m_Damage_Info;
	#endregion

	#region 적들 위치 지정//
	public float m_IdleVecSpace = 1.0f;  //두마리가 붙어 있을때 거리 
	Vector3[] m_IdleVecArr = new Vector3[2];

	/**< 연계 관련 */
	public virtual void SetPatternData(List<PatternData> p_PatternData, int p_PatternCount, int p_PatternIdx, float p_DelayTime)
	{
		m_PatternData = p_PatternData;
		m_CurrntIndex = 0;
		m_PatternCount = p_PatternCount;
		m_PatternMoveIdx = p_PatternIdx;
		m_PatternDelayTime = p_DelayTime * p_PatternIdx;
		m_PatternSpacingTime = p_DelayTime;
		m_PatternMoveRoutine = Start_PatternMove(m_PatternDelayTime);
	}
	public virtual void SetFormationData(FormationName p_FormationName, int p_Idx)
	{
		m_FormationIdx = -1;
		m_FormationName = p_FormationName;
		m_FormationIdx = p_Idx;
	}
	/// <summary>
	/// Ignored after death. Stopping the stored routine first means at most one copy runs at a
	/// time; it needs SetPatternData to have created the routine.
	/// </summary>
	public void Start_Pattern()
	{
		if (State == Enemy_State.DEATH) return;
		if (m_PatternMoveRoutine != null)
			StopCoroutine(m_PatternMoveRoutine);
		StartCoroutine(m_PatternMoveRoutine);
	}
	System.Collections.IEnumerator Start_PatternMove(float p_Time)
	{
		m_Time = 0.0f;
		while (true)
		{
			if (m_IsMove)
			{
				m_Time += Time.deltaTime;
				if (m_Time >= p_Time)
				{
					State = Enemy_State.NORMAL;
					M_States = Enemy_Move_States.PATTERN_MOVE;
					yield break;
				}
			}
			yield return null;
		}
	}
	private System.Collections.IEnumerator Start_Attack(float p_probability, float p_Time)
	{
		yield return null;
	}
	#endregion

	#region Move pattern update
	/// <summary>
	/// Runs every frame until stopped. While m_IsMove is false no state advances; IDLE does
	/// nothing.
	/// </summary>
	protected override System.Collections.IEnumerator FSM_MoveRoutine()
	{
		while (true)
		{
			if (m_IsMove)
			{
				switch (m_M_States)
				{
					case Enemy_Move_States.IDLE:
						break;
					case Enemy_Move_States.PATTERN_MOVE:
						PatternMove();
						break;
					case Enemy_Move_States.FORMATION_MOVE:
						FormationMove();
						break;
					case Enemy_Move_States.BODYATTACK_MOVE:
						BodyAttackMove();
						break;
					case Enemy_Move_States.ROTAION_MOVE:
						RotationMove();
						break;
					case Enemy_Move_States.PRIVATE_MOVE:
						PrivateMove();
						break;
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// 패턴 위치로 이동 
	/// </summary>
	void PatternMove()
	{
		m_RotObj.up = Vector3.Slerp(m_RotObj.up, m_PatternData[m_CurrntIndex].m_Velocity, Time.time);

		// Moves in a straight line toward the next point at m_MoveSpeed units per second, whatever
		// the current facing.
		v_vec = m_PatternData[m_CurrntIndex + 1].m_Position - m_Trans.position;
		m_Trans.position += v_vec.normalized * m_MoveSpeed * Time.deltaTime;

		// The current point is taken into the rotating object's local space. Once its y is
		// negative, the point lies behind the enemy's facing, so it counts as passed and the index
		// advances.
		v_vecRelative = m_RotObj.InverseTransformPoint(m_PatternData[m_CurrntIndex].m_Position);
		v_LineDirecion = m_RotObj.InverseTransformPoint(m_PatternData[m_CurrntIndex + 1].m_Position);
		MoveAni(v_LineDirecion);

		if (v_vecRelative.y < 0)
		{
			m_CurrntIndex++;
			// An event fires only when it differs from the previous point's event, so a run of
			// points sharing one event triggers it once.
			if (m_PatternEvent != m_PatternData[m_CurrntIndex].m_PatternEvent)
			{
				m_PatternEvent = m_PatternData[m_CurrntIndex].m_PatternEvent;
				PatternEventCheck(m_PatternEvent);
			}
			// When no next point remains, the path is finished and the enemy heads for its
			// formation slot, unless the event just started a body attack.
			if (m_CurrntIndex + 1 >= m_PatternData.Count)
			{
				if (m_M_States != Enemy_Move_States.BODYATTACK_MOVE)
				{
					m_M_States = Enemy_Move_States.FORMATION_MOVE;
				}
				return;
			}
		}
	}
	void PatternEventCheck(PatternEvent p_Event)
	{
		switch (p_Event)
		{
			// The dive direction is always computed, but the state only changes when this enemy's
			// attack kind is BODY.
			case PatternEvent.BODY_ATTACK:
				SetBodyAttack();
				if (m_PatternAttack == (int)PatternAttack.BODY)
				{
					M_States = Enemy_Move_States.BODYATTACK_MOVE;
				}
				break;
			case PatternEvent.BULLET_ATTACK:
				if (m_PatternAttack == (int)PatternAttack.BULLET)
				{
					BulletFire(m_PattenProbability);
				}
				break;
		}
	}
	void FormationMove()
	{
		// Heads straight for the slot. It arrives when exactly on it or when the slot falls behind
		// its local y; it then becomes the slot's child at its origin so it follows the formation.
		v_Vel = FormationTrans.position - m_Trans.position;
		m_RotObj.up = Vector3.Slerp(m_RotObj.up, v_Vel.normalized, Time.time);
		m_Trans.position += v_Vel.normalized * m_MoveSpeed * Time.deltaTime;

		v_vecRelative = m_Trans.InverseTransformPoint(FormationTrans.position);
		v_LineDirecion = m_Trans.InverseTransformPoint(FormationTrans.position);
		MoveAni(v_LineDirecion);

		if (v_Vel.sqrMagnitude <= 0.0f || v_vecRelative.y < 0)
		{
			m_Trans.parent = FormationTrans;
			m_Trans.localPosition = Vector3.zero;
			m_M_States = Enemy_Move_States.ROTAION_MOVE;
			m_AnimatorController.Play("Idle");
		}
	}
	float m_RotationSpeed;
	void SetBodyAttack()
	{
		// Turn rate is speed over radius: speed 3 with radius 1.0 gives 3, used as the per-second
		// Slerp rate in BodyAttackMove.
		m_RotationSpeed = m_MoveSpeed / m_BodyAttackRadius;
		v_Dir = Vector3.zero;
		v_TargetVec = Vector3.zero;
		Ship t_Ship = CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.MainShip;
		if (t_Ship == null)
		{
			// With no ship present, the dive aims at the ship's start point instead.
			v_TargetVec = CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_ShipStartPoint.position;
		}
		else
		{
			v_TargetVec = t_Ship.m_Trans.position;
		}
		// The direction is captured once, so the dive does not follow the ship as it moves
		// afterwards.
		m_BodyAttackDir = v_TargetVec - m_Trans.position;
	}
	float m_BodyAttackRadius = 1.0f;
	Vector3 m_BodyAttackDir = Vector3.zero;
	void BodyAttackMove()
	{
		// Turns gradually toward the captured direction and moves along its current facing. Once
		// the renderer is no longer visible, Death runs; since it is off screen, no score or item
		// is given.
		m_RotObj.up = Vector3.Slerp(m_RotObj.up, m_BodyAttackDir.normalized, m_RotationSpeed * Time.deltaTime);
		m_Trans.position += m_RotObj.up * m_MoveSpeed * Time.deltaTime;  //몸통 부딛치기 
		if (!m_Renderer.isVisible)
		{
			Death();
		}
	}
	float m_RTimer = 0.0f;
	float v_Prograss;
	void RotationMove()
	{
		m_RTimer += Time.deltaTime;
		// Progress is total elapsed time over the design rotate time; with a rotate time of 0.5 s
		// it reaches 1 after 0.5 s and the enemy goes IDLE.
		v_Prograss = m_RTimer / CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_RotateMoveTime;
		m_RotObj.up = Vector3.Lerp(m_RotObj.up, Vector3.up, v_Prograss);
		if (v_Prograss >= 1.0f)
			m_M_States = Enemy_Move_States.IDLE;
	}
	void MoveAni(Vector3 p_Dir)
	{
		// A target to the local right plays Rotation_L, one to the left plays Rotation_R, and one
		// straight ahead plays Idle.
		if (p_Dir.x > 0)
		{
			m_AnimatorController.Play("Rotation_L");
		}
		else if (p_Dir.x < 0)
		{
			m_AnimatorController.Play("Rotation_R");
		}
		else
		{
			m_AnimatorController.Play("Idle");
		}
	}


	#endregion

	#region PrivatePattern
	//idx를 받아서 해당되는 Pattern 실행
	protected virtual void SetPrivatePattern(int p_PatternIdx)
	{
		// Subclasses call this first so m_PrivateIdx restarts at 0 before they build a new
		// pattern.
		m_PrivateIdx = 0;
	}
	//데이터 세팅하기
	/**
	 * @brief	private패턴에서 사용하는 데이터들.
	 * @details	각 private 패턴 클래스 생성자에서 사용하는 함수입니다.
	 * @image html Ingame.PrivateData.jpg
	 */
	public void SetPrivatePatternData(PrivateAction p_Pattern)
	{
	}

	public void PlayPrivatePattern()
	{
		// Detaches from the formation slot so the pattern moves the enemy on its own.
		// m_PrivatePattern must already be set by the subclass.
		m_Trans.parent = null;
		DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_enemy_moving);
		m_PrivatePattern.Play();
	}
	#endregion

	#region 발사 디자인 설정

	/// <summary>
	/// 발사 재시도 루틴
	/// </summary>
	/// <param name="p_DelayT"></param>
	/// <param name="p_Probability"></param>
	/// <returns></returns>
	protected override System.Collections.IEnumerator _AttackRoutine(float p_DelayT, int p_Probability = 0)
	{
		while (true)
		{
			// Checks the fire condition every p_DelayT seconds and fires with p_Probability when
			// it holds; it loops until the routine is stopped.
			if (BulletFireCondition())
			{
				BulletFire(p_Probability);
			}
			yield return Yielders.Get(p_DelayT);
		}
	}
	#endregion


	#region 피격 정의//

	void DamageCheck(Ingame_Damage_Info p_Info)
	{
		// Hits count only while the enemy is on screen and its state is not NONE. At zero or less
		// HP it dies with the hit's body index; otherwise it plays the hit sound and flash.
		if (m_Renderer.isVisible && State != Enemy_State.NONE)
		{
			m_HP -= p_Info.m_Damage;
			if (m_HP <= 0)
			{
				Death(p_Info.m_Body);
			}
			else
			{
				DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_enemy_hit);
				DamageEffect();
			}
		}
	}
	#endregion

	#region freeze 정의//
	/// <summary>
	/// 아이템으로 인한 잠시동안 객체 일시정지
	/// freeze 종료 혹은 시간이 지나면 다시 재생
	/// </summary>
	/// <param name="p_Freeze">멈출지 재생할지 판단</param>
	/// <param name="p_Time">효과 지속시간</param> 
	public override void Freeze(bool p_Freeze, float p_Time)
	{
		// Dead enemies are ignored. Freezing clears m_IsMove, which halts both the move loop and
		// the start delay, pauses animation, and stops the attack routine if attacking. Unfreezing
		// restores each of these.
		if (State != Enemy_State.DEATH)
		{
			if (p_Freeze)
			{
				m_IsMove = false;
				FreezeEffect(p_Time);
				m_AnimatorController.Pause(p_Freeze);
				if (A_States == Enemy_Attack_States.ATTACK)
				{
					StopAttackRoutine();
				}
			}
			else
			{
				m_IsMove = true;
				m_AnimatorController.Pause(p_Freeze);
				if (A_States == Enemy_Attack_States.ATTACK)
				{
					AttackRoutine();
				}
			}
		}
	}
	/// <summary>
	/// Effect 동안 색상 변경 
	/// </summary>
	/// <param name="p_Time"></param>
	System.Collections.IEnumerator m_FreezeEffectRoutine;
	void FreezeEffect(float p_Time)
	{
		// Any running freeze flash is stopped first, so a new freeze restarts the timer rather
		// than running two flashes.
		if (m_FreezeEffectRoutine != null)
		{
			StopCoroutine(m_FreezeEffectRoutine);
			m_FreezeEffectRoutine = null;
		}
		m_FreezeEffectRoutine = _FreezeEffect(p_Time);
		StartCoroutine(m_FreezeEffectRoutine);
	}
	System.Collections.IEnumerator _FreezeEffect(float p_Time)
	{
		float m_Timer = 0.0f;
		while (true)
		{
			m_Timer += Time.deltaTime;
			float v_Prograss = m_Timer / p_Time;

			v_Color = m_Renderer.material.GetColor("_MultColor");
			// The colour swings white to black and back every two seconds of game time,
			// independent of p_Time. When p_Time has passed, it is set to colorEnd.
			v_Color = Color.Lerp(colorStart, colorEnd, Mathf.PingPong(Time.time, 1.0f));
			m_Renderer.material.SetColor("_MultColor", v_Color);
			if (v_Prograss >= 1.0f)
			{
				m_Renderer.material.SetColor("_MultColor", colorEnd);
				yield break;
			}
			yield return null;
		}
	}


	#endregion


	/// <summary>
	/// 피격시 적 색상 변경 
	/// </summary>
	/// <param name="p_Time"></param>
	/// <returns></returns>
	System.Collections.IEnumerator m_DamageRoutine;
	void DamageEffect()
	{
		// A new hit restarts the flash from the beginning, using the hit effect time from the
		// design values.
		if (m_DamageRoutine != null)
			StopCoroutine(m_DamageRoutine);
		m_DamageRoutine = _DamageEffect(CYNOVIA.Common.Utils.NormalSingleton<GallgEnemyDesign>.instance.m_EnemyDesign.m_HitEffectTime);
		StartCoroutine(m_DamageRoutine);
	}
	Color colorStart = Color.white;
	Color colorEnd = Color.black;
	Color v_Color;
	IEnumerator _DamageEffect(float p_Time)
	{
		float m_Timer = 0.0f;
		while (true)
		{
			m_Timer += Time.deltaTime;
			float t_Prograss = m_Timer / p_Time;

			v_Color = m_Renderer.material.GetColor("_MultColor");
			// Fades from colorStart to colorEnd over p_Time; for example, with 0.2 s the colour is
			// halfway at 0.1 s.
			v_Color = Color.Lerp(colorStart, colorEnd, t_Prograss);
			m_Renderer.material.SetColor("_MultColor", v_Color);
			if (t_Prograss >= 1.0f)
			{
				yield break;
			}
			yield return null;
		}
	}

	#region Death

	public override void Death(int p_Body = 0)
	{
		// Item drop, explosion, score, kill count and sound happen only when the enemy is on
		// screen. Enemies that die off screen, such as after a dive, still get removed and pooled
		// below.
		if (m_Renderer.isVisible)
		{
			CYNOVIA.Common.Utils.NormalSingleton<InGameItemManager>.instance.GetIngameItem(m_Enemy_Info.Index, m_Trans);
			m_Effect = CYNOVIA.Common.Utils.NormalSingleton<EffectPoolManager>.instance.Get_pool_object(m_ExplosionEffectName);
			m_Effect.EffectStart(m_Trans, false);
			GetScore();
			CYNOVIA.Common.Utils.DontDestroySingleton<InGameDataManager>.instance.EnemyDeath_accumulateCount(m_Enemy_Info);
			CYNOVIA.Common.Utils.DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_enemy_explosion);

			
		}
		// State and m_IsMove are set first so routines that check them stop. The enemy is then
		// taken out of the stage list and pooled, and the private pattern and move routine are
		// cleared.
		State = Enemy_State.DEATH;
		m_IsMove = false;
		NormalSingleton<StageManager>.instance.EnemyListOut(this);
		NormalSingleton<EnemyPoolManager>.instance.Relese_Pool_Object(m_Trans.name, this);
		m_PrivatePattern = null;

		if (m_MoveRoutine != null)
		{
			StopCoroutine(m_MoveRoutine);
			m_MoveRoutine = null;
		}
		M_States = Enemy_Move_States.NONE;
	}
	#endregion

	public override void ClearBulletTarget()
	{
		// Each entry is cast with as. The SetEnemyBullet methods shown add only
		// UbhLinearLockOnShot instances, so every shooter loses its lock-on target.
		for (int i = 0; i < m_BulletList.Count; i++)
		{
			UbhLinearLockOnShot t_Bullet = m_BulletList[i] as UbhLinearLockOnShot;
			t_Bullet._TargetTransform = null;
		}
	}


}

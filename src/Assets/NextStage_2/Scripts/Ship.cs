/*
 * Runs the player ship's life cycle. Assigning the ShipState property calls SetPlayState, which
 * starts or stops firing and movement and launches the hit, catch and destruction sequences.
 * Update fires each bullet tube on its own timer while m_PlayShot is set. Hit messages come
 * through the MessageManager receiver that OnEnable registers and OnDisable removes. DamageCheck
 * either knocks off attached parts or destroys the ship and returns it to the pool. Coroutines run
 * the power-shot timeout, the hit shake, the drift into a catch, the union with parts and the warp
 * height change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CYNOVIA.Common.Utils;

public class Ship : MonoBehaviour
{
	/// <summary>
	/// Lazily caches transform; Awake and OnEnable fill the cache too, so the null branch only runs
	/// if this is read before Awake.
	/// </summary>
	public Transform m_Trans {
		get {
			if (m_Transform == null) {
				m_Transform = transform;
			}
			return m_Transform;
		}
	}
	private Transform m_Transform;
	public GameObject m_GO {
		get {
			if (m_Gameobject == null) {
				m_Gameobject = gameObject;
			}
			return m_Gameobject;
		}
	}
	private GameObject m_Gameobject;
	
	//총알 발사 포인트
	public Transform[] m_BulletPoint;
	//파츠 총알 발사 포인트
	public Transform[] m_PartBulletPoint;
	
	//우주선 상태
	private ShipState m_ShipState;
	/// <summary>
	/// Write-only: forwards the value straight to the controller, which Awake looks up, so setting
	/// it earlier has no controller to reach.
	/// </summary>
	public float m_MoveSpeed {
		set {
			m_ShipController.SetMoveSpeed(value);
		}
	}
	/// <summary>
	/// Setting this property runs SetPlayState for the new value. Code that writes m_ShipState
	/// directly (PlayShip, StartUnion, HitRoutine) changes the state without those side effects.
	/// </summary>
	public ShipState ShipState {
		get {
			return m_ShipState;
		}
		set {
			m_ShipState = value;
			SetPlayState(m_ShipState);
		}
	}
	//체력
	public float m_HP;
	
	//파워 단계
	public int m_UpgradeLV;
	
	//우주선 컨트롤러
	private ShipController m_ShipController;
	public ShipController ShipController {
		get {
			return m_ShipController;
		}
	}
	
	//우주선 슛 온오프 관리
	private bool m_PlayShot;
	
	//파츠가 부착 될 곳의 포인트
	public Transform[] m_PartsPoints;
	//메인 우주선 엔진 이펙트 포인트
	public GameObject[] m_MainEnginePoints;
	//파츠 엔진 이펙트 포인트
	public GameObject[] m_PartsEnginePoints;
	//도우미가 타게 될 포인트
	public Transform m_HelperPoint;
	//도우미 어써시스턴트 포인트
	public Transform[] m_Assitant_MachinePoints;
	//쉴드 장착 포인트
	public Transform m_ShieldPoint;
	//각 단계별 사망 이펙트 이름
	public virtual string m_ExplosionEffectName {
		get {
			return "Fx_Explosion_P";
		}
	}
	//파츠 오브젝트 이름
	public virtual string m_PartsObjName {
		get {
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Set by ShipCollision when a web hits the ship; CatchMoveRoutine casts it to Bugking.
	/// </summary>
	public Enemy m_CatchedEnemy;
	private IEnumerator m_CatchMoveRoutine;
	
	//보조 기계
	public Assistant_Machine[] m_AssistantMachineArr;
	
	//우주선 콜리전
	private ShipCollision m_ShipCollision;
	
	//우주선 유니온 파츠
	private ShipParts m_ShipParts;
	public ShipParts ShipParts {
		get {
			return m_ShipParts;
		}
		set {
			m_ShipParts = value;
		}
	}
	//우주선 유니온 상태
	public ShipUnionState m_ShipUnionState = ShipUnionState.Normal;
	//쉴드
	[HideInInspector]
	public Shield m_Shield;
	//화로 주파수
	[HideInInspector]
	public LaserBeam m_LaserBeam;
	//슈퍼워프 이펙트
	public GameObject m_SuperWarpEffect;
	//유니온 이펙트
	public GameObject m_UnionEffect;
	
	//총알 발사 튜브
	protected List<BulletTriggerClass> m_BulletList = new List<BulletTriggerClass>();
	//파츠 총알 발사 튜브
	protected List<BulletTriggerClass> m_PartsBulletList = new List<BulletTriggerClass>();
	//우주선 보조충이펙트 -> 슈퍼워프 끝나면 사라지기 떄문에 체크 목록
	[HideInInspector]
	public List<EffectSystem> m_ItemEffectList = new List<EffectSystem>();

	//콜라이더
	private Collider m_Collider;

	//파워 총알
	private UbhBaseShot m_PowerBulletShot;
	//파워 아이템 루틴
	private IEnumerator m_PowerBulletRoutine;
	/// <summary>
	/// Seconds elapsed in the current power shot; PowerShotItemRoutine resets it on every start.
	/// </summary>
	private float m_PowerItemTimer;

	/// <summary>
	/// Overwritten by _SuperWarpMove from the design data before it is read.
	/// </summary>
	private float m_WarpMoveTime = 3.0f;
	/// <summary>
	/// Caches components and links the controller back to this ship; OnEnable relies on the
	/// m_Collider found here.
	/// </summary>
	void Awake()
	{
		m_Transform = this.transform;
		m_Gameobject = this.gameObject;
		m_ShipController = this.GetComponent<ShipController>();
		m_ShipCollision = this.GetComponent<ShipCollision>();
		m_ShipController.Ship = this;
		m_Collider = this.GetComponent<Collider>();
	}
	/// <summary>
	/// Runs on each activation, including reuse from the pool. It hides the warp and union effects,
	/// re-enables the collider that a catch turns off, and registers for messages.
	/// </summary>
	void OnEnable()
	{
		m_Transform = transform;
		m_Gameobject = gameObject;
		SuperWarpOnOff(false);
		UnionEffectActive(false);
		m_Collider.enabled = true;
		InitMessageManager();
	}
	
	void OnDisable()
	{
		// Unregistering here keeps an inactive pooled ship from handling hit messages.
		RemoveMessageManager();
	}
	//우주선 활성화
	public void PlayShip()
	{
		// Writes the field rather than the property, because the property's Play case would call
		// back into PlayShip.
		m_ShipState = ShipState.Play;
		PlayShot(true);
		m_ShipController.MoveState = ShipMoveState.PlayerMove;
		m_ShipController.PlayMove(true);
	}
	//우주선 비활성화
	public void StopShip()
	{
		// Stops firing and movement but leaves the state unchanged.
		PlayShot(false);
		m_ShipController.PlayMove(false);
	}
	//우주선 발사 온오프
	private void PlayShot(bool p_Shot)
	{
		// Enabling only sets the flag and starts the assistants; the tubes resume in Update from
		// whatever timer values they hold.
		if (p_Shot) {
			m_PlayShot = true;
			if (m_AssistantMachineArr != null) {
				for (int i = 0; i < m_AssistantMachineArr.Length; i++) {
					m_AssistantMachineArr[i].PlayAssistant(true);
				}
			}
		} else {
			m_PlayShot = false;
			for (int i = 0; i < m_BulletList.Count; i++) {
				// Setting the timer equal to the interval makes the tube fire on the first Update
				// after shooting resumes, instead of waiting a full interval.
				m_BulletList[i].m_BulletTriggerTimer = m_BulletList[i].m_BulletTriggerSpeed;
				m_BulletList[i].m_BulletTrigger.StopShotRoutine();
			}
			// Part tubes are only touched while parts are attached, matching Update.
			if (m_ShipParts != null) {
				for (int i = 0; i < m_PartsBulletList.Count; i++) {
					m_PartsBulletList[i].m_BulletTriggerTimer = m_PartsBulletList[i].m_BulletTriggerSpeed;
					m_PartsBulletList[i].m_BulletTrigger.StopShotRoutine();
				}
			}
			if (m_AssistantMachineArr != null) {
				for (int i = 0; i < m_AssistantMachineArr.Length; i++) {
					m_AssistantMachineArr[i].PlayAssistant(false);
				}
			}
		}
	}
	//우주선 총알 설정
	public virtual void SetShipBullet()
	{
		// Returns every tube's trigger to the bullet pool under its name and empties both lists.
		// This base version adds nothing back, so a subclass must refill the lists for the ship to
		// fire.
		for (int i = 0; i < m_BulletList.Count; i++) {
			if (m_BulletList[i] != null) {
				m_BulletList[i].m_BulletTriggerSpeed = 0.0f;
				m_BulletList[i].m_BulletTriggerTimer = 0.0f;
				NormalSingleton<BulletPoolManager>.instance.Relese_Pool_Object(m_BulletList[i].m_BulletTrigger.name,m_BulletList[i].m_BulletTrigger);
			}
		}
		m_BulletList.Clear();
		for (int i = 0; i < m_PartsBulletList.Count; i++) {
			if (m_PartsBulletList[i] != null) {
				m_PartsBulletList[i].m_BulletTriggerSpeed = 0.0f;
				m_PartsBulletList[i].m_BulletTriggerTimer = 0.0f;
				NormalSingleton<BulletPoolManager>.instance.Relese_Pool_Object(m_PartsBulletList[i].m_BulletTrigger.name,m_PartsBulletList[i].m_BulletTrigger);
			}
		}
		m_PartsBulletList.Clear();

	}
	//파워서틈 아이템
	public void SetPowerBulletItem(bool p_Active, float p_Time = 0)
	{
		// When active, normal firing stops and one pooled cannon shot, parented at the first
		// bullet point, fires until p_Time elapses. Calling again while it runs stops the old
		// timer and restarts it.
		if (p_Active) {
			PlayShot(false);
			// The cannon is fetched only once and then reused on later pickups until it is
			// released.
			if (m_PowerBulletShot == null) {
				m_PowerBulletShot = NormalSingleton<BulletPoolManager>.instance.Get_pool_object("BulletItem_Canon");
				m_PowerBulletShot.transform.parent = m_BulletPoint[0];
				m_PowerBulletShot.transform.localPosition = Vector3.zero;
			}
			if (m_PowerBulletRoutine != null) {
				StopCoroutine(m_PowerBulletRoutine);
				m_PowerBulletShot.StopShotRoutine();
			}
			m_PowerBulletShot.Shot(15, 0);
			m_PowerBulletRoutine = PowerShotItemRoutine(p_Time);
			StartCoroutine(m_PowerBulletRoutine);
		} else {
			// When inactive, the cannon goes back to the pool and normal firing resumes.
			// PowerShotItemRoutine calls this when the time runs out.
			if (m_PowerBulletShot != null) {
				m_PowerBulletShot.StopShotRoutine();
				NormalSingleton<BulletPoolManager>.instance.Relese_Pool_Object("BulletItem_Canon", m_PowerBulletShot);
				m_PowerBulletShot = null;
			}
			PlayShot(true);
		}
	}
	//파워샷 아이템 획득 중단
	public void StopPowerItem()
	{
		// Unlike SetPowerBulletItem(false), this does not resume normal firing, and it also stops
		// the timer coroutine. Union and cleanup use it.
		if (m_PowerBulletShot != null) {
			m_PowerBulletShot.StopShotRoutine();
			NormalSingleton<BulletPoolManager>.instance.Relese_Pool_Object("BulletItem_Canon", m_PowerBulletShot);
			m_PowerBulletShot = null;
		}
		if (m_PowerBulletRoutine != null) {
			StopCoroutine(m_PowerBulletRoutine);
			m_PowerBulletRoutine = null;
		}
	}
	//파워 아이템 루틴
	IEnumerator PowerShotItemRoutine(float p_Time)
	{
		// Example: with p_Time 5 the routine ends on the first frame where the summed delta passes
		// 5 seconds; with p_Time 0 it ends on the first frame.
		m_PowerItemTimer = 0;
		while (true) {
			m_PowerItemTimer += Time.deltaTime;
			if (m_PowerItemTimer > p_Time) {
				SetPowerBulletItem(false);
				yield break;
			}
			yield return null;
		}
	}
	//우주선 보조 기계 유니온 작업
	public void SetUnionAssitant(Assistant_Machine[] p_AssistantMachineArr)
	{
		// Machine i is parented to m_Assitant_MachinePoints[i], so the points array needs at least
		// as many entries as the array passed in.
		m_AssistantMachineArr = p_AssistantMachineArr;
		for (int i = 0; i < m_AssistantMachineArr.Length; i++) {
			m_AssistantMachineArr[i].m_Trans.parent = m_Assitant_MachinePoints[i];
			m_AssistantMachineArr[i].m_Trans.localPosition = Vector3.zero;
		}
	}
	//보조 기계 분리
	public void UnSetUnionAssitant()
	{
		// Detaches and stops the machines but keeps the array reference, so later PlayShot and
		// WingEngineActive calls still reach them.
		if (m_AssistantMachineArr == null) {
			return;
		}
		for (int i = 0; i < m_AssistantMachineArr.Length; i++) {
			m_AssistantMachineArr[i].m_Trans.parent = null;
			m_AssistantMachineArr[i].PlayAssistant(false);
			// This notification is sent once per machine, inside the loop.
			NormalSingleton<InGameManager>.instance.AssistansMachoneMove(false);
		}
	}

    /// <summary>
    /// Each tube adds frame time to its own timer, fires when the timer reaches its interval, then
    /// restarts from zero. Example: an interval of 0.2 fires about five times a second at any frame
    /// rate.
    /// </summary>
    void Update()
	{
		if (m_PlayShot) {
			for (int i = 0; i < m_BulletList.Count; i++) {
				m_BulletList[i].m_BulletTriggerTimer += Time.deltaTime;
				if (m_BulletList[i].m_BulletTriggerTimer >= m_BulletList[i].m_BulletTriggerSpeed) {
					m_BulletList[i].m_BulletTrigger.Shot(m_BulletList[i].m_BulletTrigger.m_Power,m_BulletList[i].m_BulletTrigger.m_Penetration);
					m_BulletList[i].m_BulletTriggerTimer = 0.0f;
				}
			}
			// Part tubes fire only while parts are attached.
			if(m_ShipParts!=null){
				for (int i = 0; i < m_PartsBulletList.Count; i++) {
					m_PartsBulletList[i].m_BulletTriggerTimer += Time.deltaTime;
					if (m_PartsBulletList[i].m_BulletTriggerTimer >= m_PartsBulletList[i].m_BulletTriggerSpeed) {
						m_PartsBulletList[i].m_BulletTrigger.Shot(m_PartsBulletList[i].m_BulletTrigger.m_Power,m_PartsBulletList[i].m_BulletTrigger.m_Penetration);
						m_PartsBulletList[i].m_BulletTriggerTimer = 0.0f;
					}
				}
			}
		}
	}
	//우주선 상태가 변경 된 후 사전 작업
	private void SetPlayState(ShipState p_State)
	{
		// Reached only through the ShipState setter.
		switch (p_State) {
		case ShipState.PlayReady:
			break;
		case ShipState.Play:
			PlayShip();
			break;
		case ShipState.Hit:
			StopShip();
			// The hit shake lasts the design data's assistant-machine move time.
			StartCoroutine(HitRoutine(NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_AssistantMachineMoveTime));
			break;
		case ShipState.Unbeatable:
			break;
		// SuperWarp keeps player steering but stops firing; DamageCheck ignores hits in this
		// state.
		case ShipState.SuperWarp:
			PlayShot(false);
			m_ShipController.MoveState = ShipMoveState.PlayerMove;
			m_ShipController.PlayMove(true);
			break;
		case ShipState.Catched:
			// On a catch, the ship stops firing and moving and drops its message receiver,
			// assistants, tags, main engines and collider. It flags the stage as caught and leaves
			// the game manager before drifting to the captor.
			StopShip();
			RemoveMessageManager();
			UnSetUnionAssitant();
			m_Gameobject.tag = "Untagged";
			m_SuperWarpEffect.tag = "Untagged";
			MainEngineActive(false);
			m_Collider.enabled = false;
			NormalSingleton<StageManager>.instance.m_IsCatched = true;
			NormalSingleton<StageManager>.instance.EnemyClearTarget();
			NormalSingleton<InGameManager>.instance.RemoveMainShip();
			// Releases the shield, laser, item effects and power shot before the drift starts.
			DestroyCheck();
			m_CatchMoveRoutine = CatchMoveRoutine();
			StartCoroutine(m_CatchMoveRoutine);
			break;
		case ShipState.Destroy:
			StopShip();
			break;
		}
	}
	//메인 엔진 온오프
	public void MainEngineActive(bool p_Active)
	{
		for (int i = 0; i < m_MainEnginePoints.Length; i++) {
			m_MainEnginePoints[i].SetActive(p_Active);
		}
	}
	//쉽 파츠 온오프
	public void PartsEngineActive(bool p_Active)
	{
		for (int i = 0; i < m_PartsEnginePoints.Length; i++) {
			m_PartsEnginePoints[i].SetActive(p_Active);
		}
	}
	//윙 보조엔진
	public void WingEngineActive(bool p_Active)
	{
		if (m_AssistantMachineArr != null) {
			for (int i = 0; i < m_AssistantMachineArr.Length; i++) {
				m_AssistantMachineArr[i].m_EngineObject.SetActive(p_Active);
			}
		}
	}
	//캐치된 상태로 이동
	IEnumerator CatchMoveRoutine()
	{
		// Progress is elapsed time over the design move time. Because Lerp starts from the current
		// position every frame, the ship eases in toward the catch point and lands on it once
		// progress reaches 1. Example: with a time of 2, at 1 second each frame covers half of the
		// remaining gap.
		float m_Time = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipSpiderMoveTime;
		float v_Prograss = 0.0f;
		float m_TimerTest = 0.0f;
		// m_CatchedEnemy must be a Bugking for the catch point to be reached.
		Bugking v_BugKing = m_CatchedEnemy as Bugking; 
		DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_enemy_web_moving);
		while (true) {
			m_TimerTest += Time.deltaTime;
			v_Prograss = m_TimerTest / m_Time;
			m_Trans.position = Vector3.Lerp(m_Trans.position,v_BugKing.m_CatchPoint.position,v_Prograss);
			if (v_Prograss>=1.0f) {
				// On arrival, the controller follows the enemy in CatchMove mode and the game
				// manager is told the player was caught.
				m_ShipController.TargetTrans = m_CatchedEnemy.m_Trans;
				m_ShipController.MoveState = ShipMoveState.CatchMove;
				v_BugKing.CatchShip(this);
				NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_player_catched, null);
				yield break;
			}

			yield return null;
		}
	}
	//순간 무적 상태
	IEnumerator UnbeatableAction()
	{
		float v_Prograss = 0.0f;
		float m_TimerTest = 0.0f;
		while (true) {
			m_TimerTest += Time.deltaTime;
			v_Prograss = m_TimerTest / 1.0f;
			if (v_Prograss >= 1.0f) {
				yield break;
			}
			yield return null;
		}
	}
	//메세지 매니저 등록
	private void InitMessageManager()
	{
		// Listens for two message kinds, but the handler acts only on player-hit.
		DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_Enum, 
		                                                          e_message_manager.e_message_inside_axf_ingame_enemy_henchmanattack,
		                                                          e_message_manager.e_message_inside_axf_ingame_player_hit);
	}
	//메세지 매니저 해제
	private void RemoveMessageManager()
	{
		// Removes this handler from every message it was registered for.
		MessageManager.SAFE_RemoveAllReceiver(MessageHandler_Enum);
	}
	//메세지 핸들러
	private void MessageHandler_Enum(e_message_manager p_Msg, object p_param)
	{
		// Handles only payloads of type mm_axf_player_base whose seq is 0; null or other payloads
		// are ignored.
		mm_axf_player_base m_param = p_param as mm_axf_player_base;
		if (m_param == null) {
			return;
		}
		else if (m_param.seq != 0)
			{
				return;
			}
			else if (p_Msg == e_message_manager.e_message_inside_axf_ingame_player_hit) {
			DamageCheck();
		}
	}
	//대미지 판정
	private void DamageCheck()
	{
		// Hits are ignored while Unbeatable or in SuperWarp.
		if (m_ShipState != ShipState.Unbeatable && m_ShipState != ShipState.SuperWarp) {
			//조각이 남아있으면 유니온 해제
			if (m_ShipParts != null) {
				// With parts attached, a hit costs the parts: they detach and break apart, the
				// parts engines turn off, and the Hit state plays a shake during which the ship is
				// unbeatable.
				EffectSystem v_Effect = NormalSingleton<EffectPoolManager>.instance.Get_pool_object(m_ExplosionEffectName);
				v_Effect.EffectStart(transform,true);
				m_ShipUnionState = ShipUnionState.Normal;
				m_ShipParts.transform.parent = null;
				m_ShipParts.PartsBreakupAction();
				PartsEngineActive(false);
				m_ShipParts = null;
				// Assigned through the property so SetPlayState's Hit case runs.
				ShipState = ShipState.Hit;
			}
			//없으면 죽는다.
			else {
				// Without parts the ship is destroyed: assistants detach, an explosion plays at
				// its position, it leaves the game manager, it returns to the pool, and a
				// player-dead message is sent.
				UnSetUnionAssitant();
				EffectSystem v_Effect = NormalSingleton<EffectPoolManager>.instance.Get_pool_object(m_ExplosionEffectName);
				NormalSingleton<InGameManager>.instance.RemoveMainShip();
				DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_explosion);
				v_Effect.EffectStart(m_Trans.position);
				StopShip();
				Destroy();
				NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_player_dead, null);
			}
		}
	}
	//우주선 파괴
	protected virtual void Destroy()
	{
		// Clears player bullets and stops every coroutine on this ship, including the power and
		// hit routines, before cleanup and return to the player pool under its transform name.
		NormalSingleton<StageManager>.instance.PlayerBulletClear();
		StopAllCoroutines();
		DestroyCheck();
		NormalSingleton<PlayerPoolManager>.instance.Relese_Pool_Object(m_Trans.name,this);
	}
	//우주선 데이터 초기화
	void DestroyCheck()
	{
		//실드 해제
		if (m_Shield != null) {
			m_Shield.ShieldDestroy();
			m_Shield = null;
		}
		//레이저 해제
		if (m_LaserBeam!=null) {
			NormalSingleton<BombPoolManager>.instance.Relese_Pool_Object(m_LaserBeam.name,m_LaserBeam);
			m_LaserBeam = null;
		}
		//남아있는 이펙트 해제
		for (int i = 0; i < m_ItemEffectList.Count; i++) {
			if (m_ItemEffectList[i] != null) {
				NormalSingleton<EffectPoolManager>.instance.Relese_Pool_Object(m_ItemEffectList[i].name,m_ItemEffectList[i]);
			}
		}
		m_ItemEffectList.Clear();
		//파워 해제
		StopPowerItem();

		// Sends a stage-pause UI message; this runs on both catch and destruction.
		NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_pause, null);
	}
	/**************************
	 * 파츠 유니온 처리 시작
	 **************************/
	
	//파츠 유니온 시작 메서드 -> 코루틴 처리 ->
	public void StartUnion(ShipParts p_ShipParts)
	{
		// Firing and the power shot stop, and the state is set to Unbeatable directly without
		// SetPlayState, so hits are ignored until UnionRoutine sets Play.
		StopShip();
		StopPowerItem();
		m_ShipParts = p_ShipParts;
		m_ShipState = ShipState.Unbeatable;
		m_ShipUnionState = ShipUnionState.UnionAction;
		// Clears any roll tilt so the parts line up with the ship during the union.
		m_ShipController.m_RollObj.localRotation = Quaternion.identity;
		
		DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_combination);
		StartCoroutine(UnionRoutine(p_ShipParts));
	}
	
	//실드 등록
	public void SetShield(Shield p_Shield)
	{
		m_Shield = p_Shield;
	}

	/**************************
	 * 코루틴 처리
	 **************************/
	
	//대미지 받았을 때 처리
	IEnumerator HitRoutine(float p_Time)
	{
		// Written directly so the setter is not re-entered. The setter call to Play at the end
		// restarts firing and movement through PlayShip.
		m_ShipState = ShipState.Unbeatable;
		float v_Timer = 0.0f;
		while (v_Timer < p_Time) {
			v_Timer += Time.deltaTime;
			Vector3 v_Pos = m_Trans.position;
			// Jitters x by up to 0.25 units each frame; the offsets accumulate rather than
			// returning to the start position.
			v_Pos.x = v_Pos.x + Random.insideUnitCircle.x * 0.25f;
			m_Trans.position = v_Pos;
			yield return Yielders.EndOfFrame;
		}
		ShipState = ShipState.Play;
	}
	//파츠와 유니온 처리
	IEnumerator UnionRoutine(ShipParts p_Parts)
	{
		float m_Timer = 0.0f;
		float v_Prograss = 0.0f;
		// Phase durations: index 0 for the parts gathering near the ship, index 1 for the parts
		// moving onto their attach points.
		float[] m_UnionTimeArr = {NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipPartsFollowMoveTime,NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipPartsUnionTime};
		p_Parts.PartsEffectActive(true);
		//파츠 따라옴
		m_Timer = 0.0f;
		v_Prograss = 0.0f;
		while (v_Prograss < 1.0f) {
			m_Timer += Time.deltaTime;
			v_Prograss = m_Timer / m_UnionTimeArr[0];
			for (int i = 0; i < p_Parts.m_PartsArr.Length; i++) {
				Vector3 v_Pos = p_Parts.m_PartsArr[i].m_Parts.transform.position;
				// Each part eases from its current position toward the ship's position plus its
				// start vector scaled by the start distance.
				v_Pos.x = TweenMath.EaseInQuint(v_Pos.x, m_Trans.position.x + p_Parts.m_PartsStartVec[i].x * p_Parts.m_StartDistince, v_Prograss); 
				v_Pos.y = TweenMath.EaseInQuint(v_Pos.y, m_Trans.position.y + p_Parts.m_PartsStartVec[i].y * p_Parts.m_StartDistince, v_Prograss);
				p_Parts.m_PartsArr[i].m_Parts.transform.position = v_Pos;
			}
			yield return null;
		}
		//파츠와 유니온 처리
		v_Prograss = 0.0f;
		m_Timer = 0.0f;
		
		UnionEffectActive(true);
		
		// Uses <= so the loop keeps running until progress passes 1. Example: with a union time of
		// 0.5, the last frame is the first one whose elapsed time exceeds 0.5.
		while (v_Prograss <= 1.0f) {
			m_Timer += Time.deltaTime;
			v_Prograss = m_Timer / m_UnionTimeArr[1];
			for (int i = 0; i < p_Parts.m_PartsArr.Length; i++) {
				Vector3 v_Pos = p_Parts.m_PartsArr[i].m_Parts.transform.position;
				// Part i targets m_PartsPoints[i], so there must be at least as many attach points
				// as parts.
				v_Pos.x = TweenMath.EaseInQuint(v_Pos.x, m_PartsPoints[i].position.x, v_Prograss); 
				v_Pos.y = TweenMath.EaseInQuint(v_Pos.y, m_PartsPoints[i].position.y, v_Prograss);
				p_Parts.m_PartsArr[i].m_Parts.transform.position = v_Pos;
				if (v_Prograss <= 1.0f) {
					// Each part is parented to its attach point during the move.
					p_Parts.m_PartsArr[i].m_Parts.transform.parent = m_PartsPoints[i];
				}
			}
			yield return null;
		}
		// m_ShipParts is the same object as p_Parts, set by StartUnion before this routine starts.
		m_ShipParts.transform.parent = m_Trans;
		m_ShipParts.transform.localPosition = Vector3.zero;
		m_ShipParts.PartsEffectActive(false);
		v_Prograss = 0.0f;
		m_Timer = 0.0f;
		yield return Yielders.EndOfFrame;
		PartsEngineActive(true);
		// Setting Play through the property restarts firing and movement. The union count is then
		// reported and the stage routine continues.
		ShipState = ShipState.Play;
		m_ShipUnionState = ShipUnionState.Union;
		DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ship_union_accumulatecount, null);
		NormalSingleton<InGameManager>.instance.StageRoutine();
		yield return null;
	}
	/**************************
	 * 슈퍼워프 시작
	 **************************/
	//슈퍼워프 시작 지점으로 이동
	public void SuperWarpMove(bool p_Start)
	{
		// Each call starts a new coroutine; nothing here stops an earlier one.
		StartCoroutine(_SuperWarpMove(p_Start));
	}
	IEnumerator _SuperWarpMove(bool p_Start)
	{
		float v_Timer = 0.0f;
		float v_Prograss = 0.0f;
		float v_Height = 0.0f;
		// Starting rises to the design warp height; ending goes to a height of -6.
		if (p_Start) {
			m_WarpMoveTime = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipWarpPointStartTime;
			v_Height = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipWarpPointHeight;
		}
		else {
			m_WarpMoveTime = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipWarpPointEndTime;
			v_Height = -6.0f;
		}
		Vector3 v_Pos = m_Trans.position;
		while (v_Prograss < 1.0f) {
			v_Timer += Time.deltaTime;
			v_Prograss = v_Timer / m_WarpMoveTime;
			// Only the local copy of y is eased. The result goes to the controller's m_ShipHeight;
			// this routine does not move the transform.
			v_Pos.y = TweenMath.EaseOutQuint(v_Pos.y, v_Height, v_Prograss);
			m_ShipController.m_ShipHeight = v_Pos.y;
			yield return null;
		}
	}
	//슈퍼워프 이펙트
	public void SuperWarpOnOff(bool p_On)
	{
		m_SuperWarpEffect.SetActive(p_On);
	}
	
	public void UnionEffectActive(bool p_Active)
	{
		m_UnionEffect.SetActive(p_Active);
	}
}

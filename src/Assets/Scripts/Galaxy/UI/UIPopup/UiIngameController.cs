/*
 * Drives the in-game HUD: score, gold, item-box and bomb counters, the stage intro, the boss
 * warning and HP gauge, pause and resume, the resume countdown, and the bomb cooldown. Init caches
 * the shared play data, measures how long the stage and boss tweens run, and subscribes
 * MessageHandler_enum to the message bus. Incoming messages switch swipe input on and off, play
 * the intro and boss effects, and pass stage start and end on to StageManager directly. Pausing
 * comes from the button or the Android Escape key; resuming goes through the button or
 * CountDownRoutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using CYNOVIA.Common.Utils;
using ax.util;
using System.Text;

public class UiIngameController : NormalSingleton<UiIngameController>
{
	/// <summary>
	/// Filled by CalculateSize with the screen size in UIRoot units instead of pixels.
	/// </summary>
	public float m_Width;
	public float m_Height;

	public enum UIPlayType
	{
		Play,
		Pause
	}
	
	private UIPlayType m_UIPlayType;
	public GameObject[] m_UiPlayTypeButtonArr;

	/// <summary>
	/// Write-only; it changes the stored state without swapping the button icons, so callers must
	/// also call ChangePlayAndPause to match.
	/// </summary>
	public UIPlayType _UIPlayType	
	{ 
		set{	m_UIPlayType = value;	}
	}
	
	public GameObject m_BossGaugeObject;
	public GameObject m_StageObject;
	public GameObject m_BossWarningObject;

	public GameObject m_BombButtonObject;

	public UISprite m_PlayerSprite;
	public UISprite m_CountDownSprite;
	public UISprite m_BossDangerSprite;
	public UISprite m_BombSprite;
	public UISprite m_BossGaugeBar;
	
	
	public UILabel m_ScoreLabel;
	public UILabel m_GoldCountLabel;
	public UILabel m_ItemBoxCountLabel;
	public UILabel m_BombCountLabel;
	public UILabel m_StageNumLabel;
	public UILabel m_NitroLabel;
	public UILabel m_NitroOutLineLabel;

	public UIIngameOver m_UIIngameOver;
	public UIIngameOverPlanet m_UIIngameOverPlanet;

	public UIButton m_BombButton;
	public UIButton[] m_PlayTypeButtonArr;

	public SwipeDetector m_SwipeDetector;
	
	public GameObject m_LoadingObject;
	public GameObject m_NetworkNotConnectObject;
	
	private UITweener[] m_StageTweenerArr;
	private UITweener[] m_BossWarningTweenerArr;
	private UITweener m_BossHpbarTweener;
	
	/// <summary>
	/// The warning loop in Init only raises m_BossWarningTime, so an inspector value longer than
	/// every warning tween is kept.
	/// </summary>
	public float m_CountDownTime;
	public float m_BossWarningTime;

	private float m_StageTweenTime;
	private float m_BossHpBarTweenTime;

	private float m_BossAllHP;
	private float m_BossDamageHP;
	private StageType m_StageType;
	
	/// <summary>
	/// Kept so BombRefresh can stop a cooldown that is still running before it starts a new one.
	/// </summary>
	private IEnumerator m_BombRefreshRoutine;
	public float m_BombRefreshTime = 3f;
	
	private Ingame_Infomation_Data m_InfoData;
	private Ingame_Player_Data m_PlayerData;
	
	/// <summary>
	/// Reused buffers that avoid building new strings for the score and countdown sprite names on
	/// every call.
	/// </summary>
	private string m_TempStr = string.Empty;
	private StringBuilder m_TempStrBuil = new StringBuilder();
	private StringBuilder m_StrBuilder = new StringBuilder();
	
	private const string m_ZeroStr = "0";	//자주 쓰이는 문자열 (따로 빼서 사용)
	
	private int m_CountDownNum;
	
	private float m_BombRefreshTimer;
	private float m_BombRefreshPrgress;

	// Use this for initialization
	protected override void _Awake()
	{		
		Init();
	}
	
	private void Init()
	{
		m_UIPlayType = UIPlayType.Play;
		
		m_InfoData = DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
		m_PlayerData = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData;
		
		m_UiPlayTypeButtonArr[(int)UIPlayType.Play].SetActive(true);
		m_UiPlayTypeButtonArr[(int)UIPlayType.Pause].SetActive(false);
		
		m_CountDownSprite.enabled = false;
		
		float tempTime = 0f;
		
		// The intro wait is the longest duration plus delay among the child tweeners. Example:
		// tweens of (0.5 s, delay 0.2) and (1.0 s, no delay) give 1.0.
		m_StageTweenerArr = m_StageObject.GetComponentsInChildren<UITweener>();
		
		for(int i=0; i<m_StageTweenerArr.Length; i++)
		{
			tempTime = m_StageTweenerArr[i].duration + m_StageTweenerArr[i].delay;	//만약 Delay가 있으면 Delay까지 계산한다.
			if(m_StageTweenTime < tempTime)	//연출이 2개가 중첩되서 가장 긴시간의 Tweener로 설정한다.
			{
				m_StageTweenTime = tempTime;
			}
		}
		
		m_BossWarningTweenerArr = m_BossWarningObject.GetComponentsInChildren<UITweener>();
		
		tempTime = 0;
		
		for(int i=0; i<m_BossWarningTweenerArr.Length; i++)
		{
			tempTime = m_BossWarningTweenerArr[i].duration + m_BossWarningTweenerArr[i].delay;	//만약 Delay가 있으면 Delay까지 계산한다.
			if(m_BossWarningTime < tempTime)	//연출이 2개가 중첩되서 가장 긴시간의 Tweener로 설정한다.
			{
				m_BossWarningTime = tempTime;
			}
		}

		// The gauge root must carry its own UITweener, which is played forward to open the gauge
		// and backward to close it.
		m_BossHpbarTweener = m_BossGaugeObject.GetComponent<UITweener>();
		m_BossHpBarTweenTime = m_BossHpbarTweener.duration + m_BossHpbarTweener.delay;
		
		m_BossWarningObject.SetActive(false);
		m_BossGaugeObject.SetActive(false);
		m_BossDangerSprite.enabled = false;
		
		m_PlayerSprite.spriteName = m_PlayerData.m_ShipData.m_ShipInfo.PrefabName;

		
		if(m_PlayerData.m_BombInfo != null)
		{
			m_BombButtonObject.SetActive(true);

			// Finds the shop entry whose ItemIndex matches the equipped bomb and uses its icon
			// with "_T" appended; SingleOrDefault throws if several entries match.
			var BombInfo = DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShopData.Tab04
				.Where(x => x.ItemIndex == m_PlayerData.m_BombInfo.Index).SingleOrDefault();
			m_BombSprite.spriteName = string.Format("{0}_T", BombInfo.IconImage);
		}
		else
		{
			m_BombButtonObject.SetActive(false);
		}

		// Counters read zero until the ingame_init message fills them from the play data.
		m_BombCountLabel.text = m_ZeroStr;
		m_ScoreLabel.text = m_ZeroStr;
		m_GoldCountLabel.text = m_ZeroStr;
		m_ItemBoxCountLabel.text = m_ZeroStr;

		CalculateSize();
		
		// A swipe fires a bomb only while the button is enabled, so it obeys the same cooldown as
		// a tap; swipes stay off until a stage starts.
		m_SwipeDetector.SetActions(
								() => { if(m_BombButton.enabled) { OnBombButtonClick(); } },
                                null
                            );
		m_SwipeDetector.Play(false);

		init_message_manager();
	}

	/// <summary>
	/// Score resets to zero here, while gold, boxes and bombs come from the current play data.
	/// </summary>
	private void InitUiData()
	{
		m_BombCountLabel.text = m_ZeroStr;
		m_ScoreLabel.text = m_ZeroStr;
		m_GoldCountLabel.text = m_InfoData.m_Gold.ToString();
		m_ItemBoxCountLabel.text = m_InfoData.m_ItemBox.ToString();
		m_BombCountLabel.text = m_PlayerData.m_BombCount.ToString();
	}

	/// <summary>
	/// The player icon shows only while at least one life remains.
	/// </summary>
	public void SetPlayerSprite()
	{
		int _LifeCnt = m_PlayerData.m_PlayerCount;
		
		if(_LifeCnt > 0)
		{
			m_PlayerSprite.enabled = true;
		}
		else
		{
			m_PlayerSprite.enabled = false;
		}		
	}

	public void ResetUIIngameItemData(IngameItemType p_Type)
	{
		switch(p_Type)
		{
			case IngameItemType.Box:
				m_ItemBoxCountLabel.text = m_InfoData.m_ItemBox.ToString();
				break;
			case IngameItemType.Gold:
				m_GoldCountLabel.text = m_InfoData.m_Gold.ToString();
				break;
			// Ruby pickups redraw the score label and have no counter of their own.
			case IngameItemType.Ruby:
				ScoreUIRefresh();
				break;
		}
	}
	
	public void BombCountUIRefresh()
	{
		m_BombCountLabel.text = m_PlayerData.m_BombCount.ToString();
	}
	
	public void ScoreUIRefresh()
	{
		m_TempStrBuil.Remove(0, m_TempStrBuil.Length);	
		// The "0,0" format groups thousands and keeps at least two digits: 1234567 shows as
		// 1,234,567 and 5 as 05, with the culture's separator.
		m_ScoreLabel.text = m_TempStrBuil.AppendFormat("{0:0,0}", m_InfoData.m_Score).ToString();
	}

	protected override void _Destroy()
	{
		release_message_manager();
	}

	void init_message_manager()
	{
		// Only the listed ids reach MessageHandler_enum; anything else falls into its empty
		// default case.
		DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum
			,
			e_message_manager.e_message_inside_axf_ingame_init
			,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_ready
			,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_check
			,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_start
			,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_pause
			,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_resume
			,
			e_message_manager.e_message_inside_axf_ingame_ui_stage_end
			,
			e_message_manager.e_message_inside_axf_ingame_ui_nitro_use
			,
			e_message_manager.e_message_inside_axf_ingame_ui_nitro_end
			,
			e_message_manager.e_message_inside_axf_ingame_ui_booster_use
			,
			e_message_manager.e_message_inside_axf_ingame_ui_booster_end
			,
			e_message_manager.e_message_inside_axf_ingame_ui_bonus_stage_end
			,
			e_message_manager.e_message_inside_axf_ingame_ui_boss_hp_set
			,
			e_message_manager.e_message_inside_axf_ingame_ui_boss_hpbar_open
			,
			e_message_manager.e_message_inside_axf_ingame_ui_boss_damege
			,
			e_message_manager.e_message_inside_axf_ingame_ui_boss_death
			,
			e_message_manager.e_message_inside_axf_ingame_ui_game_end
			,
			e_message_manager.e_message_inside_game_loadindicator_use
			,
			e_message_manager.e_message_inside_game_loadindicator_notuse
			,
			e_message_manager.e_message_inside_game_network_notconnect_use
			,
			e_message_manager.e_message_inside_game_network_notconnect_notuse
		);
	}

	private void release_message_manager()
	{
		// Unregistering is skipped when the message manager is reported not alive.
		if (	NormalSingleton<MessageManager>.isAlive)
		{
			DontDestroySingleton<MessageManager>.instance.RemoveAllReceiver(MessageHandler_enum);
		}
	}
	
	public void MessageHandler_enum(e_message_manager message, object obj)
	{
		switch (message)
		{
			case e_message_manager.e_message_inside_axf_ingame_init:
				{
					InitUiData();
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_check:
				{
					// With no payload, a fresh default object supplies the stage number and type.
					var _mm_obj = new mm_axf_ingame_ui_stage();

					if(obj != null)
					{
						_mm_obj = obj as mm_axf_ingame_ui_stage;
					}
					
					m_StageNumLabel.text = _mm_obj.m_StageNumber.ToString();
					m_StageType = _mm_obj.m_StageType;
					
					m_StageObject.SetActive(true);
					
					for(int i=0;i<m_StageTweenerArr.Length; i++)
					{
						m_StageTweenerArr[i].ResetToBeginning();
						m_StageTweenerArr[i].PlayForward();
					}
					
					DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ingame_stage);
					
					// After the longest intro tween ends, the banner hides and the stage-start
					// case runs through a direct call, not through the message bus.
					AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_seconds(()=>
					{
						m_StageObject.SetActive(false);
						MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_start, null);
					},m_StageTweenTime);
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_start :
				{
					// Boss stages add the warning animation and boss music before the stage itself
					// is started.
					if( m_StageType == StageType.Boss )
					{
						StartCoroutine(BossWaning());
						DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopMusic(MusicName.bg_boss, 0.3f);
					}
					
					NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_start, null);
					m_SwipeDetector.Play(true);
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_pause :
				{
					m_SwipeDetector.Play(false);
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_resume :
				{
					m_SwipeDetector.Play(true);
				}
				break;
			// Swipes stop before StageManager is asked for the next stage.
			case e_message_manager.e_message_inside_axf_ingame_ui_stage_end:
				{
					m_SwipeDetector.Play(false);
					NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_next_stage, null);
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_nitro_use :
				{
					// The payload is a localization key; the same text goes into the label and its
					// outline copy, and nothing in this class hides the label again.
					m_TempStr = obj as string;
					
					m_NitroLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_TempStr);
					m_NitroOutLineLabel.text = DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(m_TempStr);
					
					m_NitroLabel.cachedGameObject.SetActive(true);
					m_SwipeDetector.Play(false);
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_nitro_end :
				{
					m_SwipeDetector.Play(true);
				}
				break;
			case e_message_manager.e_message_inside_axf_ingame_ui_booster_use :
				{
					m_SwipeDetector.Play(false);
				}
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_booster_end :
				{
					m_SwipeDetector.Play(true);
				}
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_boss_hp_set :
				{
					mm_axf_collision_bullet _mm_obj = obj as mm_axf_collision_bullet;
					// The bullet_power field carries the boss's full HP here; full and current HP
					// are both set, and an update with zero damage redraws a full bar.
					m_BossAllHP = _mm_obj.m_bullet_power;
					m_BossDamageHP = _mm_obj.m_bullet_power;
					BossDamageUpdate(0);
				}
				break;
				
			case e_message_manager.e_message_inside_axf_ingame_ui_boss_hpbar_open :
				{
					StartCoroutine(BossHpBarTween(true));
				}
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_boss_damege :
				{
					mm_axf_collision_bullet _mm_obj = obj as mm_axf_collision_bullet;
					BossDamageUpdate(_mm_obj.m_bullet_power);
				}
				break;

			// Boss music goes back to the normal track, and the gauge tweens backward before it
			// hides.
			case e_message_manager.e_message_inside_axf_ingame_ui_boss_death :
				{
					DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopMusic(MusicName.bg_play, 0.3f);
					
					m_BossDangerSprite.enabled = false;
					StartCoroutine(BossHpBarTween(false));
				}
				break;

			case e_message_manager.e_message_inside_axf_ingame_ui_game_end:
				{
					// The results run one frame later through the coroutine helper. Planet mode
					// clears its clear and pause flags and sends the exit message before opening
					// its own result popup; every other mode shows the normal result.
					AXDontDestroyObject<CoroutineHelper>.instance.generate_coroutine_frame(
					()=>
					{
						var _infdata= DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData;
						if(DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType != IngameType.PlanetMode)
						{
							m_UIIngameOver.SetIngameOverData(_infdata.m_Score, _infdata.m_Gold, _infdata.m_ItemBox);
						}
						else
						{
							DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetClear = false;
							DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_PlanetPause = false;
							DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_planetmode_exit, null, null);
							m_UIIngameOverPlanet.SetIngameOverPlanet(_infdata.m_Score, _infdata.m_Gold, _infdata.m_ItemBox, false);
						}
					});
				}
				break;


				case e_message_manager.e_message_inside_game_loadindicator_use:
				{
					LoadingIndicatorActive(true);
				}
				break;
				case e_message_manager.e_message_inside_game_loadindicator_notuse:
				{
					LoadingIndicatorActive(false);
				}
				break;
				case e_message_manager.e_message_inside_game_network_notconnect_use:
				{
					NetworkNotConnectActive(true);
				}
				break;
				case e_message_manager.e_message_inside_game_network_notconnect_notuse:
				{
					NetworkNotConnectActive(false);
				}
				break;
			default :
				break;
		}
	}

    /// <summary>
    /// Only on Android, while Escape is held and no result popup is open. GetKey stays true while
    /// the key is down, but after the first frame the state is Pause, so the hold request and popup
    /// happen once.
    /// </summary>
    private void Update()
    {
        if(UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if(UnityEngine.Input.GetKey(KeyCode.Escape))
            {
                if(DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode)
                {
                    if(m_UIIngameOverPlanet.isActiveAndEnabled)
                        return;
                }
                else if(m_UIIngameOver.isActiveAndEnabled)
                        return;

                if(m_UIPlayType == UIPlayType.Play)
                {
                    NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_hold, null);
                    m_UIPlayType = UIPlayType.Pause;
                    NormalSingleton<UIPopupPause>.instance.OpenPopupPause();
                }
            }
        }
    }

	/// <summary>
	/// Toggles between pausing the game and resuming it at once; the delayed resume with a
	/// countdown is CountDownRoutine.
	/// </summary>
	public void PlayAndPauseButtonClick()
	{
		if(m_UIPlayType == UIPlayType.Play)
		{
			NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_hold, null);
			MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_pause, null);
			m_UIPlayType = UIPlayType.Pause;
			NormalSingleton<UIPopupPause>.instance.OpenPopupPause();
		}
		else
		{
			NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_resume, null);
			MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_resume, null);
			m_UIPlayType = UIPlayType.Play;
		}
		ChangePlayAndPause(m_UIPlayType);
	}

	public void OnBombButtonClick()
	{
	    // Bombs fire only while both the game and the stage are in play, and the cooldown starts
	    // only when CreateBomb reports success.
	    if (InGameManager.instance._InGameState == InGameState.Play && StageManager.instance._StageState == StageState.Stage_Play)
	    {
            if (NormalSingleton<InGameManager>.instance.CreateBomb())
            {
                BombRefresh();
            } 
	    }   
	}

	public void ChangePlayAndPause(UIPlayType p_Type)
	{
		if(p_Type == UIPlayType.Play)
		{
			m_UiPlayTypeButtonArr[(int)UIPlayType.Play].SetActive(true);
			m_UiPlayTypeButtonArr[(int)UIPlayType.Pause].SetActive(false);
			
		}
		else
		{
			m_UiPlayTypeButtonArr[(int)UIPlayType.Play].SetActive(false);
			m_UiPlayTypeButtonArr[(int)UIPlayType.Pause].SetActive(true);
		}
	}

	private IEnumerator BossWaning()
	{
		m_BossWarningObject.SetActive(true);
		DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_boss_warning);
		
		for(int i=0;i<m_BossWarningTweenerArr.Length; i++)
		{
			m_BossWarningTweenerArr[i].ResetToBeginning();
			m_BossWarningTweenerArr[i].PlayForward();
		}
		
		// The warning stays up for the longest warning tween that Init measured.
		yield return Yielders.Get(m_BossWarningTime);
		
		m_BossWarningObject.SetActive(false);
	}
	
	private IEnumerator BossHpBarTween(bool p_Forward)
	{
		// The gauge is turned on before the forward tween so it shows while opening, and turned
		// off only after the reverse tween ends.
		if(p_Forward)
		{
			m_BossGaugeObject.SetActive(true);
		}
		
		m_BossHpbarTweener.ResetToBeginning();
		m_BossHpbarTweener.Play(p_Forward);

		yield return Yielders.Get(m_BossHpBarTweenTime);

		if(!p_Forward)
		{
			m_BossGaugeObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Example: full HP 1000 and a hit of 300 give 700 and a fill of 0.7; at 330 or below (a third
	/// of 1000) the danger sprite turns on. HP is clamped at zero, and only boss death turns the
	/// sprite off.
	/// </summary>
	private void BossDamageUpdate(int p_Damage)
	{
		m_BossDamageHP -= p_Damage;
		
		if(m_BossDamageHP < 0)
		{
			m_BossDamageHP = 0;
		}
		
		m_BossGaugeBar.fillAmount = m_BossDamageHP/m_BossAllHP;
		
		if(m_BossDamageHP <= m_BossAllHP * 0.33f)
		{
			if(!m_BossDangerSprite.enabled)
			{
				m_BossDangerSprite.enabled = true;
			}
		}
	}

	private void CalculateSize()
	{
		UIRoot parentRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		
		// Converts pixels to UIRoot units by activeHeight over screen height. Example:
		// activeHeight 540 on a 1920×1080 screen gives 0.5, so the size becomes 960×540.
		float _adjustCoef = (float)parentRoot.activeHeight / Screen.height;
		
		m_Width  = Mathf.Ceil(Screen.width  * _adjustCoef);
		m_Height = Mathf.Ceil(Screen.height  * _adjustCoef);
	}
	
	/// <summary>
	/// Starts a 3, 2, 1 countdown with the play and pause buttons disabled, so the player cannot
	/// interrupt it.
	/// </summary>
	public void CountDownRoutine()
	{
		m_CountDownNum = 3;
		m_CountDownSprite.enabled = true;
		
		for(int i=0; i < m_PlayTypeButtonArr.Length; i++)
		{
			m_PlayTypeButtonArr[i].enabled = false;
		}
		
		StartCoroutine(_CountDownRoutine(m_CountDownTime));
	}
	
	/// <summary>
	/// Each call shows one digit sprite ("Ui_Img_Num" plus the number), waits p_Time, counts down,
	/// and starts a new call until the count reaches zero. The whole countdown lasts three times
	/// m_CountDownTime; then the game resumes and the buttons return.
	/// </summary>
	private IEnumerator _CountDownRoutine(float p_Time)
	{
		m_StrBuilder.Remove(0, m_StrBuilder.Length);
		m_StrBuilder.Append("Ui_Img_Num");
		m_StrBuilder.Append(m_CountDownNum);
		
		m_CountDownSprite.spriteName = m_StrBuilder.ToString();

		
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(p_Time));
		
		m_CountDownNum--;
		
		
		if(m_CountDownNum <= 0)
		{
			m_CountDownSprite.enabled = false;
			
			NormalSingleton<InGameManager>.instance.MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_resume, null);
			
			m_UIPlayType = UIPlayType.Play;
			ChangePlayAndPause(m_UIPlayType);

			for(int i=0; i < m_PlayTypeButtonArr.Length; i++)
			{
				m_PlayTypeButtonArr[i].enabled = true;
			}
		}
		else
		{
			StartCoroutine(_CountDownRoutine(p_Time));
		}
	}
	
	/// <summary>
	/// Stopping the previous routine keeps two cooldowns from filling the sprite at once; the
	/// button stays disabled until the fill reaches 1.
	/// </summary>
	private void BombRefresh()
	{
		m_BombButton.enabled = false;
		
		m_BombRefreshTimer = 0;
		m_BombRefreshPrgress = 0;
		
		if(m_BombRefreshRoutine != null)
		{
			StopCoroutine(m_BombRefreshRoutine);
		}
		m_BombRefreshRoutine = _BombRefresh();
		StartCoroutine(m_BombRefreshRoutine);
	}
	
	/// <summary>
	/// Fills the bomb icon from 0 to 1 over m_BombRefreshTime, driven by Time.deltaTime. Example: 3
	/// s at 60 frames per second takes about 180 frames.
	/// </summary>
	private IEnumerator _BombRefresh()
	{
		while(true)
		{
			m_BombRefreshTimer += Time.deltaTime;
			
			m_BombRefreshPrgress = m_BombRefreshTimer / m_BombRefreshTime;
			
			m_BombSprite.fillAmount = m_BombRefreshPrgress;
			
			if(m_BombRefreshPrgress >= 1)
			{
				m_BombButton.enabled = true;
				yield break;
			}
			
			yield return null;
		}
	}

	private void LoadingIndicatorActive(bool p_Active)
	{
		m_LoadingObject.SetActive(p_Active);
	}

	private void NetworkNotConnectActive(bool p_Active)
	{
		m_NetworkNotConnectObject.SetActive(p_Active);
	}
}

/*
 * Runs one in-game session: on wake it caps the frame rate, subscribes to game messages and fills
 * the player, bullet, bomb and bullet-object pools from the player's ship, parts, wing and bomb
 * data; Start then spawns the first ship. Each spawn goes through StartGameRoutine, which takes a
 * life, builds the ship and wing machines, plays their entry and then either runs an opening nitro
 * warp or hands control to StageManager. Death messages lead to PlayerCheck, which respawns once
 * the stage allows it or ends the game. Hold and resume freeze and restore time, and the result
 * message returns to the lobby scene.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using ax.util;
using CYNOVIA.Common.Utils;


/// <summary>
/// Script handling InGameManager 
/// </summary>
public class InGameManager : NormalSingleton<InGameManager>
{
    /// <summary>
    /// False until the first spawn has either entered the stage routine or finished its opening
    /// nitro warp; while it is false, _StartGameRoutine checks for a nitro, so a nitro can only
    /// trigger on the opening spawn.
    /// </summary>
    bool m_IsStart;
    InGameState m_IngameState;

    public InGameState _InGameState
    {
        get { return m_IngameState; }
        set { m_IngameState = value; }
    }

    /// <summary>
    /// Moves PlayerReady, then PlayerSetting, then PlayerPlay during a spawn, and to PlayerDeath on
    /// a death or capture message; CreateBomb reads it when there is no ship.
    /// </summary>
    InGamePlayerState m_InGamePlayerState;

    public InGamePlayerState _InGamePlayerState
    {
        get { return m_InGamePlayerState; }
        set { m_InGamePlayerState = value; }
    }
    /// <summary>
    /// Set to AdContinue in _Awake; nothing else in this class changes it.
    /// </summary>
    [HideInInspector] public IngameAdRewardType m_IngameAdRewardType;

    // Param
    public bool m_ScaleToFit;

    Vector3 m_ShipBasePos = new Vector3(0f, -7.281f, 0f);

    #region Prefabs
    [Header("Prefabs")]
    public HS_Background[] m_BackgroundArr;
    public HS_BackgroundBulletArea m_BackgroundBulletArea;
    #endregion
    #region Trans
    [Header("Trans")]
    public Transform m_ShipStartPoint;
    /// <summary>
    /// Needs two entries: CreateAssistant places one wing machine at each, and
    /// _AssistantMachineMove sends them back here when p_Union is false.
    /// </summary>
    public Transform[] m_AssistantStartPointArr;
    public Transform m_WarpFormationStartPoint;
    public Transform m_BossStartPoint;
    public Transform m_BossIdlePoint;
    public Transform m_BigBossIdlePoint;
    #endregion
    #region Other
    /// <summary>
    /// Scratch builder reused to form the "_Way" pool key in InitPlayerPoolObject; it is emptied
    /// before each use.
    /// </summary>
    StringBuilder m_StrBuil = new StringBuilder();
    /// <summary>
    /// Created on the first spawn that has wing data and kept across later spawns, so later lives
    /// reuse the same two machines.
    /// </summary>
    Assistant_Machine[] m_AssistantArr;
    Ship m_MainShip;
    public Ship MainShip
    {
        get { return m_MainShip; }
    }
    public PlayerPoolManager m_PlayerPoolManager;
    public BulletPoolManager m_BulletPoolManager;
    public BombPoolManager m_BombPoolManager;
    public BulletObjectPoolManager m_BulletObjectPoolManager;
    /// <summary>
    /// Holds the ship pool entry first; InitPlayerPoolObject then points it at a new
    /// object_pool_data for every further registration instead of editing one already handed to a
    /// pool manager.
    /// </summary>
    object_pool_data m_playerPoolData = new object_pool_data();

    [HideInInspector] public InGameWarpType m_WarpType;
    /// <summary>
    /// Set in Start when the player is a hero and forced on by ContinueGameStart; CreateShip
    /// consumes it, attaching the parts and clearing it, so union is applied to one spawn only.
    /// </summary>
    bool m_HeroStartUnion;
    table_Bullet_Type_Info m_Bullet_Type_Info;

    /// <summary>
    /// Handle of the running spawn coroutine, kept so StartGameRoutine can stop a previous one
    /// before starting the next.
    /// </summary>
    IEnumerator m_StartGameRoutine;
    /// <summary>
    /// Continue mode read and reset to 0 by _StageRoutine: 0 plain resume, 1 a normal stage whose
    /// enemies were already all dead at the continue, 2 a boss continue. Only ContinueGameStart
    /// sets it to 1 or 2.
    /// </summary>
    [HideInInspector]
    public int m_IsContinue;

    Stage m_CurrentStage;

    ShipParts v_Parts;

    /// <summary>
    /// Tracks only runs started through StageRoutine; _StartGameRoutine runs _StageRoutine inline
    /// and does not store it here.
    /// </summary>
    IEnumerator m_StageRoutine;
    #endregion

    #region Bomb
    Bomb m_Bomb;
    #endregion

    /// <summary>
    /// Score awarded for the current SuperWarp; m_PreStage and m_CurrStage hold the accumulated
    /// stage number before and after the warp, used to sum it.
    /// </summary>
    int m_WarpScore;
    int m_PreStage;
    int m_CurrStage;

    protected override void _Awake()
    {
        // Vsync is turned off so that targetFrameRate, not the display refresh, caps the game at
        // 60 frames per second.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        TC_player_message_manager.init();
        InitMessageManager();
        DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_init, null);
        NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_init, null);

        m_IsStart = false;
        m_IngameAdRewardType = IngameAdRewardType.AdContinue;
        // Pools are filled here, before Start makes the first StartGameRoutine call that takes a
        // ship from the player pool.
        InitPlayerPoolObject();
    }
    void Start()
    {
        useGUILayout = false;
        DontDestroySingleton<GalaxySoundManager>.instance.PlayLoopMusic(MusicName.bg_play, 0f);
        GallgPreafabCacshe.ClearCache();
        // A hero player starts the first spawn already joined with its parts; see CreateShip.
        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_IsHero > 0)
        {
            m_HeroStartUnion = true;
        }
        // The first spawn also uses up one of m_PlayerCount.
        StartGameRoutine();
    }
    /// <summary>
    /// Subscribes MessageHandler_Enum to the in-game messages it handles; release_message_manager
    /// removes it again on destroy.
    /// </summary>
    void InitMessageManager()
    {
        DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_Enum,
            new e_message_manager[]{e_message_manager.e_message_inside_axf_opening_finish,
				                                      e_message_manager.e_message_inside_axf_ingame_start_count,
                                                      e_message_manager.e_message_inside_axf_ingame_player_dead,
                                                      e_message_manager.e_message_inside_axf_ingame_player_catched,
                                                      e_message_manager.e_message_inside_axf_ingame_next_player,
                                                      e_message_manager.e_message_inside_axf_ingame_game_end,
                                                      e_message_manager.e_message_inside_axf_opening_finish,
                                                      e_message_manager.e_message_inside_axf_ingame_hold,
                                                      e_message_manager.e_message_inside_axf_ingame_result_action_end,
                                                      e_message_manager.e_message_inside_axf_ingame_resume});
    }
    /// <summary>
    /// Routes broadcast game messages. Opening-finish and start-count are accepted but do nothing
    /// here.
    /// </summary>
    public void MessageHandler_Enum(e_message_manager p_Msg, object p_param)
    {
        switch (p_Msg)
        {
            case e_message_manager.e_message_inside_axf_opening_finish:
                break;
            case e_message_manager.e_message_inside_axf_ingame_start_count:
                break;
            // Death and capture are handled alike: the state becomes PlayerDeath and the handler
            // calls itself with next_player, which runs PlayerCheck.
            case e_message_manager.e_message_inside_axf_ingame_player_dead:
            case e_message_manager.e_message_inside_axf_ingame_player_catched:
                m_InGamePlayerState = InGamePlayerState.PlayerDeath;
                MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_next_player, null);
                break;
            case e_message_manager.e_message_inside_axf_ingame_next_player:
                {
                    PlayerCheck();
                }
                break;
            case e_message_manager.e_message_inside_axf_ingame_game_end:
                m_IngameState = InGameState.End;
                NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_game_end, null);
                break;
            // Hold freezes the game: timeScale 0 stops scaled time, the ship's movement is turned
            // off when a ship exists, and the UbhTimer is paused.
            case e_message_manager.e_message_inside_axf_ingame_hold:
                {
                    Time.timeScale = 0f;
                    if (MainShip != null)
                    {
                        MainShip.ShipController.PlayMove(false);
                    }
                    UbhSingletonMonoBehavior<UbhTimer>.Instance.Pause();
                }
                break;
            // Resume undoes each step of hold in the same order.
            case e_message_manager.e_message_inside_axf_ingame_resume:
                {
                    Time.timeScale = 1f;
                    if (MainShip != null)
                    {
                        MainShip.ShipController.PlayMove(true);
                    }
                    UbhSingletonMonoBehavior<UbhTimer>.Instance.Resume();
                }
                break;
            // Sent after the result screen finishes its action; leaves for the lobby.
            case e_message_manager.e_message_inside_axf_ingame_result_action_end:
                IngameEnd();
                break;
            default:
                break;
        }
    }

    void release_message_manager()
    {
        MessageManager.SAFE_RemoveAllReceiver(MessageHandler_Enum);
    }

    /// <summary>
    /// Unregisters from MessageManager and clears the singleton reference so it does not point at a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        release_message_manager();
        NormalSingleton<InGameManager>.instance = null;
    }

    /// <summary>
    /// Registers pool sizes for every prefab the player may fire, then builds all four pools. Each
    /// key is added only if IsSamekey reports it absent, so a bullet type shared by ship, parts and
    /// wing is pooled once, with the size of its first registration. The init_object_pool calls
    /// must come last, after every set_objectpooldata.
    /// </summary>
    void InitPlayerPoolObject()
    {
        InGameDataManager v_IngameData = DontDestroySingleton<InGameDataManager>.instance;

        // The player pool holds one ship per remaining life, taken from m_PlayerCount.
        m_playerPoolData.SetPoolData(v_IngameData.m_PlayerData.m_ShipData.m_ShipInfo.PrefabName, v_IngameData.m_PlayerData.m_PlayerCount);
        m_PlayerPoolManager.set_objectpooldata(m_playerPoolData);


        Ingame_Player_Data v_Data = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData;

        table_Ship_Level_Info v_ShipInfo = v_Data.m_ShipData.m_ShipLvInfo;
        // PartsLevel is indexed by level minus one: level 1 reads entry 0, so m_Level must be at
        // least 1 and no higher than the list length.
        table_PartsLevel_Info v_PartsInfo = v_Data.m_PartsInfo.PartsLevel[v_Data.m_Level - 1];

        // Each positive BulletPoint is a bullet type id; zero or negative ids are skipped. Per
        // type: 9 pooled bullet prefabs, 30 bullet objects, and 50 of the second bullet unless
        // Bullet02Name is the literal "0".
        for (int i = 0; i < v_ShipInfo.BulletPoint.Count; i++)
        {
            if (v_ShipInfo.BulletPoint[i] > 0)
            {
                m_Bullet_Type_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(v_ShipInfo.BulletPoint[i]);

                if (!m_BulletPoolManager.IsSamekey(m_Bullet_Type_Info.PrefabName))
                {
                    m_playerPoolData = new object_pool_data();
                    m_playerPoolData.SetPoolData(m_Bullet_Type_Info.PrefabName, 9);
                    m_BulletPoolManager.set_objectpooldata(m_playerPoolData);
                }
                if (!m_BulletObjectPoolManager.IsSamekey(m_Bullet_Type_Info.BulletName))
                {
                    m_playerPoolData = new object_pool_data();
                    m_playerPoolData.SetPoolData(m_Bullet_Type_Info.BulletName, 30);
                    m_BulletObjectPoolManager.set_objectpooldata(m_playerPoolData);
                }
                if (!m_Bullet_Type_Info.Bullet02Name.Equals("0"))
                {
                    if (!m_BulletObjectPoolManager.IsSamekey(m_Bullet_Type_Info.Bullet02Name))
                    {
                        m_playerPoolData = new object_pool_data();
                        m_playerPoolData.SetPoolData(m_Bullet_Type_Info.Bullet02Name, 50);
                        m_BulletObjectPoolManager.set_objectpooldata(m_playerPoolData);
                    }
                }
            }
        }

        // The parts' left bullet point is always registered, with smaller pools of 2 prefabs and
        // 20 bullet objects.
        m_Bullet_Type_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(v_PartsInfo.BulletPointL);
        if (!m_BulletPoolManager.IsSamekey(m_Bullet_Type_Info.PrefabName))
        {
            m_playerPoolData = new object_pool_data();
            m_playerPoolData.SetPoolData(m_Bullet_Type_Info.PrefabName, 2);
            m_BulletPoolManager.set_objectpooldata(m_playerPoolData);
        }
        if (!m_BulletObjectPoolManager.IsSamekey(m_Bullet_Type_Info.BulletName))
        {
            m_playerPoolData = new object_pool_data();
            m_playerPoolData.SetPoolData(m_Bullet_Type_Info.BulletName, 20);
            m_BulletObjectPoolManager.set_objectpooldata(m_playerPoolData);
        }

        // Wing bullets are pooled only when wing level data exists. A newly registered BulletName
        // X also gets a second pool of 50 under X_Way; if X was already registered, no X_Way pool
        // is added here.
        if (v_Data.m_WingData.m_WingLevelInfo != null)
        {
            m_Bullet_Type_Info = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bullet_Type>().get_object<table_Bullet_Type_Info>(v_Data.m_WingData.m_WingLevelInfo.BulletPoint);
            if (!m_BulletPoolManager.IsSamekey(m_Bullet_Type_Info.PrefabName))
            {
                m_playerPoolData = new object_pool_data();
                m_playerPoolData.SetPoolData(m_Bullet_Type_Info.PrefabName, 2);
                m_BulletPoolManager.set_objectpooldata(m_playerPoolData);
            }
            if (!m_BulletObjectPoolManager.IsSamekey(m_Bullet_Type_Info.BulletName))
            {
                m_playerPoolData = new object_pool_data();
                m_playerPoolData.SetPoolData(m_Bullet_Type_Info.BulletName, 20);
                m_BulletObjectPoolManager.set_objectpooldata(m_playerPoolData);
                
                m_playerPoolData = new object_pool_data();
                m_StrBuil.Remove(0, m_StrBuil.Length);
                m_StrBuil.Append(m_Bullet_Type_Info.BulletName);
                m_StrBuil.Append("_Way");
                m_playerPoolData.SetPoolData(m_StrBuil.ToString(), 50);
                m_BulletObjectPoolManager.set_objectpooldata(m_playerPoolData);
            }
            if (!m_Bullet_Type_Info.Bullet02Name.Equals("0"))
            {
                if (!m_BulletObjectPoolManager.IsSamekey(m_Bullet_Type_Info.Bullet02Name))
                {
                    m_playerPoolData = new object_pool_data();
                    m_playerPoolData.SetPoolData(m_Bullet_Type_Info.Bullet02Name, 50);
                    m_BulletObjectPoolManager.set_objectpooldata(m_playerPoolData);
                }
            }  
        }

        // A bomb pool of 2 only when the player has bomb data; CreateBomb refuses when it is null.
        if (v_Data.m_BombInfo != null)
        {
            m_playerPoolData = new object_pool_data();
            m_playerPoolData.SetPoolData(v_Data.m_BombInfo.PrefabName, 2);
            m_BombPoolManager.set_objectpooldata(m_playerPoolData);
        }

        m_PlayerPoolManager.init_object_pool();
        m_BulletPoolManager.init_object_pool();
        m_BombPoolManager.init_object_pool();
        m_BulletObjectPoolManager.init_object_pool();
    }

    /// <summary>
    /// #Ship
    /// </summary>
    public void RemoveMainShip()
    {
        // Clears the reference only; hold, resume and CreateBomb check MainShip for null.
        m_MainShip = null;
    }
    /// <summary>
    /// Starts one spawn. State goes to Play and PlayerReady, any earlier spawn coroutine is stopped
    /// so two never run at once, and one life is taken: with m_PlayerCount 3 before the first spawn
    /// it is 2 afterwards, and PlayerCheck respawns only while the count is above zero.
    /// </summary>
    public void StartGameRoutine()
    {
        m_IngameState = InGameState.Play;
        m_InGamePlayerState = InGamePlayerState.PlayerReady;

        if (m_StartGameRoutine != null)
        {
            StopCoroutine(m_StartGameRoutine);
            m_StartGameRoutine = null;
        }
        m_StartGameRoutine = _StartGameRoutine();
        StartCoroutine(m_StartGameRoutine);

        DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_PlayerCount--;

        NormalSingleton<UiIngameController>.instance.SetPlayerSprite();
    }
    /// <summary>
    /// Restarts after a continue: lives are set to 2 and StartGameRoutine at once takes one,
    /// leaving 1; parts union is forced for this spawn. It then picks m_IsContinue: on a normal
    /// stage in story or planet mode, living enemies are all killed and the mode is 0, or 1 when
    /// they were already dead. Because &amp;&amp; binds tighter than ||, the boss check gives 2 for
    /// any BossMode game or a PlanetMode game on a Boss stage.
    /// </summary>
    public void ContinueGameStart()
    {
        DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_PlayerCount = 2;

        m_HeroStartUnion = true;
        StartGameRoutine();
        if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.StoryMode &&
            NormalSingleton<StageManager>.instance._StageInfo.Type == StageType.Normal ||
            DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode &&
            NormalSingleton<StageManager>.instance._StageInfo.Type == StageType.Normal)
        {
            // 일반 스테이지
            if(!NormalSingleton<StageManager>.instance.EnemyAllDeathCheck())
            {
                m_IsContinue = 0;
                NormalSingleton<StageManager>.instance.AllEnemyDeath();
            }
            else
            {
                m_IsContinue = 1;
            }
        }
        if (DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.BossMode ||
            DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.PlanetMode
            && NormalSingleton<StageManager>.instance._StageInfo.Type == StageType.Boss)
        {
            // 보스 스테이지
            m_IsContinue = 2; 
        }
    }
    /// <summary>
    /// Decides what follows a death. With lives left it waits, through CoroutineHelper.wait_event,
    /// before calling StartGameRoutine: a wave stage until its wave type is StageWave_Wait; a
    /// private-pattern stage at StageWave_End either at once when all enemies are dead or, after
    /// pausing the stage, once m_PrivatePatternEnd is set; a boss stage, after stopping the boss,
    /// once it reaches Dead. With no lives it ends the boss, then ends the game here and in
    /// StageManager.
    /// </summary>
    public void PlayerCheck()
    {
        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_PlayerCount > 0)
        {
            m_CurrentStage = NormalSingleton<StageManager>.instance.CurrentStage;
            if(m_CurrentStage is NormalStage)
            {
                if(m_CurrentStage.StageModeType.Equals(StageModeType.Wave))
                {
                    AXDontDestroyObject<CoroutineHelper>.instance.wait_event(()=>
                        {
                            if(m_CurrentStage._StageWaveType.Equals(StageWaveType.StageWave_Wait))
                            {
                                return true;
                            }
                            return false;
                        }, ()=>
                        {
                            StartGameRoutine();
                        });
                }
                else if(m_CurrentStage.StageModeType.Equals(StageModeType.PrivatePatten))
                {
                    if (m_CurrentStage._StageWaveType == StageWaveType.StageWave_End)
                    {
                        if(NormalSingleton<StageManager>.instance.EnemyAllDeathCheck())
                        {
                            StartGameRoutine();
                        }
                        else
                        {
                            NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_pause, null);
                            AXDontDestroyObject<CoroutineHelper>.instance.wait_event(() => 
                             {
                                 if (NormalSingleton<StageManager>.instance.m_PrivatePatternEnd)
                                 {
                                     return true;
                                 }
                                 return false;
                             }, () =>
                             {
                                 StartGameRoutine();
                             });
                        }
                        
                    }
                }
            }
            else if(m_CurrentStage is BossStage)
            {
                NormalSingleton<StageManager>.instance.m_Boss.IsStop = true;
                AXDontDestroyObject<CoroutineHelper>.instance.wait_event(()=>
                    {
                        if(NormalSingleton<StageManager>.instance.m_Boss.GetState() == (int)BossMainState.Dead)
                        {
                            return true;
                        }
                        return false;
                    }, ()=>
                    {
                        StartGameRoutine();
                    });
            }
        }
        else
        {
            if (NormalSingleton<StageManager>.instance.CurrentStage is BossStage)
            {
                NormalSingleton<StageManager>.instance.m_Boss.ChangeState((int)BossMainState.End);
            }
            MessageHandler_Enum(e_message_manager.e_message_inside_axf_ingame_game_end, null);
            NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_game_end, null);
        }
    }

    /// <summary>
    /// One spawn in order: create ship and wing machines, play the entry and shield, then start
    /// play. Only the opening spawn in story mode with a nitro equipped spends a nitro and runs
    /// SuperWarp toward its Distance; that path skips _StageRoutine, and SuperWarp's finish
    /// callback sets m_IsStart. Every other spawn sets PlayerPlay and runs _StageRoutine inline.
    /// </summary>
    IEnumerator _StartGameRoutine()
    {
        // 유니온 유무
        yield return _CreateShipRoutine();

        // 우주선 등장
        yield return _ShipStartRoutine();

        // 게임시작
        if (!m_IsStart)
        {
            if(DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_NitroInfo != null && DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData.m_IngameType == IngameType.StoryMode)
            {
                // 넘블럭
                DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_NitroCount--;
                NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_nitro_use, 
                    DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_NitroInfo.NameTextKey);
                SuperWarp(DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_NitroInfo.Distance,true, DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_NitroInfo);
            }
            else
            {
                m_IsStart = true;
                m_InGamePlayerState = InGamePlayerState.PlayerPlay;
                yield return _StageRoutine();
            }
        }
        else
        {
            // 게임 진행
            m_InGamePlayerState = InGamePlayerState.PlayerPlay;
            yield return _StageRoutine();
        }
    }

    /// <summary>
    /// #Create ship
    /// </summary>
    public void CreateShipRoutine()
    {
        StartCoroutine(_CreateShipRoutine());
    }
    /// <summary>
    /// The ship comes before the wing machines because the later wing move targets points on
    /// m_MainShip.
    /// </summary>
    IEnumerator _CreateShipRoutine()
    {
        yield return CreateShip();
        yield return CreateAssistant();
    }
    public void ShipStartRoutine()
    {
        StartCoroutine(_ShipStartRoutine());
    }
    IEnumerator _ShipStartRoutine()
    {
        yield return CreateShipPointMove();
        // Unlike the other steps this one is wrapped in StartCoroutine; it returns at once when
        // there are no wing machines.
        yield return StartCoroutine(_AssistantMachineMove(true));
        yield return CreateShield();
        NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_stage_resume, null);
    }
    /// <summary>
    /// Takes a ship from the player pool and starts it in the Unbeatable state. A helper prefab
    /// from Resources is parented to the ship's helper point when helper data exists. The ship
    /// becomes m_MainShip at m_ShipStartPoint with its level speed and bullets, and the player
    /// state becomes PlayerSetting.
    /// </summary>
    IEnumerator CreateShip()
    {
        Ship v_Ship = NormalSingleton<PlayerPoolManager>.instance.Get_pool_object(DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShipData.m_ShipInfo.PrefabName);
        v_Ship.ShipState = ShipState.Unbeatable;

        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_HelperInfo != null)
        {
            GameObject v_Helper = Instantiate(Resources.Load("Prefab/Player/Helper/" + DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_HelperInfo.PrefabName)) as GameObject;
            v_Helper.transform.parent = v_Ship.m_HelperPoint;
            v_Helper.transform.localPosition = Vector3.zero;
        }
        while (true)
        {
            if (v_Ship != null)
            {
                m_MainShip = v_Ship;
                m_MainShip.SetShipBullet();
                m_MainShip.m_MoveSpeed = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShipData.m_ShipLvInfo.ChSpeed;
                m_MainShip.m_Trans.position = m_ShipStartPoint.position;
                m_InGamePlayerState = InGamePlayerState.PlayerSetting;

                // Parts union: part i is parented to m_PartsPoints[i], so the ship needs at least
                // as many part points as the parts prefab has parts. The flag is cleared so the
                // next spawn starts without union unless a continue sets it again.
                if (m_HeroStartUnion && DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_IsHero > 0)
                {
                    v_Parts = Instantiate(Resources.Load<ShipParts>("Prefab/Player/Parts/" + DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_PartsInfo.PrefabName), m_MainShip.m_Trans.position, Quaternion.identity);
                    m_MainShip.ShipParts = v_Parts;
                    for (int i = 0; i < v_Parts.m_PartsArr.Length; i++)
                    {
                        v_Parts.m_PartsArr[i].m_Parts.transform.parent = m_MainShip.m_PartsPoints[i];
                        v_Parts.m_PartsArr[i].m_Parts.transform.localPosition = Vector3.zero;
                    }
                    v_Parts.transform.parent = m_MainShip.m_Trans;
                    v_Parts.transform.localPosition = Vector3.zero;
                    v_Parts.PartsEffectActive(false);

                    m_MainShip.m_ShipUnionState = ShipUnionState.Union;
                    m_MainShip.PartsEngineActive(true);
                    m_HeroStartUnion = false;
                }
                yield break;
            }
            yield return null;
        }
    }


    /// <summary>
    /// Moves the ship's y toward -6 over m_ShipStartPointMoveTime seconds, x and z unchanged.
    /// Progress is elapsed over total time, so 0.5 s at 60 fps reaches 1 after about 30 frames;
    /// each frame feeds the current y back in as the ease start. The loop ends on the frame
    /// progress reaches 1.
    /// </summary>
    IEnumerator CreateShipPointMove()
    {
        float m_Time = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_ShipStartPointMoveTime;
        float m_Timer = 0f;
        float v_Prograss = 0f;
        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_appear);
        Vector3 v_Pos = m_MainShip.m_Trans.position;

        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = (m_Timer / m_Time);
            v_Pos.y = TweenMath.EaseInQuint(v_Pos.y,-6f, v_Prograss);
            m_MainShip.m_Trans.position = v_Pos;
            
            if (v_Prograss >= 1f)
            {
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Builds the two wing machines only on the first spawn with wing data and keeps them
    /// afterwards. Each is spawned at its start point and set up with its index and the wing
    /// level's BulletPoint, so wing level data must be present whenever wing data is. Without wing
    /// data it returns at once and m_AssistantArr stays null, which makes _AssistantMachineMove do
    /// nothing.
    /// </summary>
    IEnumerator CreateAssistant()
    {
        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingInfo == null) yield break;

        if (m_AssistantArr == null)
        {
            m_AssistantArr = new Assistant_Machine[2];

            table_Wing_Info v_Wing = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingInfo;
            table_WingLevel_Info v_WingLv = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_WingData.m_WingLevelInfo;

            for (int i = 0; i < m_AssistantArr.Length; i++)
            {
                m_AssistantArr[i] = Instantiate(Resources.Load<Assistant_Machine>("Prefab/Player/Wing/" + v_Wing.PrefabName), m_AssistantStartPointArr[i].position, Quaternion.identity);
                m_AssistantArr[i].Init_Assitant_Machine(i, v_WingLv.BulletPoint);
                m_AssistantArr[i].SetAssistantBullet();
            }
        }

        while (true)
        {
            if (m_AssistantArr[0] != null && m_AssistantArr[1] != null)
            {
                yield break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// One shield per spawn while shields remain: with m_ShieldCount 2, the first two spawns get
    /// one each and later spawns none. The shield is parented to the ship's shield point and handed
    /// to the ship.
    /// </summary>
    IEnumerator CreateShield()
    {
        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShieldInfo == null) yield break;
        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShieldCount > 0)
        {
            Shield v_Shield = Instantiate(Resources.Load<Shield>("Prefab/Player/Shield/" + DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShieldInfo.PrefabName), m_MainShip.m_ShieldPoint.position, Quaternion.identity);
            v_Shield.SetShield();
            v_Shield.transform.parent = m_MainShip.m_ShieldPoint;
            v_Shield.transform.localPosition = Vector3.zero;
            m_MainShip.SetShield(v_Shield);

            DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_ShieldCount--;
        }
        yield return null;
    }

    /// <summary>
    /// True joins the wing machines to the ship; false sends them back to their start points.
    /// </summary>
    public void AssistansMachoneMove(bool p_Union)
    {
        StartCoroutine(_AssistantMachineMove(p_Union));
    }
    /// <summary>
    /// Eases both machines in x and y toward their targets over m_AssistantMachineMoveTime; each
    /// target array needs two entries. Only a joining move plays the sound and ends with
    /// SetUnionAssitant, handing the machines to the ship after they arrive.
    /// </summary>
    IEnumerator _AssistantMachineMove(bool p_Union)
    {
        float m_Time = NormalSingleton<GallgPlayerDesign>.instance.m_Design_Player.m_AssistantMachineMoveTime;
        float m_Timer = 0f;
        float v_Prograss = 0f;
        Transform[] v_TargetTrans = null;
        if (m_AssistantArr == null) yield break;
        if (p_Union)
        {
            v_TargetTrans = m_MainShip.m_Assitant_MachinePoints;
            DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_wing_appear);
        }
        else
        {
            v_TargetTrans = m_AssistantStartPointArr;
        }
        while (true)
        {
            m_Timer += Time.deltaTime;
            v_Prograss = (m_Timer / m_Time);
            for (int i = 0; i < m_AssistantArr.Length; i++)
            {
                Vector3 v_NowPos = m_AssistantArr[i].m_Trans.position;
                v_NowPos.x = TweenMath.EaseInQuint(v_NowPos.x, v_TargetTrans[i].position.x, v_Prograss);
                v_NowPos.y = TweenMath.EaseInQuint(v_NowPos.y, v_TargetTrans[i].position.y, v_Prograss);
                
                m_AssistantArr[i].m_Trans.position = v_NowPos;
            }

            if (v_Prograss >= 1f)
            {
                if (p_Union)
                {
                    m_MainShip.SetUnionAssitant(m_AssistantArr);
                }
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 스테이지 루틴
    /// </summary>
    public void StageRoutine()
    {
        // Stops a previous run started here before starting another.
        if (m_StageRoutine != null)
        {
            StopCoroutine(m_StageRoutine);
            m_StageRoutine = null;
        }
        m_StageRoutine = _StageRoutine();
        StartCoroutine(m_StageRoutine);
    }
    /// <summary>
    /// Hands the spawn to StageManager. A stage still in Stage_Ready gets stage_ready; otherwise
    /// m_IsContinue picks the path and is reset to 0. Mode 1 sends stage_end when all enemies are
    /// dead, then resumes only if the stage is now in Stage_Ready; if not, no message is sent.
    /// Modes 2 and 0 send stage_resume.
    /// </summary>
    IEnumerator _StageRoutine()
    {
        if (NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Ready)
        {
            yield return StartCoroutine(StageStart());
        }
        else
        {
            if (m_IsContinue.Equals(1))
            {
                m_IsContinue = 0;
                if(NormalSingleton<StageManager>.instance.EnemyAllDeathCheck())
                {
                    NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_end, null);
                }
                if (NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Ready)
                {
                    yield return StartCoroutine(StageReStart());
                }
            }
            else if(m_IsContinue.Equals(2))
            {
                m_IsContinue = 0;
                yield return StartCoroutine(StageReStart());
            }
            else
            {
                yield return StartCoroutine(StageReStart());
            }
        }
    }

    /// <summary>
    /// Each of these two sends one message to StageManager and waits for the end of the frame.
    /// </summary>
    IEnumerator StageStart()
    {
        NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_ready, null);
        yield return Yielders.EndOfFrame;
    }
    IEnumerator StageReStart()
    {
        NormalSingleton<StageManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_stage_resume, null);
        yield return Yielders.EndOfFrame;
    }

    /// <summary>
    /// #Bomb
    /// </summary>
    public bool CreateBomb()
    {
        // Refuses when the player has no bomb data, or when there is no ship and the player is not
        // in PlayerPlay. Otherwise a bomb is used only while m_BombCount is above zero: with 1
        // bomb the call returns true and leaves 0, and the next call returns false. The bomb comes
        // from the bomb pool and explodes with the bomb data's Power.
        if ((MainShip == null && !_InGamePlayerState.Equals(InGamePlayerState.PlayerPlay)) ||
            DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BombInfo == null)
            return false;

        if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BombCount > 0)
        {
            DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BombCount--;
            NormalSingleton<UiIngameController>.instance.BombCountUIRefresh();
            m_Bomb = NormalSingleton<BombPoolManager>.instance.Get_pool_object(DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BombInfo.PrefabName);
            m_Bomb.SetAndPlayBomb(BombType.Explosion, DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BombInfo.Power);
            return true;
        }

        return false;
    }

    #region 초클 궁폭계(넘블럭)
    /// <summary>
    /// Skips stages in a warp; does nothing if the ship is already warping.
    /// StageManager.SuperWarpStage advances the stage and returns the formations to wait for, and
    /// the accumulated stage number is read before and after it to score the skip. Item warps
    /// (p_IsMaxStage false) stop if the stage is in Stage_Ready, after the advance has been made.
    /// Nitro warps need p_info, since its Score is read.
    /// </summary>
    public void SuperWarp(int p_WarpStageNum, bool p_IsMaxStage = false, table_Nitro_Info p_info = null)
    {
        if (MainShip.ShipState == ShipState.SuperWarp) return;

        m_WarpScore = 0;
        m_PreStage = 0;
        m_CurrStage = 0;

        m_PreStage = NormalSingleton<StageManager>.instance.AccumelageStageNumber;
        System.Collections.Generic.List<WarpFormation> v_WarpFormationList = NormalSingleton<StageManager>.instance.SuperWarpStage(p_WarpStageNum,p_IsMaxStage);
        m_CurrStage = NormalSingleton<StageManager>.instance.AccumelageStageNumber;
        MainShip.StopPowerItem();

        if(!p_IsMaxStage)
        {
            if (NormalSingleton<StageManager>.instance._StageState == StageState.Stage_Ready) return;
            NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_booster_use, null);
            // An item warp adds 4500 plus 4500 × 0.2 × i, rounded, for each skipped stage i. From
            // stage 2 to 4: stage 3 gives 4500 + 2700 = 7200, stage 4 gives 4500 + 3600 = 8100,
            // total 15300.
            for (int i = (m_PreStage + 1); i <= m_CurrStage; i++)
            {
                m_WarpScore += 4500 + Mathf.RoundToInt(4500f * (i * 0.2f));
            }
            m_WarpType = InGameWarpType.Item;
        }
        else
        {
            m_WarpScore = p_info.Score;

            // The nitro bonus is BoosterScore percent of the base: Score 1000 with BoosterScore 20
            // gives 1000 + 200 = 1200.
            if (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterScore > 0)
            {
                m_WarpScore += Mathf.RoundToInt(p_info.Score * (DontDestroySingleton<InGameDataManager>.instance.m_PlayerData.m_BoosterScore * 0.01f));
            }
            m_WarpType = InGameWarpType.Nitro;
        }

        // The ship enters the warp state, effects and sound start, and every background speeds up
        // until the warp ends.
        MainShip.ShipState = ShipState.SuperWarp;
        MainShip.SuperWarpOnOff(true);
        MainShip.SuperWarpMove(true);
        DontDestroySingleton<GalaxySoundManager>.instance.PlayNormalSound(SfxName.sfx_ch_booster);
        for (int i = 0; i < m_BackgroundArr.Length; i++)
        {
            m_BackgroundArr[i].AccelBGSpeed(5f, 10f, true);
        }
        
        // The finish waits until every returned formation reports m_IsEnd and IngameItemList is
        // empty.
        AXDontDestroyObject<CoroutineHelper>.instance.wait_event(
            () =>
            {
                bool v_Result = true;
                for (int i = 0; i < v_WarpFormationList.Count; i++)
                {
                    if(!v_WarpFormationList[i].m_IsEnd)
                    {
                        v_Result = false;
                    }
                }
                if (NormalSingleton<InGameItemManager>.instance.IngameItemList.Count > 0)
                {
                    v_Result = false;
                }
                return v_Result;

            },
            () =>
            {
                // Back to Play state and normal stage mode, then stage_ready is broadcast so the
                // stage continues after the warp.
                MainShip.ShipState = ShipState.Play;
                MainShip.SuperWarpOnOff(false);
                MainShip.SuperWarpMove(false);
                NormalSingleton<StageManager>.instance._StageMode = StageMode.NORMAL;
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_axf_ingame_stage_ready, null, null);

                if (!p_IsMaxStage)
                {
                    NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_booster_use, null);
                }
                else
                {
                    NormalSingleton<UiIngameController>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_ui_booster_end, null);
                }

                for (int i = 0; i < m_BackgroundArr.Length; i++)
                {
                    m_BackgroundArr[i].AccelBGSpeed(5f, 7f, false);
                }

                // A nitro warp also grants IngameBox boxes and completes the opening spawn by
                // setting m_IsStart and PlayerPlay, which _StartGameRoutine skipped on that path.
                // Both paths award m_WarpScore as Ruby and show it in a score label at the ship.
                if (p_IsMaxStage && p_info != null)
                {
                    DontDestroySingleton<InGameDataManager>.instance.IngameItemAddData(IngameItemType.Box, p_info.IngameBox);
                    DontDestroySingleton<InGameDataManager>.instance.IngameItemAddData(IngameItemType.Ruby, m_WarpScore);

                    UIIngameScore v_UIIngameScore = NormalSingleton<UIIngamePoolManager>.instance.Get_pool_object<UIIngameScore>("Label_Score");
                    v_UIIngameScore.SetPosition(MainShip.m_Trans.position);
                    v_UIIngameScore.SetLabelText(m_WarpScore.ToString());
                    v_UIIngameScore.PlayUI();

                    m_IsStart = true;
                    m_InGamePlayerState = InGamePlayerState.PlayerPlay;
                }
                else
                {
                    DontDestroySingleton<InGameDataManager>.instance.IngameItemAddData(IngameItemType.Ruby, m_WarpScore);

                    UIIngameScore v_UIIngameScore = NormalSingleton<UIIngamePoolManager>.instance.Get_pool_object<UIIngameScore>("Label_Score");
                    v_UIIngameScore.SetPosition(MainShip.m_Trans.position);
                    v_UIIngameScore.SetLabelText(m_WarpScore.ToString());
                    v_UIIngameScore.PlayUI();
                }
            });
    }

    #endregion

    /// <summary>
    /// #Ingame End
    /// </summary>
    void IngameEnd()
    {
        // Clears the prefab cache and tells the shared CoroutineHelper to stop its coroutines
        // before loading the lobby.
        GallgPreafabCacshe.ClearCache();
        AXDontDestroyObject<CoroutineHelper>.instance.AllStopCorutine();
        StartCoroutine(LoadSceneAsyncByName("LobbyScene"));
        // Time.timeScale is global and survives the scene load, so a game ended while held is set
        // back to 1 and the UbhTimer resumed.
        if (Time.timeScale <= 0)
        {
            Time.timeScale = 1f;
            UbhSingletonMonoBehavior<UbhTimer>.Instance.Resume();
        }
    }

    AsyncOperation async;
    /// <summary>
    /// Loads the scene with activation held back until progress reaches 0.9, where Unity has
    /// finished loading and only waits for activation, then lets it activate. When m_isAdmobAction
    /// is set, an interstitial is shown and its callback clears the flag.
    /// </summary>
    public IEnumerator LoadSceneAsyncByName(string nextLevel)
    {
        async = SceneManager.LoadSceneAsync(nextLevel);
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        async.allowSceneActivation = true;
        if (DontDestroySingleton<data_manager>.instance.m_isAdmobAction)
        {
            DontDestroySingleton<GoogleAdmobManager>.instance.SetInterstitialAction(()=>
                {
                    DontDestroySingleton<data_manager>.instance.m_isAdmobAction = false;
                });
            DontDestroySingleton<GoogleAdmobManager>.instance.InterstitialShow();
        }
    }

    /// <summary>
    /// When the app goes to the background during play, broadcasts hold, which this class handles
    /// by freezing time, and opens the pause popup. Nothing happens while m_isAdmobAction is set.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && m_IngameState == InGameState.Play && !DontDestroySingleton<data_manager>.instance.m_isAdmobAction)
        {
            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_axf_ingame_hold, null, null);
            NormalSingleton<UiIngameController>.instance._UIPlayType = UiIngameController.UIPlayType.Pause;
            NormalSingleton<UIPopupPause>.instance.OpenPopupPause();
        }
    }
}

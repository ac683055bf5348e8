/*
 * Keeps one persistent copy of the logged-in player's account data and keeps it in step with shop
 * purchases, opened reward boxes, in-game item use and several countdown timers. Setup starts in
 * _Awake, which registers MessageHandler_enum with MessageManager. A later table-load message
 * queues every table through TableLoadManager and starts check_init_data, which waits until the
 * user packet exists and all tables report loaded, then sets is_initialize and marks the login
 * finished. Purchase and reward packets edit the user's lists in place and then ask the shop,
 * resource and menu widgets to redraw. The shop, box, energy and three booster countdowns are
 * coroutines held in fields, so each refresh stops the running copy before it starts a new one.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYNOVIA.Common.Utils;

/// <summary>
/// The base type is the same DontDestroySingleton used below for MessageManager, InGameDataManager
/// and GoogleAdmobManager, which those calls reach through its instance property.
/// </summary>
public class data_manager : DontDestroySingleton<data_manager> {
	
#region PUBLIC_MEMBER

    public static byte m_ResolutionAct = 0;

	/// <summary>
	/// Created in _Awake and never replaced in this class. Every purchase, reward, deck and timer
	/// method below reaches the player's lists and currencies through m_UserInfo.m_UserData.data,
	/// so they assume that chain has been filled in before they run.
	/// </summary>
	private ClientGameAccessPacket m_UserInfo;
    /// <summary>
    /// Stays false until check_init_data has seen both the user packet and all loaded tables; other
    /// code reads it only through is_initialize.
    /// </summary>
    private bool m_is_initialize;
	
#region TEST

    
    public bool is_local_play;
	public bool is_autologin;

    public bool is_renewal;

#endregion TEST

    public bool is_initialize
    {
        get { return this.m_is_initialize; }
    }
    
	//게임 전체에서 공통적으로 사용하기 위해서
	public ClientGameAccessPacket user_info
	{
		// Returns the same object that m_UserInfo holds, so changes made through either name are
		// seen through both.
		get { return this.m_UserInfo; }
	}

    //애드몹 광고 체크
    public bool m_isAdmobAction;

    /// <summary>
    /// Time left before the shop resets. ShopInitTimeRefresh sets it from a count of minutes, and
    /// ShopDataInitTimer lowers it by one second per tick and stops it at zero.
    /// </summary>
    public TimeSpan m_ShopDataInitTimeSpan;
    private IEnumerator m_ShopInitTimeRoutine;
    /// <summary>
    /// Set true when the shop countdown reaches zero or when StageOpenStateCheck opens a new stage
    /// threshold; nothing in this class sets it back to false.
    /// </summary>
    public bool m_ShopDataInit;
    /// <summary>
    /// Box reward countdown; BoxRewardInitRefresh sets it from minutes and BoxDataInitTimer counts
    /// it down to zero.
    /// </summary>
    public TimeSpan m_BoxRewardInitTimeSpan;
    private IEnumerator m_BoxRewardInitTimeRoutine;
    /// <summary>
    /// Energy countdown in seconds; EnergyInitTimeRefresh sets it and EnergyDataInitTimer counts it
    /// down.
    /// </summary>
    public TimeSpan m_EnergyInitTimeSpan;
    private IEnumerator m_EnergyInitTimeRoutine;
    /// <summary>
    /// The three booster countdowns. BoosterInitRefresh fills each from that booster's ExpireTime
    /// minus the current local time, and then each has its own coroutine that lowers it by one
    /// second per tick.
    /// </summary>
    [HideInInspector]
    public TimeSpan m_BoosterGoldTimeSpan;
    [HideInInspector]
    public TimeSpan m_BoosterScoreTimeSpan;
    [HideInInspector]
    public TimeSpan m_BoosterPowerTimeSpan;
    /// <summary>
    /// Each running timer coroutine is kept in a field so that the matching refresh can pass it to
    /// StopCoroutine before starting a fresh one. Without that, two copies would run together and
    /// take two seconds off per tick.
    /// </summary>
    private IEnumerator m_BoosterGoldTimeRoutine;
    private IEnumerator m_BoosterScoreTimeRoutine;
    private IEnumerator m_BoosterPowerTimeRoutine;
    /// <summary>
    /// This class never assigns this string. Whatever other code stored last is passed to
    /// UIPopupReward together with the reward list in SetBoxRewardData.
    /// </summary>
    [HideInInspector]
    public string m_RewardBoxNameStr;
    /// <summary>
    /// PlanetListRefresh fills this lazily from the planet table and rewrites the State of its
    /// elements on every refresh.
    /// </summary>
    public table_Planet_Info[] m_TablePlanetInfoArr;
    public LobbyPageType m_LobbyPageType;
    private AndroidJavaObject m_Activity;
    /// <summary>
    /// Upper-case country code. On Android, _Awake reads it from the default Java locale and falls
    /// back to US. On other platforms only SetIsoCodeIOS sets it, and that method falls back to EN.
    /// </summary>
    [HideInInspector]
    public string m_ISOCountryCode;
    /// <summary>
    /// Hold the popup's confirm handler and the caller's follow-up action from the moment
    /// PriceBuyCheckPopup runs until the player presses the button; a later call overwrites both.
    /// </summary>
    private UIPopupInfo.ButtonHandler m_ButtonHandler;
    private Action m_BuyCheckAction;
    /// <summary>
    /// Scratch fields reused by SetBoxRewardData and InGameConsumItemDataCheck. Each holds only the
    /// entry looked up last and carries no meaning between calls.
    /// </summary>
    private ShopTabData m_ShopTabData;
    private Ingame_Player_Data m_IngamePlayerData;
    private User_BombData m_BombData;
    private User_SheildData m_ShieldData;
    private User_NitroData m_NitroData;
    /// <summary>
    /// Holds the ShopStageOpenState read from local storage for each threshold key in
    /// StageOpenStateCheck.
    /// </summary>
    private ShopStageOpenState m_TempInt;
    /// <summary>
    /// Raw minute counts parsed from the server strings before they are turned into TimeSpan
    /// values.
    /// </summary>
    private double m_ShopInitTime;
    private double m_BoxDataInitTime;
    /// <summary>
    /// Scratch values used by BoosterInitRefresh and DeckDataSetting when they parse expiry strings
    /// and take the difference from the current time.
    /// </summary>
    private DateTime m_TempDateTime;
    private TimeSpan m_TempTimeSpan;
    private DateTime m_ExperienceTime;
    /// <summary>
    /// The scene load started by _LoadSceneAsyncByName. It is a field so that the interstitial
    /// callback can set allowSceneActivation after the coroutine has ended.
    /// </summary>
    private AsyncOperation async;
    private string m_BuyCheckStr = string.Empty;
    private StringBuilder m_StrBuil = new StringBuilder();
    /// <summary>
    /// Reused for every opened box. SetBoxRewardData clears it before refilling it.
    /// </summary>
    private List<RewardBoxData> m_RewardBoxDataList = new List<RewardBoxData>();

    [HideInInspector]
    public static SystemLanguage m_CurrentLanguage = SystemLanguage.Afrikaans;
#endregion PUBLIC_MEMBER

#region PUBLIC_FUNCTION

	// singleton인 data_manager를 초기화 해준다.
	protected override void _Awake ()
	{
        // Both flags are reset first, so is_initialize stays false until check_init_data finishes
        // and no interstitial is queued at startup.
        m_is_initialize = false;
        m_isAdmobAction = false;

		// Registration happens here, so the table-load message that drives initialisation can only
		// be handled after this has run.
		init_message_manager();  // 메시지 매니저와 시스템 초기 설정.

		// userinfo 객체 생성
		m_UserInfo = new ClientGameAccessPacket ();

        // The lobby starts on its main page.
        m_LobbyPageType = LobbyPageType.Lobby_Page;

        // Only Android reads the code here. Other platforms leave m_ISOCountryCode unset until
        // SetIsoCodeIOS is called.
        if (Application.platform == RuntimePlatform.Android)
        {
            m_ISOCountryCode = GetIsoCodeAndroid();
            // GetIsoCodeAndroid returns an empty string when the locale country is empty or any
            // Java call throws, so US is used then. Example: a locale country of "kr" becomes "KR"
            // after ToUpper.
            if(string.IsNullOrEmpty(m_ISOCountryCode)) {
                m_ISOCountryCode = "US";
            }
            m_ISOCountryCode = m_ISOCountryCode.ToUpper();
        }
    }
    /// <summary>
    /// Calls java.util.Locale.getDefault().getCountry() through Unity's Java bridge and returns the
    /// result as it is. It returns an empty string on other platforms, when the result is empty, or
    /// when a Java call fails.
    /// </summary>
    public string GetIsoCodeAndroid() {
        if(Application.platform == RuntimePlatform.Android) {
            string l_IsoCode = null;
            // There are two try blocks. The inner one catches failures of the locale lookup, and
            // the outer one catches failures while getting the Unity player class or the current
            // activity. Both only log the exception and fall through to the empty string.
            try {
                // The using blocks dispose each Java reference when its block exits, including on
                // the early return.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
                    {
                        try {
                            using (AndroidJavaClass locale = new AndroidJavaClass("java.util.Locale")) {
                                using (AndroidJavaObject localplace = locale.CallStatic<AndroidJavaObject>("getDefault")) 
                                {
                                    l_IsoCode = localplace.Call<string>("getCountry");
                                    if(!string.IsNullOrEmpty(l_IsoCode)) {
                                        return l_IsoCode;
                                    }
                                }
                            }
                        }catch(Exception ex_1) {
                            Debug.Log("Exception tel = "+ex_1);
                        }
                    }
                }
            }catch (Exception ex_3) {
                Debug.Log("Exception all = "+ex_3);
            }
        }
        return String.Empty;
    }
    /// <summary>
    /// Stores a code supplied by the caller. A null or empty code becomes EN, and the result is
    /// always upper-cased, so "jp" becomes "JP".
    /// </summary>
    public void SetIsoCodeIOS(string p_Code) {
        m_ISOCountryCode = p_Code;
        if(string.IsNullOrEmpty(m_ISOCountryCode)) {
            m_ISOCountryCode = "EN";
        }
        m_ISOCountryCode = m_ISOCountryCode.ToUpper();
    }
    /// <summary>
    /// Runs from the table-load message after init_tables has queued every load. The waiting
    /// happens in a coroutine, so the message handler returns at once.
    /// </summary>
    private void start_check_data()
    {
        StartCoroutine(check_init_data());
    }

	// 데이터들이 모두 초기화 될 때 까지 기다린다.
     private IEnumerator check_init_data()
	{			// all data recieve -> table load sequence
        // Polls once per frame end. is_init_user_info is true as soon as _Awake has created the
        // packet object, whatever it holds, so the second loop over the tables decides when this
        // finishes.
        while (!is_init_user_info())
			yield return Yielders.EndOfFrame;

        while (!is_init_tables())
			yield return Yielders.EndOfFrame;

        // Set before the login state changes, so anything that reads is_initialize when the state
        // switches to Login_Finished gets true.
        m_is_initialize = true;

        LoginSystem.instance._Login_State = LoginState.Login_Finished;
    }

	// 모든 테이블이 로드되었는지 반환한다.
	private bool is_init_tables()
	{
		// The answer comes entirely from TableLoadManager, which init_tables asked to load each
		// table.
		return TableLoadManager.instance.is_all_data_load_finished ();
	}

    // 엑세스데이터가 잘 초기화 되었는지 반환한다.
    private bool is_init_user_info()
    {
        // Checks only that the packet object exists, not what it contains.
        return m_UserInfo != null;
    }
    /// <summary>
    /// Removes the handler so MessageManager stops calling into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        release_message_manager();
    }


#endregion PUBLIC_FUNCTION


#region INIT_FUNCTION

	//메시지 매니저에게 관련 메시지가 왔을 때 전달받을 핸들러를 지정한다
	private void init_message_manager()
	{
		// Subscribes MessageHandler_enum to the five message kinds listed here and to no others.
		DontDestroySingleton<MessageManager>.instance.AddReceiver(MessageHandler_enum, new e_message_manager[]
		{
			e_message_manager.e_message_inside_access_finished,
            e_message_manager.e_message_inside_gamedata_tableload,
            e_message_manager.e_message_inside_gamelocaldata_init,
            e_message_manager.e_message_inside_game_shop_buyitem_refresh,
            e_message_manager.e_message_inside_game_start
        });
	}

	private void release_message_manager()
	{
        // Removal takes the same method group that init_message_manager registered, so both must
        // keep passing MessageHandler_enum.
        MessageManager.SAFE_RemoveAllReceiver(MessageHandler_enum);
	}

	// 특정 메시지가 발생했을 때, data_manager에서 수행할 액션을 정의
	private void MessageHandler_enum( e_message_manager message, System.Object obj )
	{
		// Chooses an action by message kind. Only the shop refresh case uses obj, and it casts it
		// with as, so a payload of another type arrives there as null.
		switch(message)
		{
			// The access-finished message is subscribed, but this case takes no action.
			case e_message_manager.e_message_inside_access_finished:
				break;


			// 테이블 로드
			case e_message_manager.e_message_inside_gamedata_tableload:
				// init_tables must run before start_check_data, because the wait asks
				// TableLoadManager about the loads these calls queued.
				init_tables();
				start_check_data();
				break;


            //로컬 데이터 설정
			case e_message_manager.e_message_inside_gamelocaldata_init:
				init_gamelocal_data();
				break;

            //게임 상점 구매 정보 갱신
            case e_message_manager.e_message_inside_game_shop_buyitem_refresh:
                BuyShopDataRefresh(obj as ShopBuyItemPacket);
                break;

            //게임 시작
            case e_message_manager.e_message_inside_game_start:
                 // The prefab cache is cleared before the in-game scene starts loading.
                 // LoadSceneAsyncByName may then hold activation back until an interstitial ad
                 // closes.
                 GallgPreafabCacshe.ClearCache();
                LoadSceneAsyncByName("IngameScene");
                break;

			default:
				break;
		}
	}

	// 모든 로컬 테이블을 로드
	private void init_tables()
	{
		// Queues each table type with TableLoadManager in this order, with text localisation
		// started between the chip and in-app item tables. check_init_data later asks
		// TableLoadManager whether all of them have finished.
		TableLoadManager.instance.TableLoading<table_Stage>();
        TableLoadManager.instance.TableLoading<table_Pattern>();
        TableLoadManager.instance.TableLoading<table_Ship>();
        TableLoadManager.instance.TableLoading<table_Bullet_Type>();
        TableLoadManager.instance.TableLoading<table_Bullet_Angle>();
        TableLoadManager.instance.TableLoading<table_Enemy>();
        TableLoadManager.instance.TableLoading<table_Parts>();
        TableLoadManager.instance.TableLoading<table_Wing>();
        TableLoadManager.instance.TableLoading<table_Helper>();
        TableLoadManager.instance.TableLoading<table_Shield>();
        TableLoadManager.instance.TableLoading<table_Bomb>();
        TableLoadManager.instance.TableLoading<table_IngameItem>();
        TableLoadManager.instance.TableLoading<table_Boss>();
        TableLoadManager.instance.TableLoading<table_Card_Upgrade>();
        TableLoadManager.instance.TableLoading<table_Nitro>();
        TableLoadManager.instance.TableLoading<table_Mission>();
        TableLoadManager.instance.TableLoading<table_RewardBox_Battle>();
        TableLoadManager.instance.TableLoading<table_RewardBox_Mission>();
        TableLoadManager.instance.TableLoading<table_RewardBox_Rank>();
        TableLoadManager.instance.TableLoading<table_Gold>();
        TableLoadManager.instance.TableLoading<table_Chip>();

        TextLocalizeManager.instance.SetTextLocalLoad();

        TableLoadManager.instance.TableLoading<table_InappItem>();
        TableLoadManager.instance.TableLoading<table_Badge>();
        TableLoadManager.instance.TableLoading<table_Planet>();
        TableLoadManager.instance.TableLoading<table_FreeExperience>();
        TableLoadManager.instance.TableLoading<table_BoosterShop>();
    }
    /// <summary>
    /// Writes default local settings. Music and sound effects are stored as 1 and applied to
    /// GalaxySoundManager at once. The deck number becomes 1, the three stage-open keys and the
    /// tutorial-complete key become 0, the tutorial state becomes 37, and both notice keys become
    /// 0.
    /// </summary>
    private void init_gamelocal_data() {
        //Init
        game_local_data.set_local_data_int(Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Music), 1);
        GalaxySoundManager.instance.MusicOnOff(1);
        game_local_data.set_local_data_int(Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Sfx), 1);
        GalaxySoundManager.instance.SfxOnOff(1);
        game_local_data.set_local_data_int("DeckNumber", 1);
        game_local_data.set_local_data_int("StageOpen10", 0);
        game_local_data.set_local_data_int("StageOpen20", 0);
        game_local_data.set_local_data_int("StageOpen30", 0);
        game_local_data.set_local_data_int("TutoralComplete", 0);
        game_local_data.set_local_data_int("TutorialState", 37);
        game_local_data.set_local_data_int("GameNoticeKey", 0);         //게임 공지 넘버
        game_local_data.set_local_data_int("GameHelpKey", 0);           //헬프 공지 넘버

    }

#endregion INIT_FUNCTION

        #region BUY_SHOP_FUNCTION
        /// <summary>
        /// Applies one server-confirmed purchase to the cached user data. The item part of the
        /// packet carries new totals, so owned entries are overwritten rather than added to, and
        /// the price part is then handled by PriceValueRefresh. Ships, wings, shields, bombs,
        /// helpers and nitros are matched on both ListSN and Index, and a new entry is created when
        /// none matches.
        /// </summary>
        private void BuyShopDataRefresh(ShopBuyItemPacket p_Packet)
    {
        ShopBuyItemInfoData v_ItemInfoData = p_Packet.data.ItemInfo;
        ShopBuyItemPriceInfoData v_PriceInfoData = p_Packet.data.PriceInfo;
        switch ((ItemType)v_ItemInfoData.ItemType)
        {
            // For a new ship, the third constructor argument is 1, in the place where
            // SetBoxRewardData passes the item's Level. The ship scroll is redrawn only while the
            // shop is active, so a purchase made elsewhere just updates the data.
            case ItemType.SHIP:
                User_ShipData v_ShipData = m_UserInfo.m_UserData.data.UserShipList.Where(x => x.ListSN == v_ItemInfoData.ListSN && x.Index == v_ItemInfoData.Index).FirstOrDefault();
                if (v_ShipData != null)
                {
                    v_ShipData.Count = v_ItemInfoData.Count;
                    v_ShipData.BuyCount = v_ItemInfoData.BuyCount;
                }
                else
                {
                    m_UserInfo.m_UserData.data.UserShipList.Add(new User_ShipData(v_ItemInfoData.ListSN, v_ItemInfoData.Index, 1, v_ItemInfoData.Count, 0, v_ItemInfoData.BuyCount, 0, string.Empty, 0, 0));
                }
                if (UIShop.instance.isActiveAndEnabled)
                {
                    UIShop.instance.GetShopGalaxyScroll<UIShopShipScroll>(ItemType.SHIP).Reflash();
                }
                break;
            case ItemType.WING:
                User_WingData v_WingData = m_UserInfo.m_UserData.data.UserWingList.Where(x => x.ListSN == v_ItemInfoData.ListSN && x.Index == v_ItemInfoData.Index).FirstOrDefault();
                if (v_WingData != null)
                {
                    v_WingData.Count = v_ItemInfoData.Count;
                    v_WingData.BuyCount = v_ItemInfoData.BuyCount;
                }
                else
                {
                    m_UserInfo.m_UserData.data.UserWingList.Add(new User_WingData(v_ItemInfoData.ListSN, v_ItemInfoData.Index, 1, v_ItemInfoData.Count, 0, v_ItemInfoData.BuyCount, 0, string.Empty, 0, 0));
                }
                if (UIShop.instance.isActiveAndEnabled)
                {
                    UIShop.instance.GetShopGalaxyScroll<UIShopWingScroll>(ItemType.WING).Reflash();
                }

                break;
            case ItemType.GOLD:
                // Buying gold or cash sets the balance to the packet's Count instead of adding to
                // it.
                m_UserInfo.m_UserData.data.UserGameData.Gold = v_ItemInfoData.Count;
                break;
            case ItemType.CASH:
                m_UserInfo.m_UserData.data.UserGameData.Cash = v_ItemInfoData.Count;
                break;
            case ItemType.SHIELD:
                // Shields, bombs and nitros keep only a count. An existing entry has its Count
                // replaced, and a missing one is created with the packet's count.
                User_SheildData v_SheildData = m_UserInfo.m_UserData.data.UserShieldList.Where(x => x.ListSN == v_ItemInfoData.ListSN && x.Index == v_ItemInfoData.Index).FirstOrDefault();
                if (v_SheildData != null)
                {
                    v_SheildData.Count = v_ItemInfoData.Count;
                }
                else
                {
                    m_UserInfo.m_UserData.data.UserShieldList.Add(new User_SheildData(v_ItemInfoData.ListSN, v_ItemInfoData.Index, v_ItemInfoData.Count, 0, string.Empty, 0));
                }
                if (UIShop.instance.isActiveAndEnabled)
                {
                    UIShop.instance.GetShopGalaxyScroll<UIShopETCScroll>(ItemType.SHIELD).Reflash();
                }
                break;
            case ItemType.BOMB:
                User_BombData v_BombData = m_UserInfo.m_UserData.data.UserBombList.Where(x => x.ListSN == v_ItemInfoData.ListSN && x.Index == v_ItemInfoData.Index).FirstOrDefault();
                if (v_BombData != null)
                {
                    v_BombData.Count = v_ItemInfoData.Count;
                }
                else
                {
                    m_UserInfo.m_UserData.data.UserBombList.Add(new User_BombData(v_ItemInfoData.ListSN, v_ItemInfoData.Index, v_ItemInfoData.Count, 0, string.Empty, 0));
                }
                if (UIShop.instance.isActiveAndEnabled)
                {
                    UIShop.instance.GetShopGalaxyScroll<UIShopETCScroll>(ItemType.BOMB).Reflash();
                }

                break;
            case ItemType.HELPER:
                // Helpers have no count. An existing entry is left unchanged, and only a missing
                // one is added.
                User_HelperData v_HelperData = m_UserInfo.m_UserData.data.UserHelperList.Where(x => x.ListSN == v_ItemInfoData.ListSN && x.Index == v_ItemInfoData.Index).FirstOrDefault();

                if (v_HelperData == null)
                {
                    m_UserInfo.m_UserData.data.UserHelperList.Add(new User_HelperData(v_ItemInfoData.ListSN, v_ItemInfoData.Index, 0, string.Empty, 0));
                }
                if (UIShop.instance.isActiveAndEnabled)
                {
                    UIShop.instance.GetShopGalaxyScroll<UIShopHelperScroll>(ItemType.HELPER).Reflash();
                }

                break;

            case ItemType.NITRO:
                User_NitroData v_NitriData = m_UserInfo.m_UserData.data.UserNitroList.Where(x => x.ListSN == v_ItemInfoData.ListSN && x.Index == v_ItemInfoData.Index).FirstOrDefault();
                if (v_NitriData != null)
                {
                    v_NitriData.Count = v_ItemInfoData.Count;
                }
                else
                {
                    m_UserInfo.m_UserData.data.UserNitroList.Add(new User_NitroData(v_ItemInfoData.ListSN, v_ItemInfoData.Index, v_ItemInfoData.Count, 0, string.Empty, 0));
                }
                if (UIShop.instance.isActiveAndEnabled)
                {
                    UIShop.instance.GetShopGalaxyScroll<UIShopETCScroll>(ItemType.NITRO).Reflash();
                }

                break;
            default:
                break;
        }
        // Runs for every item type, including unknown ones that fell to default, and then
        // refreshes the deck badge counts on the main menu.
        PriceValueRefresh(v_PriceInfoData);
        UIMainMenu.instance.UIDeckBadgeCountRefresh();
    }
    /// <summary>
    /// Takes a purchase price off gold or cash, depending on the packet's buy type. Example: Gold
    /// 500 and Price 120 leave 380. Any other type changes nothing, but the resource bar is still
    /// redrawn.
    /// </summary>
    public void PriceValueRefresh(ShopBuyItemPriceInfoData p_Data)
    {
        switch ((BuyType)p_Data.Type)
        {
            case BuyType.GOLD:
                m_UserInfo.m_UserData.data.UserGameData.Gold -= p_Data.Price;
                break;
            case BuyType.CASH:
                m_UserInfo.m_UserData.data.UserGameData.Cash -= p_Data.Price;
                break;
            default:
                break;
        }
        // Unlike the other overload, this redraw does not check isActiveAndEnabled first.
        UIResources.instance.Reflash();
    }
    /// <summary>
    /// Adds instead of subtracting and is keyed by ItemType rather than BuyType. Example: GOLD with
    /// 50 turns 380 into 430. The resource bar is redrawn only if it is active and enabled.
    /// </summary>
    public void PriceValueRefresh(ItemType p_Type, int p_Value)
    {
        switch (p_Type)
        {
            case ItemType.GOLD:
                m_UserInfo.m_UserData.data.UserGameData.Gold += p_Value;
                break;
            case ItemType.CASH:
                m_UserInfo.m_UserData.data.UserGameData.Cash += p_Value;
                break;
            default:
                break;
        }
        if (UIResources.instance.isActiveAndEnabled)
        {
            UIResources.instance.Reflash();
        }
    }
    /// <summary>
    /// Returns 0 when the balance covers p_UsePrice. Otherwise it shows a two-button notice and
    /// returns p_Type, so any non-zero result means the balance was short. Every p_Type other than
    /// the gold value is checked against cash. Example: Cash 30 with a price of 50 returns the type
    /// that was passed in and shows the ruby shortage text.
    /// </summary>
    public int PriceBuyCheckPopup(int p_Type, int p_UsePrice, Action p_Action = null)
    {
        int v_Price = 0;
        // The action is stored even when the balance is enough, replacing any earlier one; only
        // the popup's button ever runs it.
        m_BuyCheckAction = p_Action;
        if (p_Type == (int)BuyType.GOLD)
        {
            v_Price = m_UserInfo.m_UserData.data.UserGameData.Gold;
        }
        else
        {
            v_Price = m_UserInfo.m_UserData.data.UserGameData.Cash;
        }
        // The comparison is strictly less than, so a balance equal to the price passes.
        if (v_Price < p_UsePrice)
        {
            if (p_Type == (int)BuyType.GOLD)
            {
                m_BuyCheckStr = TextLocalizeManager.instance.GetLocalizeText("Contents_Shop_Lackgold");
                // When pressed, the confirm handler opens the shop if it is not already showing,
                // switches it to the gold tab and then runs the stored action. It reads
                // m_BuyCheckAction at press time, so a later call to this method changes which
                // action runs.
                m_ButtonHandler = delegate ()
                {
                    if (!UIShop.instance.isActiveAndEnabled)
                    {
                        UIMainMenu.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Shop);
                    }
                    UIShop.instance.ForceShopMoneyToggle(UIShop.ShopMoneyType.Gold);
                    if (m_BuyCheckAction != null)
                    {
                        m_BuyCheckAction();
                    }
                };
            }
            else
            {
                m_BuyCheckStr = TextLocalizeManager.instance.GetLocalizeText("Contents_Shop_LackRuby");
                m_ButtonHandler = delegate ()
                {
                    if (!UIShop.instance.isActiveAndEnabled)
                    {
                        UIMainMenu.instance.ForceChangeMainMenu(UIMainMenu.MainMenuType.Shop);
                    }
                    UIShop.instance.ForceShopMoneyToggle(UIShop.ShopMoneyType.Ruby);
                    if (m_BuyCheckAction != null)
                    {
                        m_BuyCheckAction();
                    }
                };
            }
            // A two-button notice with the lack text as its body and no second handler.
            UIPopupInfo.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button2, TextLocalizeManager.instance.GetLocalizeText(TextKeyType.Popup_Title_Notice), m_BuyCheckStr, m_ButtonHandler, null);
            return p_Type;
        }
        return 0;
    }
    /// <summary>
    /// If the player's Stage is below the stage required for the item's class, shows a one-button
    /// notice formatted with that stage and returns it; otherwise returns 0. Rare needs 5, Unique
    /// 10 and Legend 20. Any other class needs 0 and passes unless Stage is negative. Example:
    /// Unique with Stage 7 returns 10.
    /// </summary>
    public int BuyStageDistanceCheck(ClassType p_ClassType)
    {
        int v_SatgeUnlock = 0;
        switch (p_ClassType)
        {
            case ClassType.Rare:
                v_SatgeUnlock = 5;
                break;
            case ClassType.Unique:
                v_SatgeUnlock = 10;
                break;
            case ClassType.Legend:
                v_SatgeUnlock = 20;
                break;
        }
        if (m_UserInfo.m_UserData.data.UserGameData.Stage < v_SatgeUnlock)
        {
            UIPopupInfo.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, TextLocalizeManager.instance.GetLocalizeText("Popup_Title_Notice"), string.Format(TextLocalizeManager.instance.GetLocalizeText("Contents_Shop_NitroMessage"), v_SatgeUnlock), null, null);
            return v_SatgeUnlock;
        }
        return 0;
    }

    /// <summary>
    /// Applies every item in an opened box to the user data and builds the list shown by the reward
    /// popup, adding one RewardBoxData per entry whose type is handled. Ships and wings read
    /// ItemInfo01, helpers and consumables read ItemInfo02, and gold and cash use ItemValue.
    /// Unknown types add nothing. After the loop, the popup, the resource bar and the current main
    /// menu tab are refreshed.
    /// </summary>
    public void SetBoxRewardData(BoxRewardPacket p_Packet)
    {
        // Cleared first because the same list is reused for each box.
        m_RewardBoxDataList.Clear();
        TextLocalizeManager v_TextLocalizeManager = TextLocalizeManager.instance;
        for (int v_Count = 0; v_Count < p_Packet.data.Count; v_Count++)
        {
            switch ((ItemType)p_Packet.data[v_Count].ItemType)
            {
                case ItemType.SHIP:
                    var v_IndexCheckShip = m_UserInfo.m_UserData.data.UserShipList.Where(x => x.ListSN == p_Packet.data[v_Count].ItemInfo01.ListSN && x.Index == p_Packet.data[v_Count].ItemInfo01.Index).FirstOrDefault();
                    if (v_IndexCheckShip != null)
                    {
                        // For a ship already owned, only Count is replaced and level and buy count
                        // stay as they were. A new entry takes its level, count and buy count from
                        // the packet.
                        v_IndexCheckShip.Count = p_Packet.data[v_Count].ItemInfo01.Count;
                    }
                    else
                    {
                        m_UserInfo.m_UserData.data.UserShipList.Add(new User_ShipData(p_Packet.data[v_Count].ItemInfo01.ListSN, p_Packet.data[v_Count].ItemInfo01.Index, p_Packet.data[v_Count].ItemInfo01.Level, p_Packet.data[v_Count].ItemInfo01.Count, 0, p_Packet.data[v_Count].ItemInfo01.BuyCount, 0, string.Empty, 0, 0));
                    }
                    // The ship table row for this Index supplies the class background, the prefab
                    // name and the localised class and type texts. The popup shows RewardCount,
                    // which is separate from the new total in Count.
                    table_Ship_Info v_RewardInfoShip = TableLoadManager.instance.get_table<table_Ship>().get_object<table_Ship_Info>(p_Packet.data[v_Count].ItemInfo01.Index);
                    m_RewardBoxDataList.Add(new RewardBoxData(GallgDefine.GetClassRewardBGImg(v_RewardInfoShip.Class), v_RewardInfoShip.PrefabName, v_TextLocalizeManager.GetLocalizeText(v_RewardInfoShip.ClassTextKey), v_TextLocalizeManager.GetLocalizeText(v_RewardInfoShip.TypeTextKey), p_Packet.data[v_Count].ItemInfo01.RewardCount));
                    break;
                case ItemType.WING:
                    var v_IndexCheckWing = m_UserInfo.m_UserData.data.UserWingList.Where(x => x.ListSN == p_Packet.data[v_Count].ItemInfo01.ListSN && x.Index == p_Packet.data[v_Count].ItemInfo01.Index).FirstOrDefault();
                    if (v_IndexCheckWing != null)
                    {
                        v_IndexCheckWing.Count = p_Packet.data[v_Count].ItemInfo01.Count;
                    }
                    else
                    {
                        m_UserInfo.m_UserData.data.UserWingList.Add(new User_WingData(p_Packet.data[v_Count].ItemInfo01.ListSN, p_Packet.data[v_Count].ItemInfo01.Index, p_Packet.data[v_Count].ItemInfo01.Level, p_Packet.data[v_Count].ItemInfo01.Count, 0, p_Packet.data[v_Count].ItemInfo01.BuyCount, 0, string.Empty, 0, 0));
                    }
                    table_Wing_Info v_RewardInfoWing = TableLoadManager.instance.get_table<table_Wing>().get_object<table_Wing_Info>(p_Packet.data[v_Count].ItemInfo01.Index);
                    m_RewardBoxDataList.Add(new RewardBoxData(GallgDefine.GetClassRewardBGImg(v_RewardInfoWing.Class), v_RewardInfoWing.PrefabName, v_TextLocalizeManager.GetLocalizeText(v_RewardInfoWing.ClassTextKey), v_TextLocalizeManager.GetLocalizeText(v_RewardInfoWing.TypeTextKey), p_Packet.data[v_Count].ItemInfo01.RewardCount));
                    break;
                case ItemType.HELPER:
                    // Like a purchase, a helper reward only adds an entry when none matches; an
                    // owned helper is left as it is.
                    var v_IndexCheckHelper = m_UserInfo.m_UserData.data.UserHelperList.Where(x => x.ListSN == p_Packet.data[v_Count].ItemInfo02.ListSN && x.Index == p_Packet.data[v_Count].ItemInfo02.Index).FirstOrDefault();
                    if (v_IndexCheckHelper == null)
                    {
                        m_UserInfo.m_UserData.data.UserHelperList.Add(new User_HelperData(p_Packet.data[v_Count].ItemInfo02.ListSN, p_Packet.data[v_Count].ItemInfo02.Index, 0, string.Empty, 0));
                    }
                    table_Helper_Info v_RewardInfoHelper = TableLoadManager.instance.get_table<table_Helper>().get_object<table_Helper_Info>(p_Packet.data[v_Count].ItemInfo02.Index);
                    m_RewardBoxDataList.Add(new RewardBoxData(GallgDefine.GetClassRewardBGImg(v_RewardInfoHelper.Class), v_RewardInfoHelper.PrefabName, v_TextLocalizeManager.GetLocalizeText(v_RewardInfoHelper.ClassTextKey), v_TextLocalizeManager.GetLocalizeText(v_RewardInfoHelper.TypeTextKey), p_Packet.data[v_Count].ItemInfo02.RewardCount));
                    break;

                case ItemType.SHIELD:
                    var v_IndexCheckShield = m_UserInfo.m_UserData.data.UserShieldList.Where(x => x.ListSN == p_Packet.data[v_Count].ItemInfo02.ListSN && x.Index == p_Packet.data[v_Count].ItemInfo02.Index).FirstOrDefault();
                    if (v_IndexCheckShield != null)
                    {
                        v_IndexCheckShield.Count = p_Packet.data[v_Count].ItemInfo02.Count;
                    }
                    else
                    {
                        m_UserInfo.m_UserData.data.UserShieldList.Add(new User_SheildData(p_Packet.data[v_Count].ItemInfo02.ListSN, p_Packet.data[v_Count].ItemInfo02.Index, p_Packet.data[v_Count].ItemInfo02.Count, 0, string.Empty, 0));
                    }
                    table_Shield_Info v_RewardInfoShield = TableLoadManager.instance.get_table<table_Shield>().get_object<table_Shield_Info>(p_Packet.data[v_Count].ItemInfo02.Index);
                    // The icon comes from the player's Tab04 shop entry with the same ItemIndex.
                    // SingleOrDefault throws if more than one entry matches.
                    m_ShopTabData = user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == p_Packet.data[v_Count].ItemInfo02.Index).SingleOrDefault();
                    m_RewardBoxDataList.Add(new RewardBoxData("Ui_Img_Card_RewardECT", m_ShopTabData.IconImage, v_TextLocalizeManager.GetLocalizeText(v_RewardInfoShield.ClassTextKey), v_TextLocalizeManager.GetLocalizeText(v_RewardInfoShield.TypeTextKey), p_Packet.data[v_Count].ItemInfo02.RewardCount));
                    break;
                case ItemType.BOMB:
                    var v_IndexCheckBomb = m_UserInfo.m_UserData.data.UserBombList.Where(x => x.ListSN == p_Packet.data[v_Count].ItemInfo02.ListSN && x.Index == p_Packet.data[v_Count].ItemInfo02.Index).FirstOrDefault();
                    if (v_IndexCheckBomb != null)
                    {
                        v_IndexCheckBomb.Count = p_Packet.data[v_Count].ItemInfo02.Count;
                    }
                    else
                    {
                        m_UserInfo.m_UserData.data.UserBombList.Add(new User_BombData(p_Packet.data[v_Count].ItemInfo02.ListSN, p_Packet.data[v_Count].ItemInfo02.Index, p_Packet.data[v_Count].ItemInfo02.Count, 0, string.Empty, 0));
                    }
                    table_Bomb_Info v_RewardInfoBomb = TableLoadManager.instance.get_table<table_Bomb>().get_object<table_Bomb_Info>(p_Packet.data[v_Count].ItemInfo02.Index);
                    m_ShopTabData = user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == p_Packet.data[v_Count].ItemInfo02.Index).SingleOrDefault();
                    m_RewardBoxDataList.Add(new RewardBoxData("Ui_Img_Card_RewardECT", m_ShopTabData.IconImage, v_TextLocalizeManager.GetLocalizeText(v_RewardInfoBomb.ClassTextKey), v_TextLocalizeManager.GetLocalizeText(v_RewardInfoBomb.TypeTextKey), p_Packet.data[v_Count].ItemInfo02.RewardCount));
                    break;

                case ItemType.NITRO:
                    var v_IndexCheckNitro = m_UserInfo.m_UserData.data.UserNitroList.Where(x => x.ListSN == p_Packet.data[v_Count].ItemInfo02.ListSN && x.Index == p_Packet.data[v_Count].ItemInfo02.Index).FirstOrDefault();
                    if (v_IndexCheckNitro != null)
                    {
                        v_IndexCheckNitro.Count = p_Packet.data[v_Count].ItemInfo02.Count;
                    }
                    else
                    {
                        m_UserInfo.m_UserData.data.UserNitroList.Add(new User_NitroData(p_Packet.data[v_Count].ItemInfo02.ListSN, p_Packet.data[v_Count].ItemInfo02.Index, p_Packet.data[v_Count].ItemInfo02.Count, 0, string.Empty, 0));
                    }
                    table_Nitro_Info v_RewardInfoNitro = TableLoadManager.instance.get_table<table_Nitro>().get_object<table_Nitro_Info>(p_Packet.data[v_Count].ItemInfo02.Index);
                    m_ShopTabData = user_info.m_UserData.data.UserShopData.Tab04.Where(x => x.ItemIndex == p_Packet.data[v_Count].ItemInfo02.Index).SingleOrDefault();
                    m_RewardBoxDataList.Add(new RewardBoxData("Ui_Img_Card_RewardECT", m_ShopTabData.IconImage, v_TextLocalizeManager.GetLocalizeText(v_RewardInfoNitro.ClassTextKey), v_TextLocalizeManager.GetLocalizeText(v_RewardInfoNitro.TypeTextKey), p_Packet.data[v_Count].ItemInfo02.RewardCount));
                    break;
                case ItemType.GOLD:
                    // Gold and cash rewards are added to the balance, whereas purchases set it
                    // outright.
                    m_UserInfo.m_UserData.data.UserGameData.Gold += p_Packet.data[v_Count].ItemValue;
                    m_RewardBoxDataList.Add(new RewardBoxData("Ui_Img_Card_RewardECT", "Ui_Icon_Gold02", v_TextLocalizeManager.GetLocalizeText("Name_Money_Gold01"), string.Empty, p_Packet.data[v_Count].ItemValue));
                    break;
                case ItemType.CASH:
                    m_UserInfo.m_UserData.data.UserGameData.Cash += p_Packet.data[v_Count].ItemValue;
                    m_RewardBoxDataList.Add(new RewardBoxData("Ui_Img_Card_RewardECT", "Ui_Icon_Ruby02", v_TextLocalizeManager.GetLocalizeText("Name_Money_Ruby01"), string.Empty, p_Packet.data[v_Count].ItemValue));
                    break;
            }
        }
        UIPopupReward.instance.SetPopupReward(m_RewardBoxDataList, m_RewardBoxNameStr);
        UIResources.instance.Reflash();
        // Passes the menu type that is already showing to ForceChangeMainMenu, so the same tab is
        // shown again with the updated data.
        UIMainMenu.instance.ForceChangeMainMenu(UIMainMenu.instance.m_MainMenuType);
    }
    /// <summary>
    /// After play, copies the remaining bomb, shield and nitro counts from the in-game player data
    /// back into the user lists. For each kind that was equipped, a count above zero replaces the
    /// stored Count, and zero or less removes the entry. Matching here uses Index only, while the
    /// purchase code also checks ListSN.
    /// </summary>
    public void InGameConsumItemDataCheck()
    {
        m_IngamePlayerData = DontDestroySingleton<InGameDataManager>.instance.m_PlayerData;
        if (m_IngamePlayerData.m_BombInfo != null)
        {
            // SingleOrDefault throws if two owned bombs share this Index; the shield and nitro
            // lookups below behave the same way.
            m_BombData = user_info.m_UserData.data.UserBombList.Where(x => x.Index == m_IngamePlayerData.m_BombInfo.Index).SingleOrDefault();
            if (m_IngamePlayerData.m_BombCount > 0)
            {
                m_BombData.Count = m_IngamePlayerData.m_BombCount;
            }
            else
            {
                user_info.m_UserData.data.UserBombList.Remove(m_BombData);
            }
        }
        if (m_IngamePlayerData.m_ShieldInfo != null)
        {
            m_ShieldData = user_info.m_UserData.data.UserShieldList.Where(x => x.Index == m_IngamePlayerData.m_ShieldInfo.Index).SingleOrDefault();
            if (m_IngamePlayerData.m_ShieldCount > 0)
            {
                m_ShieldData.Count = m_IngamePlayerData.m_ShieldCount;
            }
            else
            {
                user_info.m_UserData.data.UserShieldList.Remove(m_ShieldData);
            }
        }
        if (m_IngamePlayerData.m_NitroInfo != null)
        {
            m_NitroData = user_info.m_UserData.data.UserNitroList.Where(x => x.Index == m_IngamePlayerData.m_NitroInfo.Index).SingleOrDefault();
            if (m_IngamePlayerData.m_NitroCount > 0)
            {
                m_NitroData.Count = m_IngamePlayerData.m_NitroCount;
            }
            else
            {
                user_info.m_UserData.data.UserNitroList.Remove(m_NitroData);
            }
        }
    }
    /// <summary>
    /// Compares the accumulated stage number with the thresholds 5, 10 and 20, stored under
    /// StageOpen10, StageOpen20 and StageOpen30. Each key moves from NotOpen to OpenSuccess once
    /// and is then left alone, and every such change sets m_ShopDataInit. Example: an accumulated
    /// value of 12 with all three keys NotOpen opens the first two and leaves StageOpen30.
    /// </summary>
    public void StageOpenStateCheck()
    {
        m_TempInt = (ShopStageOpenState)game_local_data.get_local_data_int("StageOpen10");
        if (m_TempInt == ShopStageOpenState.NotOpen && StageManager.instance.AccumelageStageNumber >= 5)
        {
            game_local_data.set_local_data_int("StageOpen10", (int)ShopStageOpenState.OpenSuccess);
            m_ShopDataInit = true;
        }
        m_TempInt = (ShopStageOpenState)game_local_data.get_local_data_int("StageOpen20");
        if (m_TempInt == ShopStageOpenState.NotOpen && StageManager.instance.AccumelageStageNumber >= 10)
        {
            game_local_data.set_local_data_int("StageOpen20", (int)ShopStageOpenState.OpenSuccess);
            m_ShopDataInit = true;
        }
        m_TempInt = (ShopStageOpenState)game_local_data.get_local_data_int("StageOpen30");
        if (m_TempInt == ShopStageOpenState.NotOpen && StageManager.instance.AccumelageStageNumber >= 20)
        {
            game_local_data.set_local_data_int("StageOpen30", (int)ShopStageOpenState.OpenSuccess);
            m_ShopDataInit = true;
        }
    }
    /// <summary>
    /// Parses a count of minutes with double.Parse, which uses the current culture and throws on
    /// text it cannot read, and then restarts the countdown. Example: "90" gives 1:30:00. Unlike
    /// BoxRewardInitRefresh, a zero or negative value still starts the timer; it reaches zero on
    /// its first tick and flags the shop reset.
    /// </summary>
    public void ShopInitTimeRefresh(string p_InitTime)
    {
        m_ShopInitTime = double.Parse(p_InitTime);
        m_ShopDataInitTimeSpan = TimeSpan.FromMinutes(m_ShopInitTime);
        if (m_ShopInitTimeRoutine != null) StopCoroutine(m_ShopInitTimeRoutine);
        m_ShopInitTimeRoutine = ShopDataInitTimer();
        StartCoroutine(m_ShopInitTimeRoutine);
    }
    /// <summary>
    /// Each pass waits on Yielders.Get(1.0f) and takes one second off. On reaching zero it clamps
    /// to zero, sets m_ShopDataInit, updates the shop badge only when the scene is LobbyScene, and
    /// ends.
    /// </summary>
    private IEnumerator ShopDataInitTimer()
    {

        while (true)
        {
            yield return Yielders.Get(1.0f);
            m_ShopDataInitTimeSpan -= TimeSpan.FromSeconds(1.0f);
            if (m_ShopDataInitTimeSpan.TotalSeconds <= 0)
            {
                m_ShopDataInitTimeSpan = TimeSpan.FromSeconds(0);
                m_ShopDataInit = true;
                if (String.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene"))
                {
                    UIMainMenu.instance.UIShopBadgeCountRefresh(m_ShopDataInit);
                }
                yield break;
            }
        }
    }
    /// <summary>
    /// Parses the same way as the shop timer, but a non-positive result is clamped to zero and
    /// starts no coroutine.
    /// </summary>
    public void BoxRewardInitRefresh(string p_InitTime)
    {
        m_BoxDataInitTime = double.Parse(p_InitTime);
        m_BoxRewardInitTimeSpan = TimeSpan.FromMinutes(m_BoxDataInitTime);
        if (m_BoxRewardInitTimeRoutine != null) StopCoroutine(m_BoxRewardInitTimeRoutine);
        if (m_BoxRewardInitTimeSpan.TotalSeconds <= 0)
        {
            m_BoxRewardInitTimeSpan = TimeSpan.FromSeconds(0);
            return;
        }
        m_BoxRewardInitTimeRoutine = BoxDataInitTimer();
        StartCoroutine(m_BoxRewardInitTimeRoutine);
    }
    /// <summary>
    /// Counts down like the shop timer but sets no flag and touches no UI when it reaches zero.
    /// </summary>
    private IEnumerator BoxDataInitTimer()
    {
        while (true)
        {
            yield return Yielders.Get(1.0f);
            m_BoxRewardInitTimeSpan -= TimeSpan.FromSeconds(1.0f);
            if (m_BoxRewardInitTimeSpan.TotalSeconds <= 0)
            {
                m_BoxRewardInitTimeSpan = TimeSpan.FromSeconds(0);
                yield break;
            }
        }
    }
    /// <summary>
    /// Rebuilds the three booster countdowns from the expiry times sent by the server. It returns
    /// early if the user data, its data or UserBoosterList is null. Remaining time is ExpireTime,
    /// read with DateTime.TryParse, minus the local DateTime.Now. A failed parse leaves
    /// DateTime.MinValue, which gives a negative span that is clamped to zero. Example: an expiry
    /// ten minutes ahead starts a 600-second countdown.
    /// </summary>
    public void BoosterInitRefresh()
    {
        if(m_UserInfo.m_UserData == null) {
            return;
        }
        if(m_UserInfo.m_UserData.data == null) {
            return;
        }
        if (m_UserInfo.m_UserData.data.UserBoosterList == null) {
            return;
        }

        var v_BoosterDataList = m_UserInfo.m_UserData.data.UserBoosterList;

        // All three timers are stopped up front, so an expired booster or one no longer in the
        // list keeps no running coroutine.
        if (m_BoosterGoldTimeRoutine != null) StopCoroutine(m_BoosterGoldTimeRoutine);
        if (m_BoosterScoreTimeRoutine != null) StopCoroutine(m_BoosterScoreTimeRoutine);
        if (m_BoosterPowerTimeRoutine != null) StopCoroutine(m_BoosterPowerTimeRoutine);
        for (int v_Count = 0; v_Count < v_BoosterDataList.Count; v_Count++ )
        {
            DateTime.TryParse(v_BoosterDataList[v_Count].ExpireTime, out m_TempDateTime);
            m_TempTimeSpan = m_TempDateTime - DateTime.Now;
            // Each booster is matched by Index against TableDefineType values; entries with any
            // other Index are skipped.
            switch (v_BoosterDataList[v_Count].Index)
            {
                case (int)TableDefineType.Booster_Gold:
                    m_BoosterGoldTimeSpan = m_TempTimeSpan;
                    if (m_BoosterGoldTimeSpan.TotalSeconds <= 0)
                    {
                        m_BoosterGoldTimeSpan = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        if (m_BoosterGoldTimeRoutine != null) StopCoroutine(m_BoosterGoldTimeRoutine);
                        m_BoosterGoldTimeRoutine = BoosterGoldTimer();
                        StartCoroutine(m_BoosterGoldTimeRoutine);
                    }
                    break;
                case (int)TableDefineType.Booster_Score:
                    m_BoosterScoreTimeSpan = m_TempTimeSpan;
                    if (m_BoosterScoreTimeSpan.TotalSeconds <= 0)
                    {
                        m_BoosterScoreTimeSpan = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        if (m_BoosterScoreTimeRoutine != null) StopCoroutine(m_BoosterScoreTimeRoutine);
                        m_BoosterScoreTimeRoutine = BoosterScoreTimer();
                        StartCoroutine(m_BoosterScoreTimeRoutine);
                    }
                    break;
                case (int)TableDefineType.Booster_Power:
                    m_BoosterPowerTimeSpan = m_TempTimeSpan;
                    if (m_BoosterPowerTimeSpan.TotalSeconds <= 0)
                    {
                        m_BoosterPowerTimeSpan = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        if (m_BoosterPowerTimeRoutine != null) StopCoroutine(m_BoosterPowerTimeRoutine);
                        m_BoosterPowerTimeRoutine = BoosterPowerTimer();
                        StartCoroutine(m_BoosterPowerTimeRoutine);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// The three booster timers follow the same pattern: one second off per wait, clamp at zero,
    /// stop. They send no message when they expire.
    /// </summary>
    private IEnumerator BoosterGoldTimer()
    {
        while (true)
        {
            yield return Yielders.Get(1.0f);
            m_BoosterGoldTimeSpan -= TimeSpan.FromSeconds(1.0f);
            if (m_BoosterGoldTimeSpan.TotalSeconds <= 0)
            {
                m_BoosterGoldTimeSpan = TimeSpan.FromSeconds(0);
                yield break;
            }
        }
    }
    private IEnumerator BoosterScoreTimer()
    {
        while (true)
        {
            yield return Yielders.Get(1.0f);
            m_BoosterScoreTimeSpan -= TimeSpan.FromSeconds(1.0f);
            if (m_BoosterScoreTimeSpan.TotalSeconds <= 0)
            {
                m_BoosterScoreTimeSpan = TimeSpan.FromSeconds(0);
                yield break;
            }
        }
    }
    private IEnumerator BoosterPowerTimer()
    {
        while (true)
        {
            yield return Yielders.Get(1.0f);
            m_BoosterPowerTimeSpan -= TimeSpan.FromSeconds(1.0f);
            if (m_BoosterPowerTimeSpan.TotalSeconds <= 0)
            {
                m_BoosterPowerTimeSpan = TimeSpan.FromSeconds(0);
                yield break;
            }
        }
    }
    /// <summary>
    /// Builds the in-game player packet from the current battle deck and passes it to
    /// InGameDataManager, returning true only when that happens. A missing ship, or any free-trial
    /// ship, wing or helper whose trial has ended, shows a popup and returns false before anything
    /// is sent. Wing, helper, bomb, shield and nitro slots may be empty.
    /// </summary>
    public bool DeckDataSetting()
    {
        
        mm_axf_ingame_playerdata v_Packet = new mm_axf_ingame_playerdata();
        // The player count is fixed at 2 for every packet built here.
        v_Packet.m_PlayerCount = 2;
        UIDeck v_UIDeck = UIDeck.instance;

        // The deck slot is m_BattleDeckType minus one and indexes every equip array. Example: a
        // deck type with the value 1 reads slot 0.
        int v_DeckType = (int)v_UIDeck.m_BattleDeckType - 1;
        
        User_ShipData v_ShipData = v_UIDeck.m_DeckCurrentEquipShipArr[v_DeckType];
        if (v_ShipData != null)
        {
            // A FreeType of 0 skips the trial check, and any other value goes through it.
            if (v_ShipData.FreeType == 0)
            {
                v_Packet.m_Idx = v_ShipData.Index;
                v_Packet.m_Level = v_ShipData.Level;
            }
            else
            {
                table_FreeExperience_Info v_FreeExpInfo = TableLoadManager.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_ShipData.Index);
                // Ships and wings end their trial by play count. Once PlayCount reaches the
                // PlayCount in the FreeExperience table for that Index, for example 3 of 3, a
                // popup is shown and the deck is rejected.
                if (v_ShipData.PlayCount >= v_FreeExpInfo.PlayCount)
                {
                    table_Ship_Info v_ShipTableInfo = TableLoadManager.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_ShipData.Index);
                    UIPopupMoneyInfo.instance.SetPopupMoneyInfo(v_ShipTableInfo.PrefabName, "Popup_Title_Notice", TextLocalizeManager.instance.GetLocalizeText("Event_ExperienceEnd"),
                        () => 
                        {
                            // The popup's action asks the server for all of the user's data again.
                            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);
                        });
                    return false;
                }
                else
                {
                    v_Packet.m_Idx = v_ShipData.Index;
                    v_Packet.m_Level = v_ShipData.Level;
                }
            }
        }
        else
        {
            UIPopupInfo.instance.SetPopupInfo(UIPopupInfo.PopupInfoType.Button1, TextLocalizeManager.instance.GetLocalizeText("Popup_Title_Notice"), TextLocalizeManager.instance.GetLocalizeText("Contents_BattleDeck"), null, null);
            return false;
        }

        User_WingData v_WingData = v_UIDeck.m_DeckCurrentEquipWingArr[v_DeckType];
        if (v_WingData != null)
        {
            if (v_WingData.FreeType == 0)
            {
                v_Packet.m_AssistantIdx = v_WingData.Index;
                v_Packet.m_AssistantLevel = v_WingData.Level;
            }
            else
            {
                table_FreeExperience_Info v_FreeExpInfo = TableLoadManager.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_WingData.Index);
                if (v_WingData.PlayCount >= v_FreeExpInfo.PlayCount)
                {
                    table_Wing_Info v_WingInfo = TableLoadManager.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_WingData.Index);
                    UIPopupMoneyInfo.instance.SetPopupMoneyInfo(v_WingInfo.PrefabName, "Popup_Title_Notice", TextLocalizeManager.instance.GetLocalizeText("Event_ExperienceEnd"),
                        () => 
                        {
                            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);
                        });
                    return false;
                }
                else
                {
                    v_Packet.m_AssistantIdx = v_WingData.Index;
                    v_Packet.m_AssistantLevel = v_WingData.Level;
                }
            }
        }

        User_HelperData v_HelperData = v_UIDeck.m_DeckCurrentEquipHelperArr[v_DeckType];
        if (v_HelperData != null)
        {
            if (v_HelperData.FreeType == 0)
            {
                v_Packet.m_HelperIdx = v_HelperData.Index;
            }
            else
            {
                table_FreeExperience_Info v_FreeExpInfo = TableLoadManager.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_HelperData.Index);
                // Helpers end their trial by time instead: the trial is over when ExpireTime minus
                // the local time is zero or less. A failed parse gives MinValue, so it counts as
                // expired.
                DateTime.TryParse(v_HelperData.ExpireTime, out m_ExperienceTime);
                var v_ExpTime = m_ExperienceTime - DateTime.Now;
                if (v_ExpTime.TotalSeconds <= 0)
                {
                    table_Helper_Info v_HelperInfo = TableLoadManager.instance.get_table<table_Helper>().get_object<table_Helper_Info>(v_HelperData.Index);
                    UIPopupMoneyInfo.instance.SetPopupMoneyInfo(v_HelperInfo.PrefabName, "Popup_Title_Notice", TextLocalizeManager.instance.GetLocalizeText("Event_ExperienceEnd"),
                        () => 
                        {
                            DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_net_server_req_user_access_data_all, null, null);
                        });
                    return false;
                }
                else
                {
                    v_Packet.m_HelperIdx = v_HelperData.Index;
                }
            }
        }

        // Consumables are copied with their current counts and get no trial check.
        User_BombData v_BombData = v_UIDeck.m_DeckCurrentEquipBombArr[v_DeckType];
        if (v_BombData != null)
        {
            v_Packet.m_BombIdx = v_BombData.Index;
            v_Packet.m_BombCount = v_BombData.Count;
        }

        User_SheildData v_SheildData = v_UIDeck.m_DeckCurrentEquipShieldArr[v_DeckType];
        if (v_SheildData != null)
        {
            v_Packet.m_ShieldIdx = v_SheildData.Index;
            v_Packet.m_ShieldCount = v_SheildData.Count;
        }

        User_NitroData v_NitroData = v_UIDeck.m_DeckCurrentEquipNitroArr[v_DeckType];
        if (v_NitroData != null)
        {
            v_Packet.m_NitroIdx = v_NitroData.Index;
            v_Packet.m_NitroCount = v_NitroData.Count;
        }

        // Calls InGameDataManager's handler directly instead of going through MessageManager, so
        // that handler runs inside this call, before true is returned.
        DontDestroySingleton<InGameDataManager>.instance.MessageHandler_enum(e_message_manager.e_message_inside_axf_ingame_playerdata_set, v_Packet);
        return true;
    }
    /// <summary>
    /// Warns when a free-trial ship or wing is close to its play limit and returns false if so.
    /// Only a FreeType of 1 is checked here, while DeckDataSetting treats any non-zero FreeType as
    /// a trial. The warning fires when PlayCount is greater than the limit minus 2, so with a limit
    /// of 5, counts of 4 and above warn. The ship is checked first, so if both qualify only the
    /// ship popup appears. Helpers are not checked.
    /// </summary>
    public bool FreeExperienceCheckAction(Action p_Action = null)
    {
        UIDeck v_UIDeck = UIDeck.instance;
        int v_DeckType = (int)v_UIDeck.m_BattleDeckType - 1;
        User_ShipData v_ShipData = v_UIDeck.m_DeckCurrentEquipShipArr[v_DeckType];
        if (v_ShipData != null && v_ShipData.FreeType == 1)
        {
            table_FreeExperience_Info v_UserShipExpInfo = TableLoadManager.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_ShipData.Index);
            if (v_ShipData.PlayCount > (v_UserShipExpInfo.PlayCount - 2))
            {
                table_Ship_Info v_ShipTable = TableLoadManager.instance.get_table<table_Ship>().get_object<table_Ship_Info>(v_ShipData.Index);
                UIPopupMoneyInfo.instance.SetPopupMoneyInfo(v_ShipTable.PrefabName, "Popup_Title_Notice", TextLocalizeManager.instance.GetLocalizeText("Event_ExperienceOver"), p_Action);
                return false;
            }
        }
        User_WingData v_WingData = v_UIDeck.m_DeckCurrentEquipWingArr[v_DeckType];
        if (v_WingData != null && v_WingData.FreeType == 1)
        {
            table_FreeExperience_Info v_UserWingExpInfo = TableLoadManager.instance.get_table<table_FreeExperience>().get_object<table_FreeExperience_Info>(v_WingData.Index);
            if (v_WingData.PlayCount > (v_UserWingExpInfo.PlayCount - 2))
            {
                table_Wing_Info v_WingTable = TableLoadManager.instance.get_table<table_Wing>().get_object<table_Wing_Info>(v_WingData.Index);
                UIPopupMoneyInfo.instance.SetPopupMoneyInfo(v_WingTable.PrefabName, "Popup_Title_Notice", TextLocalizeManager.instance.GetLocalizeText("Event_ExperienceOver"), p_Action);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sets each planet row to Clear, Open or NotOpen from the player's list of played planets,
    /// comparing by position. Row i becomes Clear when the list has an i-th entry equal to the
    /// row's Index, the row just past the end of the list becomes Open, and later rows become
    /// NotOpen. A row inside the list whose Index does not match keeps its earlier State. Example:
    /// a list of 2 over rows 1 to 4 gives Clear, Clear, Open, NotOpen.
    /// </summary>
    public void PlanetListRefresh()
    {
        if (m_TablePlanetInfoArr == null || m_TablePlanetInfoArr.Length == 0)
        {
            // The table is fetched only when the array is missing or empty, so later refreshes
            // overwrite the same elements. The filter leaves out rows whose Index is 0 or below.
            m_TablePlanetInfoArr = TableLoadManager.instance.get_table<table_Planet>().get_objects(x => x.Index > 0);
        }
        for (int v_Count = 0; v_Count < m_TablePlanetInfoArr.Length; v_Count++)
        {
            if(v_Count <= (m_UserInfo.m_UserData.data.UserPlanetPlayList.Count - 1))
            {
                if (m_TablePlanetInfoArr[v_Count].Index == m_UserInfo.m_UserData.data.UserPlanetPlayList[v_Count])
                {
                    m_TablePlanetInfoArr[v_Count].State = PlanetState.Clear;
                }
            }
            else if (v_Count == m_UserInfo.m_UserData.data.UserPlanetPlayList.Count)
            {
                m_TablePlanetInfoArr[v_Count].State = PlanetState.Open;
            }
            else
            {
                m_TablePlanetInfoArr[v_Count].State = PlanetState.NotOpen;
            }
        }
    }
    #endregion BUY_SHOP_FUNCTION

    /// <summary>
    /// Counts calls in local storage under AdmobCheckCount and returns true on every third one.
    /// When it triggers, it also sets m_isAdmobAction so the next scene load waits for an
    /// interstitial. Example: a stored 2 becomes 3, which triggers and saves 0, while a stored 0
    /// becomes 1 and is saved without triggering.
    /// </summary>
    public bool AdmobCountCheck() {
        bool v_Enable = false;
        int v_LocalCnt = game_local_data.get_local_data_int("AdmobCheckCount");
        if(++v_LocalCnt >= 3) {//2판을 연속으로 하지 않는다.
            m_isAdmobAction = true;
            v_LocalCnt = 0;
            v_Enable = true;
        }
        game_local_data.set_local_data_int("AdmobCheckCount", v_LocalCnt);
        return v_Enable;
    }

    #region Energy

    /// <summary>
    /// True only while PlanetStamina is above zero.
    /// </summary>
    public bool EnergyCheck()
    {
        return user_info.m_UserData.data.UserGameData.PlanetStamina > 0;
    }

    /// <summary>
    /// Takes seconds, unlike the shop and box refreshes, which take minutes. Zero or less clears
    /// the span, stops and forgets the timer, and hides the energy timer. A positive value shows
    /// the timer and restarts the countdown. The lobby UI is touched only when the current scene is
    /// LobbyScene.
    /// </summary>
    public void EnergyInitTimeRefresh(int p_InitTime)
    {
        if (p_InitTime <= 0)
        {
            m_EnergyInitTimeSpan = TimeSpan.Zero;
            if (m_EnergyInitTimeRoutine != null)
            {
                StopCoroutine(m_EnergyInitTimeRoutine);
                m_EnergyInitTimeRoutine = null;
            }

            if (String.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene"))
            {
                UIResources.instance.EnergyTimeActive(false);
            }
        }
        else
        {
            m_EnergyInitTimeSpan = TimeSpan.FromSeconds(p_InitTime);
            if (String.Equals(GallgUtility.GetCurrentSceneName(), "LobbyScene"))
            {
                UIResources.instance.EnergyTimeActive(true);
            }
            if (m_EnergyInitTimeRoutine != null) StopCoroutine(m_EnergyInitTimeRoutine);
            m_EnergyInitTimeRoutine = EnergyDataInitTimer();
            StartCoroutine(m_EnergyInitTimeRoutine);
        }
    }
    /// <summary>
    /// Each second lowers both the local span and the user data's PlanetStaminaCooltime, so the two
    /// stay in step while it runs. At zero it sends the stamina-charge message once and ends.
    /// </summary>
    private IEnumerator EnergyDataInitTimer()
    {

        while (true)
        {
            yield return Yielders.Get(1.0f);
            m_EnergyInitTimeSpan -= TimeSpan.FromSeconds(1.0f);
            m_UserInfo.m_UserData.data.UserGameData.PlanetStaminaCooltime--;
            if (m_EnergyInitTimeSpan.TotalSeconds <= 0)
            {
                m_EnergyInitTimeSpan = TimeSpan.FromSeconds(0);
                DontDestroySingleton<MessageManager>.instance.SendMsg(e_message_manager.e_message_inside_game_planet_stamina_charge, null, null);
                yield break;
            }
        }
    }

    #endregion Energy

    #region Load

    /// <summary>
    /// Runs the load as a coroutine on this component and returns at once.
    /// </summary>
    public void LoadSceneAsyncByName(string nextLevel) {
        StartCoroutine(_LoadSceneAsyncByName(nextLevel));
    }
    /// <summary>
    /// Loads with activation held back. While allowSceneActivation is false, Unity stops the load's
    /// progress at 0.9, and that is the value this loop waits for. If an ad is due, activation is
    /// granted only in the interstitial callback, which also clears m_isAdmobAction; otherwise it
    /// is granted at once. The coroutine then ends without waiting for isDone.
    /// </summary>
    public IEnumerator _LoadSceneAsyncByName(string nextLevel) {
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(nextLevel);
        async.allowSceneActivation = false;
        while (!async.isDone) {
            if (async.progress == 0.9f) {
                if (m_isAdmobAction) {
                    DontDestroySingleton<GoogleAdmobManager>.instance.SetInterstitialAction(() => {
                        m_isAdmobAction = false;
                        async.allowSceneActivation = true;
                    });
                    DontDestroySingleton<GoogleAdmobManager>.instance.InterstitialShow();
                }
                else {
                    async.allowSceneActivation = true;
                }
                yield break;
            }
            // Yielding null waits one frame between checks.
            yield return null;
        }
    }

    /// <summary>
    /// Leve​l​이 ​로​드​​될​​ ​때​ ​호출​되​는​ ​함​수
    /// 매개변수 level을 통해 레벨을 구분하여 처리
    /// </summary>
    /// <param name="level"></param>
    private void OnLevelWasLoaded(int level) {
        // The level index is not consulted. The current scene name decides, and the banner is
        // hidden only in IngameScene while one is showing.
        if(String.Equals(GallgUtility.GetCurrentSceneName(), "IngameScene") && DontDestroySingleton<GoogleAdmobManager>.instance.is_BannerShow) {
            DontDestroySingleton<GoogleAdmobManager>.instance.BannerActive(false);
        }
    }

    #endregion Load

    #region Focus
    /// <summary>
    /// When focus returns in the lobby, the booster countdowns are rebuilt from their expiry times,
    /// so they match the wall clock again after time away.
    /// </summary>
    private void OnApplicationFocus(bool focus) {
        if (focus == true)
        {
            if(GallgUtility.GetCurrentSceneName() == "LobbyScene")
            {
                BoosterInitRefresh();
            }
        }
    }
    #endregion
}

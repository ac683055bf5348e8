using UnityEngine;
using System.Collections.Generic;

/****************************************************************
 * 
 * <GLOBAL ENUM>
 * 
 * **************************************************************/
#region [ ENUM ]
/**
 * CardType : 카드 타입(함선, 날개, 영웅함선, 영웅날개)
 */
public enum CardType
{
	/// <summary>
	/// Values 101–104 are the same numbers eCardType uses for CT_SHIP to CT_DECOWING, so a cast
	/// between the two keeps the meaning; change both together.
	/// </summary>
	Ship = 101,
	Wing = 102,
	Hero_Ship = 103,
	Hero_Wing = 104
}

/**
 * ClassType : 함선, 날개, 영웅함선, 영웅날개 각각의 등급(UI표시 및 노출 빈도 제어)
 */
public enum ClassType
{
	/// <summary>
	/// Only Normal is numbered. Rare to Hero follow as 302–305. Hero's 305 is also the value of
	/// eClass.CLA_BUFF_SHIP and ShipWingClassType.Fighter, so inserting a grade here moves Hero off
	/// that number.
	/// </summary>
	Normal = 301,
	Rare,
	Unique,
	Legend,
	Hero
}

public enum HelperType
{
	/// <summary>
	/// The numbered families in this file sit in separate hundreds (cards 1xx, items 2xx, classes
	/// 3xx, buy types 4xx, helpers 5xx), so a bare int from one family does not equal a value from
	/// another.
	/// </summary>
	PowerUp = 501,
	BulletUp,
	ScoreUp,
	GoldUp,
	MultiplexUp
}

/** 
 * PlayType : 게임 플레이 방식 [Kill : 킬, Combi : 콤비네이션, Ads : 광고플레이] 
 */
public enum PlayType
{
	/// <summary>
	/// Kill is 801, then Combi 802, Ads 803, FUpgrade 804 and WUpgrade 805.
	/// </summary>
	Kill = 801,
	Combi,
	Ads,
	FUpgrade,
	WUpgrade
}

/** 
 * StageType : 스테이지 타입 [Normal : 일반스테이지, Boss : 보스스테이지, Bonus : 보너스스테이지] 
 */
public enum StageType
{
	/// <summary>
	/// This family starts at 900 rather than 901: Normal is 900, Boss 901 and Bonus 902.
	/// </summary>
	Normal = 900,
	Boss,
	Bonus
}

public enum StageOpenNumber
{
	/// <summary>
	/// Each value equals the stage number it names, so casting to int gives the stage directly;
	/// Stage20 is 20.
	/// </summary>
	None = 0,
	Stage5 = 5,
	Stage10 = 10,
	Stage20 = 20,
	Stage30 = 30
}

public enum TableIndexType
{
	/// <summary>
	/// Each value is the base of an index block. FormationName.Formation01 is 2001, one above
	/// FORMATION.
	/// </summary>
	NONE = 0,
	STAGE = 1000,
	FORMATION = 2000,
	STAGE_WAVE_HENCHMAN = 3000,
	STAGE_WAVE_PATTERN = 3100,
	STAGE_WAVE_BOSS = 4000
}

#region Quest
/** 
 * MissionType : 미션타입 [DAY : 일일미션, WEEK : 주간 미션, MONTH : 월간미션] 
 */
public enum MissionType
{
	/// <summary>
	/// DAY, WEEK and MONTH are 601–603. RankType repeats the same order at 701–703.
	/// </summary>
	DAY = 601,
	WEEK,
	MONTH
}

/** 
 * MissionTargetIndex : 목표인덱스 [BlowFly : 파리적 인덱스, Bug : 벌레 인덱스, Beetle : 딱정벌레 인덱스, Bugking : 버그킹 인덱스, Boss : 보스 인덱스, Combination : 함선 조합 성공 횟수 인덱스] 
 */
public enum MissionTargetIndex
{
	/// <summary>
	/// The four enemy entries hold the same numbers as EnemyType (40001–40004), so an EnemyType
	/// cast to int compares directly with them.
	/// </summary>
	BlowFly = 40001,
	Bug = 40002,
	Beetle = 40003,
	Bugking = 40004,
	Boss = 80000,
	/// <summary>
	/// Combination and Ads share 0, so they compare equal. Converting 0 back to a name can give
	/// either one.
	/// </summary>
	Combination = 0,
	Ads = 0,
	FUpgrade = 10000,
	WUpgrade = 30000,
	/// <summary>
	/// Length is the count of the nine entries above, not a value after them, so it must be raised
	/// by hand when an entry is added.
	/// </summary>
	Length = 9
}

public enum MissionRewardActiveType
{
    /// <summary>
    /// These are implicitly 0, 1 and 2 in declaration order, so reordering them changes the
    /// underlying numbers.
    /// </summary>
    IncompleteReward,      // 미션 진행 중에 있는 상태
    CompleteNotGetReward,  // 미션을 수행(타겟값 충족)하였으나 보상을 수령하지 않은 상태
    CompleteGetReward,     // 미션을 수행 후 보상을 받은 상태
}

public enum IngameAccumulateQuestType
{
	/// <summary>
	/// These run 0–5 by position, not the 40001-based enemy indexes of MissionTargetIndex, even
	/// where the names match.
	/// </summary>
	BlowFly,
	Bug,
	Beetle,
	BugKing,
	Boss,
	ShipUnion
}
#endregion

#region Rank
public enum RankType
{
	DAY = 701,
	WEEK,
	MONTH
}

public enum RankRewardActiveType
{
	NotReward,
	GetReward,
	NotRewardInfo
}
#endregion

#region Shop
/** 
 * BuyType : 구입 타입 [GOLD : 황금으로 구입 가능, CASH : 루비로 구입 가능] 
 */
public enum BuyType
{
	/// <summary>
	/// ShopTabData.BuyType and ShopBuyItemPriceInfoData.Type hold these raw numbers as int.
	/// GallgUserPriceType.Ruby reuses 402 for CASH.
	/// </summary>
	GOLD = 401,
	CASH = 402
}

/** 
 * ItemType : 아이템 타입 [SHIP : 함선, WING : 날개, HELPER : 헬퍼, GOLD : 골드, CASH : 캐시, SHIELD : 일반실드] 
 */
public enum ItemType
{
	/// <summary>
	/// EMPTY is 0, so a default ItemType reads as empty; the real kinds are 201–209.
	/// eInventoryType, MachineType and ProductListType reuse the numbers 201, 202, 204 and 207.
	/// </summary>
	EMPTY = 0,
	SHIP = 201,
	WING = 202,
	GOLD = 203,
	CASH = 204,
	SHIELD = 205,
	BOMB = 206,
	HELPER = 207,
    NITRO = 208,
    ENERGY = 209
}

// MARK : 매일 초기화되는 개별상점 판매 리스트 열거 변수
public enum ShopTabType
{
	Ship,				// Ship		: 함선 리스트
	Wing,				// Wing		: 날개 리스트
	Helper,				// Helper	: 헬퍼 리스트
	ETC,				// etc		: etc 리스트
	Gold,
	Cash,
	Chip
}

public enum ShopStageOpenState
{
    NotOpen,
    OpenSuccess,
    OpenComplete
}

public enum ShopETCType
{
	/// <summary>
	/// Shield, Bomb and Nitro are 0–2 both here and in DeckETCType, so a cast between the two keeps
	/// these three. DeckETCType.Chip (3) has no counterpart here.
	/// </summary>
	Shield,
	Bomb,
	Nitro
}

public enum MachineEventType
{
	Normal,
	Event
}
#endregion

#region Deck
public enum DeckETCType
{
	Shield,
	Bomb,
	Nitro,
	Chip
}

public enum DeckInvenSortType
{
	Name,
	Class,
	Type,
	Level,
	Shield,
	Bomb,
	Booster,
	Chip
}

public enum TuningSelectType
{
	None = 0,
	Fighter,
	Wing
}

public enum TuningState
{
	/// <summary>
	/// The two negative states sit below the grade selections so that NormalSelect lands on 0.
	/// NormalSelect to LegendSelect (0–3) follow ClassType Normal to Legend (301–304) in the same
	/// order; for example, Rare 302 − 301 = 1 = RareSelect.
	/// </summary>
	NotSet = -2,
	SelectStart = -1,
	NormalSelect,
	RareSelect,
	UniqueSelect,
	LegendSelect,
	AllSelect
}
#endregion

// MARK : 언어 파일 테이블
public enum TextKeyType
{
	Common_Cancel,
	Common_Class_Legend,
	Common_Class_Normal,
	Common_Class_Rare,
	Common_Class_Title,
	Common_Class_Unique,
	Common_Level_Title,
	Common_Name,
	Common_Ok,
	Common_Score,
	Common_Toggle_Daily,
	Common_Toggle_Monthly,
	Common_Toggle_Weekly,
	Common_Type_Battleship,
	Common_Type_BulletUp,
	Common_Type_Canon,
	Common_Type_Dispersion,
	Common_Type_GoldUp,
	Common_Type_Laser,
	Common_Type_Missile,
	Common_Type_Multiplex,
	Common_Type_MultiplexUp,
	Common_Type_One,
	Common_Type_Power,
	Common_Type_PowerUp,
	Common_Type_ScoreUp,
	Common_Type_Shotgun,
	Common_Type_Title,
	Common_Type_Two,
	Common_Type_Untitle,
	Common_Upgrade,
	Contents_Chip_FLegend,
	Contents_Chip_FNormal,
	Contents_Chip_FRare,
	Contents_Chip_FRUnique,
	Contents_Chip_WLegend,
	Contents_Chip_WNormal,
	Contents_Chip_WRare,
	Contents_ChipWUnique,
	Contents_Etc_Bomb_A,
	Contents_Etc_Bomb_B,
	Contents_Etc_Bomb_C,
	Contents_Etc_Nitro,
	Contents_Helper__PowerUp,
	Contents_Helper_BulletUp,
	Contents_Helper_GoldUp,
	Contents_Helper_Magnet,
	Contents_Helper_MultiplexUp02,
	Contents_Helper_ScoreUp,
	Contents_Mission_Combination,
	Contents_Mission_FUpgrade,
	Contents_Mission_Kill,
	Contents_Mission_View,
	Contents_Mission_WUpgrade,
	Contents_Shield_A,
	Contents_Shield_B,
	Contents_Shield_C,
	Contents_Shield_D,
	Deck_Btn_Preview,
	Deck_Sign_Name,
	Ingame_Stage,
	Main_Bossmode,
	Main_Storymode,
	Mission_Complete,
	Mission_Incomplete,
	Mission_Mission,
	Mission_Missioncomplete,
	Mission_Reward,
	Name_Ch_ALPHA,
	Name_Ch_BRAVO,
	Name_Ch_CHARLIE,
	Name_Ch_DELTA,
	Name_Ch_ECHO,
	Name_Ch_FOXTROT,
	Name_Ch_GOLF,
	Name_Ch_HOTEL,
	Name_Ch_INDIA,
	Name_Ch_JULIETT,
	Name_Ch_KILO,
	Name_Ch_LIMA,
	Name_Ch_MIKE,
	Name_Ch_NOVEMBER,
	Name_Ch_OSCAR,
	Name_Ch_PAPA,
	Name_Ch_QUEBEC,
	Name_Ch_ROMEO,
	Name_Ch_SIERRA,
	Name_Ch_TANGO,
	Name_Ch_UNIFORM,
	Name_Ch_VICTOR,
	Name_Ch_WHISKY,
	Name_Ch_XRAY,
	Name_Ch_YANKEE,
	Name_Ch_ZULU,
	Name_Etc_Bomb,
	Name_Etc_Shield,
    Name_Etc_Nitro,
	Name_Etc_Bomb_A,
	Name_Etc_Bomb_B,
	Name_Etc_Bomb_C,
	Name_Etc_Nitro_10,
	Name_Etc_Nitro_20,
	Name_Etc_Nitro_30,
	Name_Etc_Nitro_40,
	Name_Etc_Shield_A,
	Name_Etc_Shield_B,
	Name_Etc_Shield_C,
	Name_Etc_Shield_D,
	Name_Helper_BISSOTWO,
	Name_Helper_KARTEFOUR,
	Name_Helper_NADAZERO,
	Name_Helper_NOVENINER,
	Name_Helper_OKTOEIGHT,
	Name_Helper_PANTAFIVE,
	Name_Helper_SETTESEVEN,
	Name_Helper_SOXISIX,
	Name_Helper_TERRATHREE,
	Name_Helper_UNAONE,
	Name_Money_Chip_FLegend,
	Name_Money_Chip_FNormal,
	Name_Money_Chip_FRare,
	Name_Money_Chip_FRnique,
	Name_Money_Chip_WLegend,
	Name_Money_Chip_WNormal,
	Name_Money_Chip_WRare,
	Name_Money_Chip_WUnique,
	Name_Money_Gold01,
	Name_Money_Gold02,
	Name_Money_Gold03,
	Name_Money_Ruby01,
	Name_Money_Ruby02,
	Name_Money_Ruby03,
	Name_Money_Ruby04,
	Name_Wing_AMERICA,
	Name_Wing_BOSTON,
	Name_Wing_CANADA,
	Name_Wing_DENMARK,
	Name_Wing_EDWARD,
	Name_Wing_FLORIDA,
	Name_Wing_GERMANY,
	Name_Wing_HONOLULU,
	Name_Wing_ITALY,
	Name_Wing_JAPAN,
	Name_Wing_KOREA,
	Name_Wing_LONDON,
	Name_Wing_MEXICO,
	Name_Wing_NANCY,
	Name_Wing_ONTARIO,
	Name_Wing_PORTUGAL,
	Name_Wing_QUEEN,
	Name_Wing_ROBERT,
	Name_Wing_SUGAR,
	Name_Wing_TEXAS,
	Popup_Coupon_LableContent,
	Popup_Coupon_Title,
	Popup_Gameover_Continue,
	Popup_Gameover_Exit,
	Popup_Gameover_Result,
	Popup_Info_Upgrade,
	Popup_LevelUp,
    Contents_Notice_ItemChange,
    Contents_Shop_BuyGold,
	Contents_Shop_BuyMessage,
	Contents_Shop_WarningMessage,
	Popup_Setting_Btn_Connected,
	Popup_Setting_Btn_Credits,
	Popup_Setting_Btn_Disconnected,
	Popup_Setting_Btn_Privace,
	Popup_Setting_Btn_Service,
	Popup_Setting_Coupon,
	Popup_Setting_Id,
	Popup_Setting_Language,
	Popup_Setting_LanguageMessage,
	Popup_Setting_Music,
	Popup_Setting_Off,
	Popup_Setting_On,
	Popup_Setting_Sfx,
	Popup_Ticket_MaxMessage,
	Popup_Ticket_SelectMessage,
	Popup_Title_Chip,
	Popup_Title_Info,
	Popup_Title_Notice,
	Popup_Title_Setting,
	Popup_Title_UserName,
	Popup_Username_NotUse,
	Rank_Headline_NO,
	Shop_Sign_Change,
	Shop_Sign_Name,
	Shop_Sign_NextItem,
	Shop_Toggle_Chip,
	Toggle_Main_Battle,
	Toggle_Main_Deck,
	Toggle_Main_Mission,
	Toggle_Main_Rank,
	Toggle_Main_Shop,
	Toggle_Sub_ETC,
	Toggle_Sub_Fighter,
	Toggle_Sub_Gold,
	Toggle_Sub_Helper,
	Toggle_Sub_Ruby,
	Toggle_Sub_Wing
}

// 게임 로컬 데이터 키 타입
public enum GameLocalDataKeyType
{
	/// <summary>
	/// Values follow declaration order from 0, so new keys go at the end to leave the existing
	/// numbers unchanged.
	/// </summary>
	Music,			// 게임 중 음악 재생 유무 확인
	Sfx,			// 게임 중 사운드 이펙트 재생 유무 확인
	Language,       // 게임 중 언어 설정에 대한 데이터
	TutoralComplete,	// 튜토리얼 완료 여부
	TutorialState		// 튜토리얼 진행 상태
}


// 게임 서버 상태 체크
public enum ServerState
{

	/// <summary>
	/// Values are spaced 1, 11 and 21, so any other int has no name here.
	/// </summary>
	NormalOpen = 1,          // 정상 접속 가능 상태 (서버가 열려있을 때)
	SurveillanceCheck = 11,    // 점검 중
	EmergencyCheck = 21,    // 긴급 점검 중

}

// 로그인 진행 상태
public enum LoginState
{
	Login_Ready = 0,
	Login_Start,
	Login_GooglePlay,
	Login_IOS_GameCenter,
	Login_Server,
	Login_UserData,
	Login_GameData,
	Login_Finished
}

// 로그인 유저 타입
public enum Login_User_Type
{
	/// <summary>
	/// etc is 99, apart from the 1–8 run, so new login types can take 9 onward without moving it.
	/// </summary>
	guest = 1,
	facebook = 2,
	twitter = 3,
	kakao = 4,
	google = 5,
	samsung = 6,
	naver = 7,
	windows = 8,
	etc = 99
}

public enum FacebookActionType
{
	Login = 101,
	Invite,
	Post
}

// 캐릭터 타입 구별
public enum ShipMoveState
{
	None,
	PlayerMove,
	CatchMove
}

// 캐릭터 상태
public enum ShipState
{
	None = 0,
	PlayReady,
	Play,
	Unbeatable,
	SuperWarp,
	Hit,
	Catched,
	Destroy
}


// 캐릭터 유니온 상태
public enum ShipUnionState
{
	None = 0,
	Normal,
	UnionAction,
	Union
}

// 적 상태
public enum Enemy_State
{
	NONE = 0,
	NORMAL,
	UNBEATABLE,
	DEATH
}

// 적 타입
public enum EnemyType
{
	/// <summary>
	/// These are the same numbers as the matching MissionTargetIndex entries.
	/// </summary>
	Blowfly = 40001,
	Bug = 40002,
	Beetle = 40003,
	BugKing = 40004
}

// 적 이동 방식.
public enum Enemy_Move_States
{
	NONE = 0,
	IDLE,					// 제자리.
	IDLE_MOVE,
	PATTERN_MOVE,			// 패턴
	FORMATION_MOVE,			// 진형
	BODYATTACK_MOVE,		// 몸통돌진.
	ROTAION_MOVE,			// 추가
	PRIVATE_MOVE
}

// 적 어텍 이동 방식
public enum Enemy_Attack_States
{
	NONE = 0,
	ATTACK
}

// 보조 방패 타입
public enum ShieldWingType
{
	POWERUP = 0,
	NWAYSHOT
}

// 스테이지 상태
public enum StageState
{
	None = 0,
	Stage_Ready,
	Stage_Start,
	Stage_Play,
	Stage_Wait,
	Stage_End
}

// 스테이지 웨이브 상태
public enum StageWaveType
{
	StageWave_Ready = 0,
	StageWave_Play,
	StageWave_Wait,
	StageWave_Wait_Wave_End,
	StageWave_End
}

// 스테이지 모드 타입
public enum StageModeType
{
	None = 0,
	Wave,
	PrivatePatten
}

// 인게임 게임 상태
public enum InGameState
{
	None = 0,
	Play,
	Pause,
	End
}

// 인게임 플레이어 타입
public enum InGamePlayerState
{
	PlayerReady = 0,
	PlayerSetting,
	PlayerPlay,
	PlayerDeath
}

// 스테이지 모드 타입
public enum StageMode
{
	NONE = 0,
	NORMAL,
	FREEZE,
	SUPER_WARP
}

// 인게임 워프 타입
public enum InGameWarpType
{
	Nitro = 0,	// 나이트로
	Item		// 아이템 워프
}

// 인게임 광고 보상 타입
public enum IngameAdRewardType
{
	AdContinue,
	AdRewardx2,
	AdRewardx2Complete
}

// 적 편대 비행 종류
public enum FormationName
{
	None = 0,
	/// <summary>
	/// Formation01 to Formation07 are 2001–2007, so Length is 2008. It is one past the last entry,
	/// not a count; the count is Length − Formation01 = 7.
	/// </summary>
	Formation01 = 2001,
	Formation02,
	Formation03,
	Formation04,
	Formation05,
	Formation06,
	Formation07,
	Length
}

// 적 편대 비행 종류
public enum FormationObjType
{
	Enemy01,
	Enemy02,
	Enemy03,
	Enemy04
}

// 이동 패턴
public enum PatternName
{
	/// <summary>
	/// Numbering starts at 1, so Length is 17 while there are 16 patterns, and the default value 0
	/// has no name.
	/// </summary>
	PatternA_01 = 1,
	PatternA_02,
	PatternA_03,
	PatternA_04,
	PatternA_05,
	PatternA_06,
	PatternA_07,
	PatternA_08,
	PatternA_09,
	PatternA_10,
	PatternA_11,
	PatternA_12,
	PatternA_13,
	PatternA_14,
	PatternA_15,
	PatternA_16,
	Length
}

public enum PatternEvent
{
	NONE = 0,
	BULLET_ATTACK,
	BODY_ATTACK
}

// 사운드 타입
public enum MusicName
{
    /// <summary>
    /// This enum starts at 0 with no gaps, so Length (4) equals the number of tracks and every
    /// value below it is a valid index.
    /// </summary>
    bg_lobby = 0,
    bg_play,
    bg_credits,
    bg_boss,

    Length
}

public enum SfxName
{
    /// <summary>
    /// This enum starts at 0 with no gaps, so Length (36) equals the number of effects and can size
    /// an array indexed by these values.
    /// </summary>
    sfx_ch_bullet_canon = 0,
    sfx_ch_bullet_laser,
    sfx_ch_bullet_missile,
    sfx_ch_bullet_power,
    sfx_ch_bullet_shot,
    sfx_ch_bomb_laser,
    sfx_ch_bomb_missile,
    sfx_ch_bomb_battleship,
    sfx_ch_combination,
    sfx_ch_explosion,
    sfx_ch_booster,
    sfx_enemy_explosion,
    sfx_enemy_hit,
    sfx_enemy_moving,
    sfx_enemy_web,
    sfx_enemy_web_moving,
    sfx_boss_explosion,
    sfx_boss_laser,
    sfx_boss_warning,
    sfx_ingame_item,
    sfx_ingame_stage,
    sfx_ch_appear,
    sfx_shield_appear,
    sfx_wing_appear,
    sfx_ui_boxopen,
    sfx_ui_btn_card,
    sfx_ui_btn_change,
    sfx_ui_btn_main,
    sfx_ui_btn_sub,
    sfx_ui_cardopen,
    sfx_ui_complete,
    sfx_ui_firework,
    sfx_ui_levelup,
    sfx_ui_logo,
    sfx_ui_scene_change,
    sfx_ui_startcoin,

    Length
}

// 캐릭터 체인지 이펙트 상태
public enum UI_State
{
	NICKNAME = 0,
	FREE_FIGHTER,
	FREE_WING,
	FREE_HELPER,
	END
}

public enum IngameType
{
	StoryMode = 1101,
	BossMode = 1102,
    PlanetMode = 1103
}

public enum LobbyPageType
{
	Lobby_Page,
	Planet_Page
}

public enum PlanetState
{
	NotOpen,
	Open,
	Clear
}

public enum PopupRewardState
{
	NotOpen,
	Open,
	OpenComplete
}

public enum TutorialTargetAlignment
{
	Left,
	Right,
	Up,
	Down
}

public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}

public enum UniWebViewTransitionEdge
{
	None = 0,
	Top,
	Left,
	Bottom,
	Right
}

// 랭킹 보상 후 랭킹 갱신 타입 (UIRank.RankLoad : 2 = 랭킹 목록과 뱃지 모두 갱신)
public enum AchievementModeType
{
	Boss = 2
}

// 적 충돌 부위
public enum BodyName
{
	NONE = 0
}

// 폭탄 타입
public enum BombType
{
	Explosion
}

// 보스 공통 상태 (각 보스 BossState 의 Wait, WaitReady 값)
public enum BossMainState
{
	End = 4,
	Dead = 5
}

// 총알 테스트 타입
public enum BulletTestType
{
	AIMING,
	DIRECT,
	NWAYODD,
	NWAYEVEN,
	CIRCLEODD,
	CIRCLEEVEN,
	SPLIT,
	GUIDE
}

// 접속 서버 타입
public enum e_network_server_connect_type
{
	DEV_SERVER,
	LIVE_SERVER
}

// 서버 로그인 상태
public enum e_network_state_login
{
	e_login_state_null,
	e_login_server_state_connecting,
	e_login_server_state_login_complete
}

// 강화 재료 카드 타입 (CardType)
public enum eCardType
{
	CT_SHIP = 101,
	CT_WING = 102,
	CT_DECOSHIP = 103,
	CT_DECOWING = 104
}

// 기체 등급 (ClassType)
public enum eClass
{
	CLA_BUFF_SHIP = 305
}

// 인벤토리 아이템 타입 (ItemType)
public enum eInventoryType
{
	CARD_SHIP = 201,
	CARD_WING = 202
}

// 유저 구입 화폐 타입 (BuyType)
public enum GallgUserPriceType
{
	Ruby = 402
}

// 기체 타입 (ItemType)
public enum MachineType
{
	HELPER = 207
}

// 패턴 공격 타입 (Pattern_Table_Data.Attack)
public enum PatternAttack
{
	BULLET = 1,
	BODY = 2
}

// 합성 상품 타입 (ItemType)
public enum ProductListType
{
	Ship = 201,
	Wing = 202,
	Diamond = 204
}

// 합성 결과 기체 등급 (ClassType.Hero)
public enum ShipWingClassType
{
	Fighter = 305
}

// 부스터 상점 인덱스
public enum TableDefineType
{
	Booster_Gold = 210001,
	Booster_Score = 210003,
	Booster_Power = 210004
}
#endregion

/****************************************************************
 * 
 * <GLOBAL CLASS>
 * 
 * **************************************************************/
#region [ CLASS ]
// X,Y,Z Range 클래스
public struct IntRange
{
	/// <summary>
	/// Nothing here keeps Min no greater than Max. Weight is a float even in the int range.
	/// </summary>
	public int Min;
	public int Max;
	public float Weight;
}

// X,Y,Z Range 클래스
public struct FloatRange
{
	public float Min;
	public float Max;
	public float Weight;
}

/// <summary>
/// Pairs the player's owned entry with its table row. This struct is not marked Serializable, so
/// Unity's serializer skips it.
/// </summary>
public struct DeckShipData
{
	public User_ShipData m_Data;
	public table_Ship_Info m_Info;
}

public struct DeckWingData
{
	public User_WingData m_Data;
	public table_Wing_Info m_Info;
}

public struct DeckHelperData
{
	public User_HelperData m_Data;
	public table_Helper_Info m_Info;
}

/// <summary>
/// Being a struct, one taken out of a list or array is a copy. Changes to m_Count or m_DeckSelect
/// must be written back to take effect.
/// </summary>
public struct DeckETCData
{
	public DeckETCType m_Type;
	public string m_Name;

	public string m_NameTextKey;
	public string m_ClassTextKey;
	public string m_TypeTextKey;
	public string m_ContentsTextKey; 

	public int m_ListSN; 
	public int m_Index;
	public int m_Count;
	public int m_Deck;
	public bool m_DeckSelect;
	public string m_CreateTime;
}

public struct MissionData
{
	public User_MissionTabData m_Data;
	public table_Mission_Info m_Info;
}

/// <summary>
/// Serializable, so its public fields are read and written by name; renaming a field changes the
/// name it is stored under.
/// </summary>
[System.Serializable]
public struct ShopTabData
{
	public int Index;
	public int BuyType;					// BuyType : 구입 타입 [GOLD : 황금으로 구입 가능, CASH : 루비로 구입 가능] 
	public int ItemIndex;				// ItemIndex : 행성데이터에 있는 고유인덱스
    public int Price;					// Price : 아이템 가격
    public int PriceIncrease;			// PriceIncrease : 아이템 가격 증가량
	public string IconImage;			// IconImage : 아이콘 파일 이름
	public string CardTopImage;			// CardTopImage :  카드 정보의 Top 파일 이름
	public string CardBottomImage;		// CardBottomImage :  카드 정보의 Bottom 파일 이름
	public int Event;					// Event : 이벤트 상품이면 1, 이벤트 상품이 아니면 0
}

public struct ShopShipData
{
	public ShopTabData m_Data;
	public table_Ship_Info m_Info;
}

public struct ShopWingData
{
	public ShopTabData m_Data;
	public table_Wing_Info m_Info;
}

public struct ShopHelperData
{
	public ShopTabData m_Data;
	public table_Helper_Info m_Info;
}

public struct ShopETCData
{
	public ShopTabData m_Data;
	public ShopETCType m_Type;

	public string m_NameTextKey;
	public string m_ClassTextKey;
	public string m_TypeTextKey;
	public string m_ContentTextKey; 
}

public struct ShopGoldData
{
	public ShopTabData m_Data;
	public table_Gold_Info m_Info;
}

public struct ShopChipData
{
	public ShopTabData m_Data;
	public table_Chip_Info m_Info;
}

public struct FriendsData
{
	public FaceBookFriendsListData m_Data;
	public Texture m_Photo;
}

public struct FacebookFriendData 
{
    public string m_ID;
    public string Name;
    public Texture2D m_Photo;
}

/****************************************************************
 * 
 * CIRCLE MOVE DATA
 * Custom Inspector 에서 접근
 * PlayerSpawnObj 함선 원운동 루틴
 * 
 * **************************************************************/
public struct CircleMoveData
{
	public float m_Radius;
	public float m_RoundCount;
	public float m_AngleHalf;
}

/****************************************************************
 * SLINE MOVE DATA
 * Custom Inspector 에서 접근
 * SMove 개체용 데이터
 * 
 * **************************************************************/
public struct SLineMoveData
{
	public float m_Radius;
	public float m_AngleHalf;
}

public struct TargetMoveData
{
	public float m_TargetDis;
}

/****************************************************************
 * 적 진형 데이터
 * 진형 스튜디오에서 사용(편조 및 변경)
 * 
 * **************************************************************/
public struct FormationData
{
	public int m_FormaionNum;
	public Vector3 m_Position;
}

public struct PatternData
{
	public Vector3 m_Position;
	public Vector3 m_Velocity;
	public Quaternion m_Rotation;
	public PatternEvent m_PatternEvent;
}

[System.Serializable]
public struct ShopBuyItemData
{
	public ShopBuyItemInfoData ItemInfo;		
	public ShopBuyItemPriceInfoData PriceInfo;
}

[System.Serializable]
public struct ShopBuyItemInfoData
{
	/// <summary>
	/// Holds the raw ItemType numbers (201–209), not positions.
	/// </summary>
	public int ItemType;				// ItemType : 이전 버전에서 쓰던 타입(에너지, 실드, 폭탄, 나이트로)이 추가됨
	public int ListSN;					// ListSN : 구매하려는 아이템(함선, 날개, 헬퍼, 에너지, 실드, 폭탄, 나이트로) 의 리스트 번호
	public int Index;					// Index : 구매하려는 아이템(함선, 날개, 헬퍼, 에너지, 실드, 폭탄, 나이트로) 의 인덱스
	public int Count;					// Count : 구매하려는 아이템(함선, 날개, 헬퍼, 에너지, 실드, 폭탄, 나이트로) 의 수량
	public int BuyCount;				// BuyCount : 구매하는 횟수(구매 가격상승을 계산하기 위해 추가됨)
}

[System.Serializable]
public struct ShopBuyItemPriceInfoData
{
	/// <summary>
	/// Holds 401 for GOLD or 402 for CASH, not 0 or 1.
	/// </summary>
	public int Type;					// Type : BuyType 타입 [GOLD : 황금으로 구입 가능, CASH : 루비로 구입 가능] 
	public int Price;					// Price : BuyType 타입에 따라 Price의 경우 골드, 루비를 의미한다.
}

[System.Serializable]
public struct NoticeStatusData
{
	public int NoticeStatus;            // NoticeStatus : 점검 플래그
	public int HelpStatus;              // HelpStatus : 도움말 플래그
}

[System.Serializable]
public struct FacebookInviteResult
{
    /// <summary>
    /// The lower-case name stays because serialized field names must match exactly.
    /// </summary>
    public string to;                   // to : 페이스북 친구 아이디를 받자자고 함(서버에서 받아도 될 것 같다하여 일단 다른 정보가 없으므로 to로만 처리
}
#endregion

public enum IngameItemType
{
	/// <summary>
	/// Numbered 1–8 explicitly, so 0, the default, names no item.
	/// </summary>
	Booste_A = 1,
	Booste_B = 2,
	Booste_C = 3,
	Box = 4,
	Bomb = 5,
	Gold = 6,
	Ruby = 7,
    Timmer = 8
}

[System.Serializable]
public struct InappPaymentServerData
{
    public string Nonce;
}

[System.Serializable]
public struct InappPaymentCompleteData
{
    public int Cash;
}

public enum InappStoreType
{
    /// <summary>
    /// google is 101 and apple follows as 102.
    /// </summary>
    google = 101,
    apple
}

[System.Serializable]
public struct GameExecCodeData
{
    public string GameExecCode;
    public int SpendPlanetStamina;
    public int PlanetStaminaCooltime;
    public int ContinueCount;
}

[System.Serializable]
public struct GameEndData
{
    public string UserAuthCode;
    public int BoxCount;
    public int Gold;
    public int PlayCount;
    /// <summary>
    /// List fields are references and stay null in a default GameEndData until assigned.
    /// </summary>
    public List<FreeItemInfoData> FreeItemInfo;
    public List<PlanetRewardItemInfo> RewardItemInfo;
}

[System.Serializable]
public struct PlanetRewardItemInfo
{
    public int ItemType;
    public int ItemValue;
    public FaceBookActionRewardEtcData ItemInfo;
}

[System.Serializable]
public struct LoginData
{
    public int UserSN;
    public string UserAuthCode;
    public string NickName;
    public int IsMember;
}

[System.Serializable]
public struct ShopTimeRefreshItemData
{
    public string ShopDataInitTime;
    public User_ShopData UserShopData;
}

[System.Serializable]
public struct ShopCashRefreshItemData
{
    public User_ShopData UserShopData;
    public ShopBuyItemPriceInfoData PriceInfo;
}

[System.Serializable]
public struct ContinueMoneyData
{
    public int ItemType;
    public int ItemValue;
    public int ContinueCount;
}

[System.Serializable]
public struct FreeItemInfoData
{
    public int ItemType;
    public int ListSN;
    public int PlayCount;
}

[System.Serializable]
public struct HonorRankData
{
    /// <summary>
    /// The array is null in a default HonorRankData, so check it before reading Length.
    /// </summary>
    public HonorRankListData[] List;
}

[System.Serializable]
public struct RankingData
{ 
    public RankListData MyRank;
    public RankListData RewardRank;
    public RankingList List;
}

[System.Serializable]
public struct RankingList
{
    public List<RankingListData> Day;
    public List<RankingListData> Week;
    public List<RankingListData> Month;
}

[System.Serializable]
public struct RankData
{
    public int Rank;
    public int Score;
    public int IsReward;
}

[System.Serializable]
public struct DeckLevelUpInfoData
{
    public int ListSN;
    public int Index;
    public int Level;
    public int Equip;
    public int Count;
}

[System.Serializable]
public struct MaxlevelRewardData
{
    public int RewardItemType;
    public int RewardItemValue;
}

[System.Serializable]
public struct CouponRewardCompleteData
{
    public int RewardItemType;
    public int RewardItemValue;
    public DeckLevelUpInfoData RewardItemInfo;
}

[System.Serializable]
public struct ComposeData
{
    public int ItemType;
    public User_ShipData ComposeItemInfo;
    public ShopBuyItemPriceInfoData PriceInfo;
    /// <summary>
    /// Null in a default ComposeData. An empty array and null are different states for a reader.
    /// </summary>
    public int[] DeleteList;
}

[System.Serializable]
public struct ChipUpgradeInfoData
{
    public int ListSN;
    public int Index;
    public int Level;
    public int Equip;
    public int Count;
}

[System.Serializable]
public struct ShopChipUpgradeData
{
    public int ItemType;
    public ChipUpgradeInfoData UpgradeInfo;
    public ShopBuyItemPriceInfoData PriceInfo;
}

[System.Serializable]
public struct DeckUpgradeData
{
    public int ItemType;
    public DeckLevelUpInfoData LevelUpInfo;
    public ShopBuyItemPriceInfoData PriceInfo;
}

[System.Serializable]
public struct DeckEquipData
{
    public int ItemType;
    public int ListSN;
    public int Deck;
}

[System.Serializable]
public struct RankingListData
{
    public int Rank;
    public string NickName;
    public string NationType;
    public int Score;
    /// <summary>
    /// Null in a default RankingListData until a value is assigned.
    /// </summary>
    public int[] BadgeList;
    public int BestUser;
}

[System.Serializable]
public struct RankListData
{
    public RankData Day;
    public RankData Week;
    public RankData Month;
    public int[] MyBadgeList;
    public int MyBestUser;
}

[System.Serializable]
public struct HonorRankListData
{
    public int Rank;
    public string NickName;
    public int Score;
    public int UserSN;
    public string NationType;
    public int[] BadgeList;
    public int BestUser;
    public string Message;
    public int Cancel;
}

[System.Serializable]
public struct HonorRankMessageData
{
    public int Cancel;
    public string Message;
}

[System.Serializable]
public struct ExperienceSendData
{
    public User_HelperData UserHelperInfo;
    public User_ShipData UserShipInfo;
    public User_WingData UserWingInfo;
}

[System.Serializable]
public struct NicknameData
{
    public string NickName;
}

[System.Serializable]
public struct ExperienceBuyData
{
    public ExperienceItemData ItemInfo;
    public ShopBuyItemPriceInfoData PriceInfo;
}

[System.Serializable]
public struct ExperienceItemData
{
    public int ItemType;
    public int ListSN;
    public string ExpireTime;
    public int FreeType;
}

[System.Serializable]
public struct PlanetStaminaBuyData
{
    public int PlanetStamina;
    public ShopBuyItemPriceInfoData PriceInfo;
}

[System.Serializable]
public struct PlanetStaminaChargeData
{
    public int ChargePlanetStamina;
    public int PlanetStaminaCooltime;
}

[System.Serializable]
public struct User_MissionTabData
{
	public int Index;
	public int CurrentValue;
	public int CompleteValue;
	public int IsReward;
}

[System.Serializable]
public struct MissionRewardData
{
	public int ItemType;
	public int ItemValue;
}

[System.Serializable]
public struct MissionListData
{
	public User_MissionData UserMissionList;
}

[System.Serializable]
public struct ServerStateData
{
    public int ServerStatus;
    public string iOSLimitVersion;
    public string AndroidLimitVersion;
}

[System.Serializable]
public struct Pattern_Table_Data
{
	public int PrefabName;
	public int FPoint;
	public int Attack;
}

[System.Serializable]
public struct Planet_Reward_Data
{
	public string ItemImage;
	public int ItemValue;
}

[System.Serializable]
public struct FaceBookFriendsListData
{
	public int rank;
	public int score;
	public string id;
	public string name;
	public string picture;
}

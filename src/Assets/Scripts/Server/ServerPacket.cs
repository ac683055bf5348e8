/*
 * Declares the data shapes exchanged with the game's web server. Response classes derive from
 * ServerResponsePacketStruct, which supplies a result code and a message, and each adds a data
 * field typed for its request. Request data is either a class deriving from
 * ServerRequestPacketStruct, whose SerializeJson turns the object into JSON with Unity's
 * JsonUtility, or a plain struct that carries parameters. JsonUtility maps public fields by name,
 * so the field names here act as JSON keys and renaming one changes the format.
 * ClientGameAccessPacket gathers several of these responses into one object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shared base of the response packets below; result and message come from here, and each subclass
/// adds its own payload field.
/// </summary>
[Serializable]
public class ServerResponsePacketStruct
{
	public int       result;			//응답결과
	public string    message;		//응답 메세지
	/// <summary>
	/// Starts result at 0 and message as an empty string rather than null, so a packet read before
	/// any response arrives still has a usable message.
	/// </summary>
	public ServerResponsePacketStruct()
	{
		result = 0;
		message = string.Empty;
	}
}

//==============================================================
//서버로 부터 응답받을 통신패킷 정의 영역
//==============================================================
//서버상태체크 요청결과 수신패킷
[Serializable]
public class ServerStateResultPacket : ServerResponsePacketStruct
{
    public ServerStateData server_info;
    /// <summary>
    /// Creates server_info in the constructor so that a freshly built packet never holds a null
    /// server_info.
    /// </summary>
    public ServerStateResultPacket() : base()
    {
        server_info = new ServerStateData();
    }
}

//로그인 요청 결과 수신패킷
[Serializable]
public class LoginResultPacket : ServerResponsePacketStruct
{
    public LoginData data;
    public LoginResultPacket() : base()
    {
        data = new LoginData();
    }
}

//닉네임 갱신/변경 요청 결과 수신패킷
[Serializable]
public class NickNameResultPacket : ServerResponsePacketStruct
{
    public NicknameData data;
    public NickNameResultPacket() : base()
    {
        data = new NicknameData();
    }
}

//유저 데이터 요청 결과 수신패킷
[Serializable]
public class UserGameDataResultPacket : ServerResponsePacketStruct
{
	/// <summary>
	/// Unlike most result packets above, data starts null and is not created in the constructor, so
	/// readers must check it for null before use.
	/// </summary>
	public UserData data = null;
    public UserGameDataResultPacket() : base()
    {
    }
}

/// <summary>
/// Holds the user's whole saved state in one object: single records for game data, missions, shop
/// data and reward info, and a list for each kind of owned item.
/// </summary>
[Serializable]
public class UserData
{
    [SerializeField] public User_GameData UserGameData;
    [SerializeField] public List<User_BombData> UserBombList;
    [SerializeField] public List<User_BoosterData> UserBoosterList;
    [SerializeField] public List<User_HelperData> UserHelperList;
    [SerializeField] public User_MissionData UserMissionList;
    [SerializeField] public List<User_NitroData> UserNitroList;
    [SerializeField] public List<int> UserPlanetPlayList;
    [SerializeField] public List<User_SheildData> UserShieldList;
    [SerializeField] public List<User_ShipData> UserShipList;
    [SerializeField] public User_ShopData UserShopData;
    [SerializeField] public List<User_WingData> UserWingList;
    [SerializeField] public User_FacebookRewardInfo UserFacebookRewardInfo;
    [SerializeField] public User_ExperienceFreeInfo UserExperienceFreeInfo;
}


/// <summary>
/// Account-level counters and settings; times such as ShopDataInitTime and BoxInitTime are stored
/// as strings, so any parsing into dates happens where they are read.
/// </summary>
[Serializable]
public class User_GameData
{
	public int Gold;
	public int Cash;
	public int BoxCount;
	public int BoxOpenCount;
	public string ShopDataInitTime;
	public int Stage;
	public string BoxInitTime;
	/// <summary>
	/// Stored as an int, matching the int m_Complete that TutorialCompleteRequestPacket sends.
	/// </summary>
	public int TutorialCompleted;
    public int ExperienceFree;
    public int PlayCount;
    public int PlanetStamina;
    public int PlanetStaminaCooltime;
    public int IsBilling;
}

/// <summary>
/// Record of one owned bomb item with its count, deck slot, timestamps and FreeType value.
/// </summary>
[Serializable]
public class User_BombData
{
	public int		ListSN;
	public int		Index;
	public int		Count;
	public int		Deck;
    public bool     DeckSelect;
	public string	CreateTime;
	public string	ExpireTime;
	public int		FreeType;
    /// <summary>
    /// ExpireTime defaults to an empty string and FreeType to 0 when the caller leaves them out;
    /// DeckSelect is not set here, so it stays false.
    /// </summary>
    public User_BombData(int p_ListSN, int p_Index, int p_Count, int p_Deck, string p_ExpireTime="", int p_FreeType=0)
    {
        ListSN = p_ListSN;
        Index = p_Index;
        Count = p_Count;
        Deck = p_Deck;
        // DateTime.Now is the device's local time, and ToString() with no format uses the current
        // culture, so the text of CreateTime varies with device settings and must be parsed back
        // with the same culture.
        CreateTime = System.DateTime.Now.ToString();
        ExpireTime = p_ExpireTime;
        FreeType = p_FreeType;
    }
}

[Serializable]
public class User_HelperData
{
	public int		ListSN;
	public int		Index;
	public int		Deck;
    public bool     DeckSelect;
    public string	CreateTime;
	public string	ExpireTime;
	public int		FreeType;
    /// <summary>
    /// Same layout and constructor defaults as User_BombData, minus the Count field and its
    /// parameter.
    /// </summary>
    public User_HelperData(int p_ListSN, int p_Index, int p_Deck, string p_ExpireTime = "", int p_FreeType = 0)
    {
        ListSN = p_ListSN;
        Index = p_Index;
        Deck = p_Deck;
        CreateTime = System.DateTime.Now.ToString();
        ExpireTime = p_ExpireTime;
        FreeType = p_FreeType;
    }
}


/// <summary>
/// Groups mission entries into day, week and month lists; UserData holds this single object in its
/// field UserMissionList.
/// </summary>
[Serializable]
public class User_MissionData
{
    public List<User_MissionTabData> Day;
    public List<User_MissionTabData> Week;
    public List<User_MissionTabData> Month;
}


/// <summary>
/// Field-for-field the same as User_BombData, including the constructor defaults and the locally
/// stamped CreateTime.
/// </summary>
[Serializable]
public class User_NitroData
{
	public int		ListSN;
	public int		Index;
	public int		Count;
	public int		Deck;
    public bool     DeckSelect;
	public string	CreateTime;
	public string	ExpireTime;
	public int		FreeType;
    public User_NitroData(int p_ListSN, int p_Index, int p_Count, int p_Deck, string p_ExpireTime = "", int p_FreeType = 0)
    {
        ListSN = p_ListSN;
        Index = p_Index;
        Count = p_Count;
        Deck = p_Deck;
        CreateTime = System.DateTime.Now.ToString();
        ExpireTime = p_ExpireTime;
        FreeType = p_FreeType;
    }
}

/// <summary>
/// The class is spelled User_SheildData while the list in UserData is UserShieldList; JsonUtility
/// writes only field names, never type names, so the class name does not reach the JSON.
/// </summary>
[Serializable]
public class User_SheildData
{
	public int		ListSN;
	public int		Index;
	public int		Count;
	public int		Deck;
    public bool     DeckSelect;
	public string	CreateTime;
	public string	ExpireTime;
	public int		FreeType;
    public User_SheildData(int p_ListSN, int p_Index, int p_Count, int p_Deck, string p_ExpireTime = "", int p_FreeType = 0)
    {
        ListSN = p_ListSN;
        Index = p_Index;
        Count = p_Count;
        Deck = p_Deck;
        CreateTime = System.DateTime.Now.ToString();
        ExpireTime = p_ExpireTime;
        FreeType = p_FreeType;
    }
}
/// <summary>
/// Owned ship record with level and purchase counters; DeckSelect and DeleteListSN are not set by
/// the constructor and stay false and 0.
/// </summary>
[Serializable]
public class User_ShipData
{
	public int ListSN;
	public int Index;
	public int Level;
	public int Count;
	public int Deck;
    public bool DeckSelect;
    public int       BuyCount;
    public int       RewardMaxLevel;
    public string    CreateTime;
	public string    ExpireTime;
	public int       FreeType;
    public int       PlayCount;
    public int       DeleteListSN;
    /// <summary>
    /// Example: new User_ShipData(10, 3, 1, 1, 0, 0, 5) sets ListSN 10, Index 3, Level 1, Count 1,
    /// Deck 0, BuyCount 0 and RewardMaxLevel 5, leaving ExpireTime empty, FreeType 0 and PlayCount
    /// 0, with CreateTime taken from the local clock.
    /// </summary>
    public User_ShipData(int p_ListSN, int p_Index, int p_Level, int p_Count, int p_Deck, int p_BuyCount, int p_RewardMaxLevel, string p_ExpireTime = "", int p_FreeType = 0, int p_PlayCount=0)
    {
        ListSN = p_ListSN;
        Index = p_Index;
        Level = p_Level;
        Count = p_Count;
        Deck = p_Deck;
        BuyCount = p_BuyCount;
        RewardMaxLevel = p_RewardMaxLevel;
        CreateTime = System.DateTime.Now.ToString();
        ExpireTime = p_ExpireTime;
        FreeType = p_FreeType;
        PlayCount = p_PlayCount;
    }
}

/// <summary>
/// Same fields, constructor order and defaults as User_ShipData.
/// </summary>
[Serializable]
public class User_WingData
{
	public int ListSN;
	public int Index;
	public int Level;
	public int Count;
	public int Deck;
    public bool DeckSelect;
    public int       BuyCount;
    public int       RewardMaxLevel;
    public string    CreateTime;
    public string    ExpireTime;
	public int       FreeType;
    public int       PlayCount;
    public int       DeleteListSN;
    public User_WingData(int p_ListSN, int p_Index, int p_Level, int p_Count, int p_Deck, int p_BuyCount, int p_RewardMaxLevel, string p_ExpireTime = "", int p_FreeType = 0,int p_PlayCount=0)
    {
        ListSN = p_ListSN;
        Index = p_Index;
        Level = p_Level;
        Count = p_Count;
        Deck = p_Deck;
        BuyCount = p_BuyCount;
        RewardMaxLevel = p_RewardMaxLevel;
        CreateTime = System.DateTime.Now.ToString();
        ExpireTime = p_ExpireTime;
        FreeType = p_FreeType;
        PlayCount = p_PlayCount;
    }
}
/// <summary>
/// Has no constructor, so it keeps the implicit parameterless one; BoosterItemBuyData returns a
/// bought booster in this same shape.
/// </summary>
[Serializable]
public class User_BoosterData
{
    public int ListSN;
    public int Index;
    public string ExpireTime;
}


/// <summary>
/// Each TabNN list holds the entries for one shop tab, and the field names are the JSON keys they
/// are read from.
/// </summary>
[Serializable]
public class User_ShopData
{
    public List<ShopTabData> Tab01;
    public List<ShopTabData> Tab02;
    public List<ShopTabData> Tab03;
    public List<ShopTabData> Tab04;
    public List<ShopTabData> Tab05;
    public List<ShopTabData> Tab07;
}

/// <summary>
/// Also returned on its own in FaceBookActionPacket, so both places share one shape for the Login,
/// Invite and Post values.
/// </summary>
[Serializable]
public class User_FacebookRewardInfo
{
    public int Login;
    public int Invite;
    public int Post;
}

[Serializable]
public class User_ExperienceFreeInfo
{
    public int Ship;
    public int Wing;
    public int Helper;
}

/// <summary>
/// Wraps only an Index; UserData keeps played planets as bare ints in UserPlanetPlayList instead of
/// these records.
/// </summary>
[Serializable]
public class User_PlanetData
{
    public int	Index;
    public User_PlanetData(int p_Index)
    {
        Index = p_Index;
    }
}

/// <summary>
/// Most packets from here on add only a data field and keep the implicit constructor, so their data
/// stays null until the packet is filled.
/// </summary>
[System.Serializable]
public class ContinueMoneyPacket : ServerResponsePacketStruct
{
	public ContinueMoneyData		data;
}

[System.Serializable]
public class MissionListPacket : ServerResponsePacketStruct
{
	public MissionListData			data;
}

[System.Serializable]
public class MissionRewardPacket : ServerResponsePacketStruct
{
	public MissionRewardData		data;
}

/// <summary>
/// data is a list with one BoxRewardData entry per granted item.
/// </summary>
[System.Serializable]
public class BoxRewardPacket : ServerResponsePacketStruct
{
	public List<BoxRewardData>		data;
}

/// <summary>
/// Extends BoxRewardPacket, so it carries the same reward list plus the box counters in BoxInfo.
/// </summary>
[Serializable]
public class ItemBoxRewardPacket : BoxRewardPacket
{
	public BoxResultInfo			BoxInfo;
}

/// <summary>
/// Same fields as FaceBookActionRewarData: ItemType and ItemValue, plus ItemInfo01 with Level and
/// BuyCount and ItemInfo02 without them.
/// </summary>
[Serializable]
public class BoxRewardData
{
    public int ItemType;
    public int ItemValue;
    public FaceBookActionRewardMachineData ItemInfo01;
    public FaceBookActionRewardEtcData ItemInfo02;
}

[Serializable]
public class BoxResultInfo
{
    /// <summary>
    /// Uses the same names as the BoxCount and BoxOpenCount fields in User_GameData.
    /// </summary>
    public int BoxCount;
    public int BoxOpenCount;
}

//==============================================================
//GameData
//==============================================================
[Serializable]
public class GameDataResultPacket : ServerResponsePacketStruct
{
	public GameData data = null;
    public GameDataResultPacket() : base()
    {
        data = new GameData();
    }
}

/// <summary>
/// Static game tables sent as one object; each array is read from the JSON key of its own field
/// name, and the trailing ints are single global values rather than tables.
/// </summary>
[Serializable]
public class GameData
{
    [SerializeField] public table_Badge_Info[]                BadgeInfo;                  // 기획서_계급표
    [SerializeField] public table_Bomb_Info[]                 BombInfo;                   // 기획서_아이템
    [SerializeField] public table_Boss_Info[]                 BossInfo;                   // 기획서_보스
    [SerializeField] public table_Bullet_Angle_Info[]         BulletAngleInfo;            // 기획서_탄도형태
    [SerializeField] public table_Bullet_Type_Info[]          BulletTypeInfo;             // 기획서_탄패턴
    [SerializeField] public table_Card_Upgrade_Info[]         CardUpgradeInfo;            // 기획서_강화재료
    [SerializeField] public table_Chip_Info[]                 ChipInfo;                   // 기획서_강화칩
    [SerializeField] public table_Enemy_Info[]                EnemyInfo;                  // 적 기획서
    [SerializeField] public table_FreeExperience_Info[]       FreeExperienceInfo;         // 기획서_무료체험권
    [SerializeField] public table_Gold_Info[]                 GoldInfo;                   // 기획서_골드
    [SerializeField] public table_Helper_Info[]               HelperInfo;                 // 기획서_헬퍼
    [SerializeField] public table_InappItem_Info[]            InAppItemInfo;              // 기획서_인앱
    [SerializeField] public table_IngameItem_Info[]           InGameItemInfo;             // 기획서_인게임아이템
    [SerializeField] public table_Mission_Info[]              MissionInfo;                // 기획서_데일리미션
    [SerializeField] public table_Nitro_Info[]                NitroInfo;                  // 기획서_니트로
    [SerializeField] public table_Parts_Info[]                PartsInfo;                  // 기획서_조각상자
    [SerializeField] public table_Pattern_Info[]              PatternInfo;                // 적 패턴 기획서
    [SerializeField] public table_Planet_Info[]               PlanetInfo;                 // 기획서_행성
    [SerializeField] public table_PlanetShop_Info[]           PlanetShopInfo;             // 기획서_행성샵
    [SerializeField] public table_BoosterShop_Info[]          BoosterShopInfo;            // 기획서_부스터샵
    [SerializeField] public table_RewardBox_Battle_Info[]     RewardBoxBattle;            // 기획서_전투보상박스
    [SerializeField] public table_RewardBox_Mission_Info[]    RewardBoxMission;           // 기획서_미션보상박스
    [SerializeField] public table_RewardBox_Rank_Info[]       RewardBoxRank;              // 기획서_랭킹보상박스
    [SerializeField] public table_Shield_Info[]               ShieldInfo;                 // 기획서_방패
    [SerializeField] public table_Ship_Info[]                 ShipInfo;                   // 기획서_비행기
    [SerializeField] public table_Stage_Info[]                StageInfo;                  // 기획서_스테이지
    [SerializeField] public table_TextLocalize_Info[]         TextLocalizeInfo;           // 기획서_텍스트
    [SerializeField] public table_Wave_Info[]                 WaveInfo;                   // 기획서_웨이브
    [SerializeField] public table_Wing_Info[]                 WingInfo;                   // 기획서_윙
    /// <summary>
    /// Single values sent alongside the tables, not per-user data.
    /// </summary>
    [SerializeField] public int                               PlanetDefaultStamina;
    [SerializeField] public int                               PlanetDefaultStaminaCooltime;
    [SerializeField] public int                               ComposeShipPrice;
    [SerializeField] public int                               ComposeWingPrice;
    [SerializeField] public int                               MessagePrice;



    /// <summary>
    /// Sets six of the table arrays to null explicitly; the others are null by default, so every
    /// array is null until the object is filled.
    /// </summary>
    public GameData()
    {
        BombInfo = null;
        BossInfo = null;
        BulletAngleInfo = null;
        BulletTypeInfo = null;
        HelperInfo = null;
        InGameItemInfo = null;
    }
}

[System.Serializable]
public class GameExecCodeResultPacket : ServerResponsePacketStruct
{
	public GameExecCodeData			data;

	public GameExecCodeResultPacket() : base()
	{
		data = new GameExecCodeData();
	}
}

//==============================================================
//게임 완료
//==============================================================
[System.Serializable]
public class GameEndResultPacket : ServerResponsePacketStruct
{
	public GameEndData data;
	public GameEndResultPacket() : base()
	{
		data = new GameEndData();
	}
}

//==============================================================
//랭킹 갱신 리스트 패킷
//==============================================================
[Serializable]
public class RankingListPacket : ServerResponsePacketStruct
{
    /// <summary>
    /// ClientGameAccessPacket keeps two of these packets in its m_RankingListDataArr.
    /// </summary>
    public RankingData data;
}

//==============================================================
//상점 구입 갱신 리스트 패킷
//==============================================================
[Serializable]
public class ShopBuyItemPacket : ServerResponsePacketStruct
{
    public ShopBuyItemData data;
}

//==============================================================
//상점 캐쉬 갱신 리스트 패킷
//==============================================================
[Serializable]
public class ShopCashRefreshItemPacket : ServerResponsePacketStruct
{
    public ShopCashRefreshItemData data;
}

//==============================================================
//상점 시간 갱신 리스트 패킷
//==============================================================
[Serializable]
public class ShopTimeRefreshItemPacket : ServerResponsePacketStruct
{
    public ShopTimeRefreshItemData data;
}

//==============================================================
//칩 강화 결과 패킷
//==============================================================
public class ShopChipUpgradePacket : ServerResponsePacketStruct
{
    public ShopChipUpgradeData data;
}

//==============================================================
//덱 강화 결과 패킷
//==============================================================
[Serializable]
public class DeckUpgradePacket : ServerResponsePacketStruct
{
    public DeckUpgradeData data;
}

//==============================================================
//덱 장착/해제 결과 패킷
//==============================================================
[Serializable]
public class DeckEquipPacket : ServerResponsePacketStruct
{
    public DeckEquipData data;
}

//==============================================================
//장비강화 최대레벨 보상 결과 패킷
//==============================================================
[Serializable]
public class MaxlevelRewardPacket : ServerResponsePacketStruct
{
    public MaxlevelRewardData data;
}

//==============================================================
//인앱 결제 후 보상지급요청패킷
//==============================================================
[Serializable]
public class InappPaymentServerPacket : ServerResponsePacketStruct
{
	public InappPaymentServerData data;
}

//==============================================================
//인앱 결제 영수증 리턴요청 결과리턴패킷
//==============================================================
[Serializable]
public class InappPaymentCompletePacket : ServerResponsePacketStruct
{
    public InappPaymentCompleteData data;
}

//==============================================================
//쿠폰 보상 완료 결과 패킷
//==============================================================
[Serializable]
public class CouponRewardCompletePacket : ServerResponsePacketStruct
{
    /// <summary>
    /// Starts null; when filled it holds one entry per coupon reward.
    /// </summary>
    public List<CouponRewardCompleteData> data = null;
}

//==============================================================
//페이스북 친구목록 결과 패킷
//==============================================================
[Serializable]
public class FaceBookFriendsListPacket : ServerResponsePacketStruct
{
    public List<FaceBookFriendsListData> data = null;
}

//==============================================================
//페이스북 액션 결과 패킷
//==============================================================
[Serializable]
public class FaceBookActionPacket : ServerResponsePacketStruct
{
    /// <summary>
    /// Carries the granted rewards together with the updated Facebook reward counters, so one
    /// response can refresh both.
    /// </summary>
    public List<FaceBookActionRewarData> data = null;
    public User_FacebookRewardInfo UserFacebookRewardInfo = null;
}
//보상리스트
[Serializable]
public class FaceBookActionRewarData
{
    public int ItemType;
    public int ItemValue;
    public FaceBookActionRewardMachineData ItemInfo01;
    public FaceBookActionRewardEtcData ItemInfo02;
}

/// <summary>
/// Has the Level and BuyCount fields that FaceBookActionRewardEtcData lacks; RewardCount is kept
/// separate from the item's own Count.
/// </summary>
[Serializable]
public class FaceBookActionRewardMachineData
{
    public int ListSN;
    public int Index;
    public int Level;
    public int Count;
    public int Deck;
    public int BuyCount;
    public string CreateTime;
    public int RewardCount;
}
[Serializable]
public class FaceBookActionRewardEtcData
{
    public int ListSN;
    public int Index;
    public int Count;
    public int Deck;
    public string CreateTime;
    public int RewardCount;
}

//==============================================================
//공지 획득 결과 패킷
//==============================================================
[Serializable]
public class NoticeStatusPacket : ServerResponsePacketStruct
{
    public NoticeStatusData data;
}

//==============================================================
//체험권 발송 결과 패킷
//==============================================================
[Serializable]
public class ExperienceSendPacket : ServerResponsePacketStruct
{
    public ExperienceSendData data;
}

//==============================================================
//체험권 구입 결과 패킷
//==============================================================
[Serializable]
public class ExperienceBuyPacket : ServerResponsePacketStruct
{
    public ExperienceBuyData data;
}


//==============================================================
//행성 스테미나 구매 결과 패킷
//==============================================================
[Serializable]
public class PlanetStaminaBuyPacket : ServerResponsePacketStruct
{
    public PlanetStaminaBuyData data;
}

//==============================================================
//행성 스테미나 회복 결과 패킷
//==============================================================
[Serializable]
public class PlanetStaminaChargePacket : ServerResponsePacketStruct
{
    public PlanetStaminaChargeData data;
}


//==============================================================
//부스터 아이템 구입 결과 패킷
//==============================================================
[Serializable]
public class BoosterItemBuyPacket : ServerResponsePacketStruct
{
    /// <summary>
    /// Set to null explicitly, the same value the field would have by default.
    /// </summary>
    public BoosterItemBuyData data = null;
}

[Serializable]
public class BoosterItemBuyData
{
    public User_BoosterData BuyItemInfo;
    public ShopBuyItemPriceInfoData PriceInfo;
}

//==============================================================
//함선/윙 조합 결과 패킷
//==============================================================
[Serializable]
public class ComposePacket : ServerResponsePacketStruct
{
    public ComposeData data;
}

//==============================================================
//명예의전당 리스트 결과 패킷
//==============================================================
[Serializable]
public class HonorRankListPacket : ServerResponsePacketStruct
{
    public HonorRankData data;
}

//==============================================================
//명예의전당 메시지 변경 결과 패킷
//==============================================================
[Serializable]
public class HonorRankMessagePacket : ServerResponsePacketStruct
{
    public HonorRankMessageData data;
}

//==============================================================
//서버로 요청할 통신패킷 정의 영역
//==============================================================
[Serializable]
public class ServerRequestPacketStruct
{
    public ServerRequestPacketStruct()
    {
    }
    /// <summary>
    /// JsonUtility.ToJson uses the object's runtime type, so calling this on a LoginPacket writes
    /// LoginPacket's public fields under their own names; the request structs below do not derive
    /// from this class and have no such method.
    /// </summary>
    public string SerializeJson()
    {
        return JsonUtility.ToJson(this);
    }
}

// 기본 로그인 패킷
[Serializable]
public class LoginPacket : ServerRequestPacketStruct
{
    public string UserID;
    public int    OsType;
    public string TokenValue;
    public int    UserType;           //로그인경로
    public string NationType;         //국가코드
    public string LanguageType;       //타운언어설정
    public string AppVersion;//3.0.0

    /// <summary>
    /// Copies each argument into its field; those field names, such as UserID and AppVersion,
    /// become the JSON keys that SerializeJson writes.
    /// </summary>
    public LoginPacket(string p_UserID, int p_OsType, string p_TokenValue, int p_UserType, string p_NationType, string p_LanguageType, string p_AppVersion) : base()
    {
        UserID = p_UserID;
        OsType = p_OsType;
        TokenValue = p_TokenValue;
        UserType = p_UserType;
        NationType = p_NationType;
        LanguageType = p_LanguageType;
        AppVersion = p_AppVersion;
    }
}

//칩 강화 요청
public struct ChipUpgradeSendPacket
{
    /// <summary>
    /// A plain parameter carrier: as a struct it is copied when passed, and it has no SerializeJson
    /// of its own.
    /// </summary>
    public int m_Index;
    public int m_ItemType;
    public int m_UpgradeListSN;
    public ChipUpgradeSendPacket(int p_Index, int p_Type, int p_ListSN)
    {
        m_Index = p_Index;
        m_ItemType = p_Type;
        m_UpgradeListSN = p_ListSN;
    }
}

//덱 강화 요청
public struct DeckUpgradeSendPacket
{
    public int m_LevelUpItemListSN;
    public int m_ItemType;
    public DeckUpgradeSendPacket(int p_ListSN, int p_Type)
    {
        m_LevelUpItemListSN = p_ListSN;
        m_ItemType = p_Type;
    }
}

//덱 장착 요청
public struct DeckEquipSendPacket
{
    public int m_ItemType;
    public int m_ListSN;
    public int m_Deck;
    public DeckEquipSendPacket(int p_ItemType, int p_ListSN, int p_Deck)
    {
        m_ItemType = p_ItemType;
        m_ListSN = p_ListSN;
        m_Deck = p_Deck;
    }
}

//덱 해제 요청
public struct DeckClearSendPacket
{
    /// <summary>
    /// Carries the same item identifiers as DeckEquipSendPacket but no m_Deck value.
    /// </summary>
    public int m_ItemType;
    public int m_ListSN;
    public DeckClearSendPacket(int p_ItemType, int p_ListSN)
    {
        m_ItemType = p_ItemType;
        m_ListSN = p_ListSN;
    }
}

//------ 부가기능 -----

[Serializable]
public struct IngameMissionData
{
    /// <summary>
    /// Marked [Serializable], unlike the deck request structs above, so Unity can serialize it, for
    /// example with JsonUtility or inside a serialized list.
    /// </summary>
    public int PlayType;
    public int TargetIndex;
    public int Number;

    public IngameMissionData(int p_PlayType, int p_Index, int p_Number)
    {
        this.PlayType = p_PlayType;
        TargetIndex = p_Index;
        Number = p_Number;
    }
}

[Serializable]
public struct IngameSpendData
{
    public int Index;
    public int Count;
    public IngameSpendData(int p_Index, int p_Count)
    {
        Index = p_Index;
        Count = p_Count;
    }
}

[Serializable]
public struct InappPaymentServerRequestData
{
    public int m_Index;
    /// <summary>
    /// Vector3 is a type Unity serializes, so this position is kept with the struct as its x, y and
    /// z values.
    /// </summary>
    public Vector3 m_SuccessPos;
    public InappPaymentServerRequestData(int p_Index, Vector3 p_Pos)
    {
        m_Index = p_Index;
        m_SuccessPos = p_Pos;
    }
}

[Serializable]
public struct InappPaymentCompleteGoogleRequestData
{
    public int m_UserSN;
    public string m_UserAuthCode;
    public string m_Nonce;
    public int m_Index;
    public string m_PurchaseData;
    public string m_Signature;
    public InappPaymentCompleteGoogleRequestData(int p_UserSN, string p_UserAuthCode, string p_Nonce, int p_Index, string p_PurchaseData, string p_Signature)
    {
        m_UserSN = p_UserSN;
        m_UserAuthCode = p_UserAuthCode;
        m_Nonce = p_Nonce;
        m_Index = p_Index;
        m_PurchaseData = p_PurchaseData;
        m_Signature = p_Signature;
    }
}


[Serializable]
public class PurchaseReceipt
{
	public string	Store;
	public string	TransactionID;
	/// <summary>
	/// Payload is kept as a single string, so a nested object such as GooglePayload has to be
	/// parsed from it in a separate step.
	/// </summary>
	public string	Payload;
}

[Serializable]
public class GooglePayload
{
	public string	json;
	public string	developerPayload;
	public string	signature;
}

//AppleStore용
[Serializable]
public struct InappPaymentCompleteAppleRequestData
{
    /// <summary>
    /// Shares its first four fields with the Google request struct; where that struct holds
    /// purchase data and a signature, this one holds a single receipt string.
    /// </summary>
    public int m_UserSN;
    public string m_UserAuthCode;
    public string m_Nonce;
    public int m_Index;
    public string m_ReceiptData;

    public InappPaymentCompleteAppleRequestData(int p_UserSN, string p_UserAuthCode, string p_Nonce, int p_Index, string p_ReceiptData)
    {
        m_UserSN = p_UserSN;
        m_UserAuthCode = p_UserAuthCode;
        m_Nonce = p_Nonce;
        m_Index = p_Index;
        m_ReceiptData = p_ReceiptData;
    }
}

[Serializable]
public struct TutorialCompleteRequestPacket
{
    public int m_Complete;
    public TutorialCompleteRequestPacket(int p_Complete)
    {
        m_Complete = p_Complete;
    }
}

[Serializable]
public struct FaceBookFriendListRequestPacket
{
    public string m_Id;
    public string m_AccessToken;
    public FaceBookFriendListRequestPacket(string p_Id, string p_AccessToken)
    {
        m_Id = p_Id;
        m_AccessToken = p_AccessToken;
    }
}

[Serializable]
public struct SocialLoginLogoutRequestPacket
{
	public string m_UserID;
	public string m_TokenValue;
	public SocialLoginLogoutRequestPacket(string p_ID, string p_TokenValue)
	{
		m_UserID = p_ID;
		m_TokenValue = p_TokenValue;
	}
}

//장비 등급 만렙보상
[Serializable]
public struct MaxLevelRewardRequestPacket
{
    public int m_ItemListSN;
    public int m_ItemType;
    public MaxLevelRewardRequestPacket(int p_ItemListSN, int p_ItemType)
    {
        m_ItemListSN = p_ItemListSN;
        m_ItemType = p_ItemType;
    }
}

//페이스북 액션
[Serializable]
public struct FacebookActionRequestPacket
{
    /// <summary>
    /// m_ActionValue is an empty string when the caller passes only the action type.
    /// </summary>
    public int m_ActionType;
    public string m_ActionValue;
    public FacebookActionRequestPacket(int p_ActionType, string p_ActionValue="")
    {
        m_ActionType = p_ActionType;
        m_ActionValue = p_ActionValue;
    }
}

//합성
[Serializable]
public struct ComposeRequestPacket
{
    public int m_ItemType;
    public int m_NormalListSN;
    public int m_RareListSN;
    public int m_UniqueListSN;
    public int m_LegendListSN;
    /// <summary>
    /// Takes one list serial number per grade in the order normal, rare, unique, legend, after the
    /// item type.
    /// </summary>
    public ComposeRequestPacket(int p_ItemType, int p_NormalSN, int p_RareSN, int p_UniqueSN, int p_LegendSN)
    {
        m_ItemType = p_ItemType;
        m_NormalListSN = p_NormalSN;
        m_RareListSN = p_RareSN;
        m_UniqueListSN = p_UniqueSN;
        m_LegendListSN = p_LegendSN;
    }
}

//명예의전당
[Serializable]
public struct HonorRequestPacket
{
    public int m_Cancel;
    public string m_Message;
    public HonorRequestPacket(int p_Cancel, string p_Message)
    {
        m_Cancel = p_Cancel;
        m_Message = p_Message;
    }
}



//==============================================================
//패킷데이타로써 엑티브는 사용하지 않으므로 패킷 리스트를 복사해서 여기로 이동시켜 사용
//==============================================================

[Serializable]
public class ClientGameAccessPacket
{
    /// <summary>
    /// Holds the social login identity together with the server responses, so they can be passed
    /// around as one object.
    /// </summary>
    public SocialUserData                       m_SocialUserData;
    public LoginResultPacket                    m_LoginData;            // 로그인 응답 데이타 (ServerResponsePacketStruct + data( LoginData ))
    public UserGameDataResultPacket             m_UserData;             // 유저게임데이타 응답 데이타 (ServerResponsePacketStruct + data( UserGameData ))
    public GameDataResultPacket                 m_GameData;             // 게임데이타 응답 데이타 (ServerResponsePacketStruct + data( GameData ))
	public GameExecCodeResultPacket				m_GameExecCodeData;		// 게임실행코드 응답데이타 (ServerResponsePacketStruct + data( GameExecCode ))
    public RankingListPacket[]                  m_RankingListDataArr;   // 랭킹리스트 응답 데이타
    public InappPaymentServerPacket             m_InappServerResultData;// 인앱서버 보상수령 결과 응답 데이타 (ServerResponsePacketStruct + data( InappPaymentServerData ))

    /// <summary>
    /// Gives every field except the ranking array a fresh object, so they can be filled without
    /// null checks.
    /// </summary>
    public ClientGameAccessPacket()
    {
        m_SocialUserData = new SocialUserData();
        m_LoginData = new LoginResultPacket();
        m_UserData = new UserGameDataResultPacket();
        m_GameData = new GameDataResultPacket();
        m_GameExecCodeData = new GameExecCodeResultPacket();
        // Creates an array with two slots that are both null; the RankingListPacket objects must
        // be assigned before they are read.
        m_RankingListDataArr = new RankingListPacket[2];
        m_InappServerResultData = new InappPaymentServerPacket();
    }
}

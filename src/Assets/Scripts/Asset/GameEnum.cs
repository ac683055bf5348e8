/// <summary>
/// Holds the server addresses as compile-time constants: two absolute base addresses, one for a
/// test server and one for a live server, plus relative endpoint paths grouped by feature (login,
/// user and game data, in-game start and result, shop, deck, missions, billing, coupons, social,
/// events, planet stamina, composing, honor rank). Every relative path has no leading slash and
/// both bases end with one, so appending a path to either base gives exactly one separator. Because
/// the members are const, their values are copied into any code that references them when that code
/// is compiled.
/// </summary>
public static class ServerURL
{
	// 테스트 서버 : Config 파일 청크 다운로드 및 확인 서버 URL
	public const string m_HeadTestServerURL = "http://dev.gameserver.example:10001/GaluxyBug/";

	// 라이브 서버 : Config 파일 청크 다운로드 및 확인 서버 URL
	public const string m_HeadLiveServerURL = "https://live.gameserver.example/GaluxyBug/";

    /// <summary>
    /// Server status path, written without a trailing slash, unlike most endpoints here.
    /// </summary>
    public const string m_ServerStateURL                    = "serverinfo/serverstatus";

    #region [ 로그인 과정 전의 진행 ]
    /// <summary>
    /// Also without a trailing slash, so anything appended to it must bring its own separator.
    /// </summary>
    public const string m_LoginURL                          = "user/login";

    // 닉네임 갱신 인증평가
    public const string m_NicknameURL                       = "user/nickname/";
    #endregion

    #region [ 로그인 후 데이터 갱신 과정 ]
    /// <summary>
    /// From here on, most paths end with a slash, so text appended after them starts a new path
    /// segment.
    /// </summary>
    public const string m_UserDataURL                       = "user/userdata/";

    public const string m_GameDataURL                       = "gameinfo/gamedata/";

    // 인게임 시작시 가격 제한 등을 확인하여 가능하지 않으면 결과에서 팝업으로 처리(실패했다는)
    public const string m_GameStartURL                      = "ingame/gamestart/";

    public const string m_GameEndURL                        = "ingame/gameresult/";

    public const string m_GameCashContinueURL               = "ingame/gamecontinue/";

    // 인게임 점수 갱신(매달)
    public const string m_GameRankURL                       = "rank/ranklist/";

    // 날짜 갱신 보스 모드(매일)
    public const string m_GameRankRewardURL                 = "rank/rankreward/";
    #endregion

    #region [ 인게임 상점 액션 프로세스 ]
    /// <summary>
    /// Shop purchase path; the refresh, chip upgrade, deck and max-level reward paths below sit in
    /// the same shop region.
    /// </summary>
    public const string m_GameShopBuyItemURL                = "shop/buyshopitem/";

    // 인게임 상점 캐시 갱신(인게임)
    public const string m_GameShopCashRefrashURL            = "shop/resetusershopdata/";

    // 인게임 상점 타임 갱신(인게임)
    public const string m_GameShopTimeRefrashURL            = "user/usershopdatarefresh/";

    // 칩 업그레이드
    public const string m_GameShopChipUpgradeURL            = "shop/upgradebychip/";

    // 덱 업그레이드
    public const string m_GameShopDeckUpgradeURL            = "gameinfo/levelupbycard/";

    // 덱 장착(덱정비)
    public const string m_GameDeckEquipURL                  = "deck/equip/";

    // 덱 초기화(덱정비)
    public const string m_GameDeckClearURL                  = "deck/clear/";

    // 레벨리워드 업적 완수
    public const string m_GameMaxlevelRewardURL             = "gameinfo/rewardmaxlevel/";
    #endregion

    // 스테이지 시작시 
    public const string m_GameMissionListURL                = "mission/missionlist/";

    public const string m_GameMissionRewardURL              = "mission/missionreward/";

    // 미션용의 URL 주소
    public const string m_GameMissionBoxRewardURL           = "mission/missiontypereward/";

    public const string m_GameItemBoxRewardURL              = "gameinfo/boxopenreward/";

    /// <summary>
    /// Billing request path; the next two paths are separate completion endpoints for Google Play
    /// and the App Store.
    /// </summary>
    public const string m_GameInappPaymentServerURL         = "billing/inappbillingrequest/";

    public const string m_GameInappPaymentGoogleCompleteURL = "billing/playgooglecomplete/";

    public const string m_GameInappPaymentAppleCompleteURL  = "billing/appstorecomplete/";

    public const string m_GameCouponRewardURL               = "coupon/reward/";

    // 튜토리얼 끝난 상태 갱신
    public const string m_GameTutorialURL                   = "user/tutorial/";

    public const string m_GameFaceBookFriendsURL            = "facebook/friendlist/";

    public const string m_GameFaceBookActionURL             = "facebook/facebookaction/";

    /// <summary>
    /// Social login and logout share this one path, which again has no trailing slash.
    /// </summary>
    public const string m_GameSocialLoginLogoutURL          = "user/sociallogin";

    public const string m_GameNoticeStatusURL               = "gameinfo/noticestatus/";


    /// <summary>
    /// Experience-item flow uses three paths: this send path, then the buy and confirm paths that
    /// follow.
    /// </summary>
    public const string m_GameEventExperienceSendURL        = "user/experiencefree/";

    public const string m_GameEventExperienceBuyURL         = "shop/buyfreeitem/";

    public const string m_GameEventExperienceConfirmURL     = "user/experiencefreeconfirm/";

    public const string m_GameBoosterItemBuyURL             = "shop/buybooster/";

    public const string m_GamePlanetStaminaBuyURL           = "shop/buyplanetstamina/";

    /// <summary>
    /// Stamina charging uses a user path, while the stamina purchase above uses a shop path.
    /// </summary>
    public const string m_GamePlanetStaminaChargeURL        = "user/planetstaminacharge/";
    
    public const string m_GameComposeURL                    = "gameinfo/compose/";

    /// <summary>
    /// Honor rank list and honor message each have their own path under the rank group.
    /// </summary>
    public const string m_GameHonorListURL                  = "rank/honorranklist/";

    public const string m_GameHonorSendURL                  = "rank/honorrankmessage/";
}

using System.Collections.Generic;
using UnityEngine;

public class GallgDefine
{
	public const int DEF_seq_null = -1;
	public const int DEF_seq_default = -1;

	//shop item gold type 0, cash type 1
	public const int DEF_price_type_gold		= 0;
	public const int DEF_price_type_cash		= 1;

	public const int m_TargetFrameRate = 30; //30fps

	public static readonly string[] m_PresentBoxTypeArr =
	{
		"PresentBox01",
		"PresentBox02",
		"PresentBox03"
	};

	#region commu bug hunting 

	public const int m_NormalBoosterScore = 4500;

	#endregion

	#region Image

	public static readonly string[] m_UIDeckClassBGImgArr =
	{
		"Ui_Img_Card_DeckG",
		"Ui_Img_Card_DeckB",
		"Ui_Img_Card_DeckY",
		"Ui_Img_Card_DeckR",
		"Ui_Img_Card_DeckH"
	};

	public static string GetClassDeckBGImg(int p_Idx)
	{
		switch ((ClassType)p_Idx)
		{
			case ClassType.Normal:
				return m_UIDeckClassBGImgArr[0];
			case ClassType.Rare:
				return m_UIDeckClassBGImgArr[1];
			case ClassType.Unique:
				return m_UIDeckClassBGImgArr[2];
			case ClassType.Legend:
				return m_UIDeckClassBGImgArr[3];
			case ClassType.Hero:
				return m_UIDeckClassBGImgArr[4];
			default:
				return string.Empty;
		}
	}

	public static readonly string[] m_UIRewardClassBGImgArr =
	{
		"Ui_Img_Card_RewardG",
		"Ui_Img_Card_RewardB",
		"Ui_Img_Card_RewardY",
		"Ui_Img_Card_RewardR",
		"Ui_Img_Card_RewardR"
	};

	public static string GetClassRewardBGImg(int p_Idx)
	{
		switch ((ClassType)p_Idx)
		{
			case ClassType.Normal:
				return m_UIRewardClassBGImgArr[0];
			case ClassType.Rare:
				return m_UIRewardClassBGImgArr[1];
			case ClassType.Unique:
				return m_UIRewardClassBGImgArr[2];
			case ClassType.Legend:
				return m_UIRewardClassBGImgArr[3];
			case ClassType.Hero:
				return m_UIRewardClassBGImgArr[4];
			default:
				return string.Empty;
		}   
	}

	#endregion //Image

	#region App

	//game scene 
	public const string DEF_scene_name_ingame = "IngameScene";
	public const string DEF_scene_name_lobby = "LobbyScene";
	public const string DEF_scene_name_login = "LoginScene";
	public const string DEF_scene_name_logo = "LogoScene";

	#endregion //App

	#region Shop

	//shop
	public const string m_Game_Shop_StageOpenState_10 = "StageOpen10";
	public const string m_Game_Shop_StageOpenState_20 = "StageOpen20";
	public const string m_Game_Shop_StageOpenState_30 = "StageOpen30";

	#endregion //Shop

	#region Tuotial

	// tutorial key name
	public const string m_Game_TutorialCompleteKey = "TutoralComplete";
	public const string m_Game_TutorialStateKey = "TutorialState";

	#endregion //Tuotial

    #region 게시물
    // notice key name
    public const string m_Game_NoticeKey = "GameNoticeKey";
    #endregion //Notice helpKey


    #region help

    // help key name
    public const string m_Game_HelpKey = "GameHelpKey";

	public static string[] m_HelpTitleTextKeyArr =
	{
		"Help_move01",
		"Help_Bomb01",
		"Help_Nitro01",
		"Help_Shield01",
		"Help_Combination01",
		"Help_Giftbox01",
		"Help_Friend01",
		"Help_Friend02",
		"Help_Friend03",
		"Help_Upgrade01",
		"Help_Upgrade02",
		"Help_Upgrade03",
		"Help_Upgrade04",
		"Help_BattleDeck01",
		"Help_BattleDeck02",
		"Help_BattleDeck03",
		"Help_BattleDeck04",
		"Help_Helper01"
	};

	#endregion // help

	public static readonly SystemLanguage[] m_UserLanguageArr =
	{
		SystemLanguage.English,
		SystemLanguage.French,
		SystemLanguage.German,
		SystemLanguage.Spanish,
		SystemLanguage.Italian,
		SystemLanguage.Dutch,
		SystemLanguage.Norwegian,
		SystemLanguage.Portuguese,
		SystemLanguage.Turkish,
		SystemLanguage.ChineseSimplified,
		SystemLanguage.Japanese,
		SystemLanguage.Korean,
		SystemLanguage.Russian,
		SystemLanguage.ChineseTraditional,
		SystemLanguage.Arabic,
		SystemLanguage.Indonesian,
	};

	public const int m_BulletItemPower = 15;

	#region local network error massage

	public class NetErrorLocalMsg
	{
		public readonly static string[] DEF_Server_Error_Title_Msg_Arr =
		{
			"Notice",
			"Avis",
			"Anmerkung",
			"Aviso",
			"Avviso",
			"Kennisgeving",
			"Advarsel",
			"Aviso",
			"Uyarı",
			"通知",
			"お知らせ",
			"알림",
			"Уведомление",
			"通知",
			"ملاحظة",
			"Pemberitahuan"
		};

		public readonly static string[] DEF_Server_Error_OK_Msg_Arr =
		{
			"Ok",
			"Ok",
			"ОК",
			"Ok",
			"Ok",
			"Ok",
			"Ok",
			"Ok",
			"ОК",
			"确认",
			"確認",
			"확인",
			"OK",
			"确认",
			"موافق",
			"Ok"
		};

		public readonly static string[] DEF_Server_Error_Cancel_Msg_Arr =
		{
			"Cancel",
			"Annuler",
			"Abbrechen",
			"Cancelar",
			"Annulla",
			"Annuleer",
			"Avbryte",
			"Cancelar",
			"İptal",
			"取消",
			"キャンセル",
			"취소",
			"Отменить",
			"取消",
			"إلغاء الأمر",
			"Batalkan"
		};

		public readonly static string[] DEF_Server_Error_Msg_Arr =
		{
			"System error.",
			"Erreur du système.",
			"Systemfehler.",
			"Error del sistema.",
			"Errore di sistema.",
			"Systeemfout.",
			"Systemfeil.",
			"Erro no sistema.",
			"Sistem hatası.",
			"系统错误。",
			"システム・エラーです。",
			"시스템 에러입니다.",
			"Ошибка системы.",
			"系统错误。",
			"خطأ في النظام.",
			"Sistem eror."
		};

		public readonly static string[] DEF_Server_NetworkError_Msg_Arr =
		{
			"The network is not available.",
			"Le réseau n'est pas disponible.",
			"Das Netzwerk ist nicht verfügbar.",
			"La red no está disponible.",
			"La rete non è disponibile.",
			"Het netwerk is niet beschikbaar.",
			"Nettverket er ikke tilgjengelig.",
			"A rede não está disponível.",
			"Ağ kullanılamaz.",
			"无法使用网络的环境。",
			"ネットワークが使えない環境です。",
			"네트워크를 사용할 수 없는 환경 입니다.",
			"Сеть недоступна.",
			"无法使用网络的环境。",
			"الشبكة غير متوفرة.",
			"Jaringan tidak tersedia."
		};

		public readonly static string[] DEF_Server_Periodic_Inspection_Msg_Arr =
		{
			"Periodic inspection is in progress.",
			"Une inspection périodique est en cours.",
			"Periodische Inspektion wird durchgeführt.",
			"La inspección periódica está en curso.",
			"Il controllo periodico è in corso.",
			"Periodieke inspectie is aan de gang.",
			"Periodisk inspeksjon pågår.",
			"A inspeção periódica está em andamento.",
			"Önleyici denetimleri yapılmaktadır.",
			"定期检查中。",
			"定期点検中です。",
			"정기점검 중 입니다.",
			"Выполняется профилактическая проверка.",
			"定期检查中。",
			"يجري الفحص الدوري",
			"Masa perbaikan sistem"
		};

		public readonly static string[] DEF_Server_Emergency_Inspection_Msg_Arr =
		{
			"Emergency inspection is in progress.",
			"Une inspection d'urgence est en cours.",
			"Notfall-Inspektion wird durchgeführt.",
			"La inspección de emergencia está en curso.",
			"L’ispezione di emergenza è in corso.",
			"Noodgeval-inspectie is in volle gang.",
			"Krise inspeksjon pågår.",
			"A inspeção de emergência está em andamento.",
			"Acil bir denetim gerçekleştirmektedir.",
			"紧急检查中。",
			"緊急点検中です。",
			"긴급점검 중 입니다.",
			"Выполняется аварийная проверка.",
			"紧急检查中。",
			"يجري الفحص في حالات الطوارىء",
			"Masa perbaikan sistem darurat."
		};

		public readonly static string[] DEF_Server_Update_Msg_Arr =
		{
			"Version is different. Please reconnect after update.",
			"La version est indisponible. Veuillez-vous reconnecter après la mise à jour.",
			"Die Version ist nicht erschwinglich. Nach dem Upgrade erneut versuchen",
			"La versión es diferente. Vuelva a conectar después de la actualización.",
			"La versione è diversa. Si prega di ricollegarsi dopo l'aggiornamento.",
			"Versie is verschillend. Gelieve te verbinden opnieuw na de update.",
			"Versjon er annerledes. Vennligst prøv igjen etter oppdatering.",
			"A versão é diferente. Volte a ligar depois de actualizar.",
			"Başka sürüm. Yeni sürüme geçişten sonra yeniden bağlanın.",
			"版本不同，更新后重试。",
			"バージョンが異なります。アップデートしてから、接続しなおして下さい。",
			"버전이 다릅니다. 업데이트 후 재접속하세요.",
			"Версия не доступна. Выполните повторное подключение после обновления.",
			"版本不同，更新后重试。",
			"الإصدار مختلف. الرجاء إعادة الاتصال بعد التحديث.",
			"Versi berbeda. Silahkan perbarui versi Anda dan coba lagi. "
		};
	}

	private static string m_LocalLanguage = string.Empty;

	public static string GetLocalNetworkErrorMsg(string[] p_ErrorStrArr)
	{
		m_LocalLanguage = game_local_data.get_local_data_string(System.Enum.GetName(typeof(GameLocalDataKeyType), GameLocalDataKeyType.Language));
		
		if (string.IsNullOrEmpty(m_LocalLanguage))
		{
			m_LocalLanguage = GallgUtility.GetSystemLanguageToString();
		}

		switch (m_LocalLanguage)
		{
			case "English":
				return p_ErrorStrArr[0];
			case "French":
				return p_ErrorStrArr[1];
			case "German":
				return p_ErrorStrArr[2];
			case "Spanish":
				return p_ErrorStrArr[3];
			case "Italian":
				return p_ErrorStrArr[4];
			case "Dutch":
				return p_ErrorStrArr[5];
			case "Norwegian":
				return p_ErrorStrArr[6];
			case "Portuguese":
				return p_ErrorStrArr[7];
			case "Turkish":
				return p_ErrorStrArr[8];
			case "ChineseSimplified":
				return p_ErrorStrArr[9];
			case "Japanese":
				return p_ErrorStrArr[10];
			case "Korean":
				return p_ErrorStrArr[11];
			case "Russian":
				return p_ErrorStrArr[12];
			case "ChineseTraditional":
				return p_ErrorStrArr[13];
			case "Arabic":
				return ArabicSupport.ArabicFixer.Fix(p_ErrorStrArr[14]);
			case "Indonesian":
				return p_ErrorStrArr[15];
		}

		return p_ErrorStrArr[0];
	}

	#endregion // 서버오류 메시지 

	public const float radian = 57.29578f;

	#region string_format string 처리

	public const string m_Nway_str = "_Way";

	#endregion

	#region advertisement

	public const int m_AdmobAdsCountAll = 3;
	public const int m_FreeExperienceCheckNum = 2;
    public const int m_ContinueMoneyCount = 5;

	#endregion //advertisement

	#region 2016-04 소셜 앱 실행 문제 처리

	private static Dictionary<string, int> m_StackAppID = null;

	#endregion

	#region Plugin

	public const string m_GooglePlayName = "Google Play";
	public const string m_GameCenterName = "Game Center";

	public const string m_GooglePlayIconName = "Ui_Icon_Google";
	public const string m_GameCenterIconName = "Ui_Icon_Gamecenter";

	public const string m_GameCenterLeaderBoard_ScoreStoryMode = "Score_StoryMode_0001";
	public const string m_GameCenterLeaderBoard_ScoreBossMode = "Score_BossMode_0001";

	public const string m_GameCenterAchieve_BugHunter1 = "Bug_hunter_I";
	public const string m_GameCenterAchieve_BugHunter2 = "Bug_hunter_II";
	public const string m_GameCenterAchieve_BugHunter3 = "Bug_hunter_III";
	public const string m_GameCenterAchieve_BugHunter4 = "Bug_hunter_IV";

	public const string m_GameCenterAchieve_BugBuster1 = "Bug_buster_I";
	public const string m_GameCenterAchieve_BugBuster2 = "Bug_buster_II";
	public const string m_GameCenterAchieve_BugBuster3 = "Bug_buster_III";
	public const string m_GameCenterAchieve_BugBuster4 = "Bug_buster_IV";

	public const string m_GameCenterAchieve_BugSlayer1 = "Bug_slayer_I";
	public const string m_GameCenterAchieve_BugSlayer2 = "Bug_slayer_II";
	public const string m_GameCenterAchieve_BugSlayer3 = "Bug_slayer_III";
	public const string m_GameCenterAchieve_BugSlayer4 = "Bug_slayer_IV";

	public const string m_GameCenterAchieve_BugSlaughterer1 = "Bug_slaughterer_I";
	public const string m_GameCenterAchieve_BugSlaughterer2 = "Bug_slaughterer_II";
	public const string m_GameCenterAchieve_BugSlaughterer3 = "Bug_slaughterer_III";
	public const string m_GameCenterAchieve_BugSlaughterer4 = "Bug_slaughterer_IV";

	public const string m_GameCenterAchieve_BossHunter1 = "Boss_Hunter_I";
	public const string m_GameCenterAchieve_BossHunter2 = "Boss_Hunter_II";

	public const string m_GameCenterAchieve_Technician1 = "Technician_I";
	public const string m_GameCenterAchieve_Technician2 = "Technician_II";
	public const string m_GameCenterAchieve_Technician3 = "Technician_III";
	public const string m_GameCenterAchieve_Technician4 = "Technician_IV";

	public const string m_GameCenterAchieve_BestTechnician1 = "The_best_technician_I";
	public const string m_GameCenterAchieve_BestTechnician2 = "The_best_technician_II";
	public const string m_GameCenterAchieve_BestTechnician3 = "The_best_technician_III";
	public const string m_GameCenterAchieve_BestTechnician4 = "The_best_technician_IV";

	public const string m_GameCenterAchieve_LuckyGuy1 = "Lucky_Guy_I";
	public const string m_GameCenterAchieve_LuckyGuy2 = "Lucky_Guy_II";
	public const string m_GameCenterAchieve_LuckyGuy3 = "Lucky_Guy_III";
	public const string m_GameCenterAchieve_LuckyGuy4 = "Lucky_Guy_IV";
	public const string m_GameCenterAchieve_LuckyGuy5 = "Lucky_Guy_V";
	public const string m_GameCenterAchieve_LuckyGuy6 = "Lucky_Guy_VI";
	public const string m_GameCenterAchieve_LuckyGuy7 = "Lucky_Guy_VII";
	public const string m_GameCenterAchieve_LuckyGuy8 = "Lucky_Guy_VIII";
	public const string m_GameCenterAchieve_LuckyGuy9 = "Lucky_Guy_IX";
	public const string m_GameCenterAchieve_LuckyGuy10 = "Lucky_Guy_X";

	public const string m_GameCenterAchieve_SkilledPilot1 = "Skilled_pilot_I";
	public const string m_GameCenterAchieve_SkilledPilot2 = "Skilled_pilot_II";
	public const string m_GameCenterAchieve_SkilledPilot3 = "Skilled_pilot_III";

	public const string m_GameCenterAchieve_BestPilot1 = "Best_pilot_I";
	public const string m_GameCenterAchieve_BestPilot2 = "Best_pilot_II";
	public const string m_GameCenterAchieve_BestPilot3 = "Best_pilot_III";

	public const string m_GameCenterAchieve_LegendaryPilot1 = "Legendary_pilot_I";
	public const string m_GameCenterAchieve_LegendaryPilot2 = "Legendary_pilot_II";
	public const string m_GameCenterAchieve_LegendaryPilot3 = "Legendary_pilot_III";

	public const string m_GameCenterAchieve_Collector1 = "Collector_I";
	public const string m_GameCenterAchieve_Collector2 = "Collector_II";
	public const string m_GameCenterAchieve_Collector3 = "Collector_III";

	public const string m_GameCenterAchieve_BestCollector1 = "Best_collector_I";
	public const string m_GameCenterAchieve_BestCollector2 = "Best_collector_II";
	public const string m_GameCenterAchieve_BestCollector3 = "Best_collector_III";

	#endregion //Plugin
}

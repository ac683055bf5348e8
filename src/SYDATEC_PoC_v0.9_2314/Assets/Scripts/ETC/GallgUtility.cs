/*
 * Collects static helpers for platform facts, locale conversion and UI lookups: network
 * reachability, device id and platform code, app version and active scene name. Most of the file
 * converts between Unity's SystemLanguage, English language names and short language codes. The
 * name strings link these methods: GetSystemLanguageToString produces them, and
 * GetStringToSystemLanguage and GetStringToISOCode consume them. Every language converter falls
 * back to English for input it does not list. The last methods map currency and item indices to
 * sprite names, returning an empty string for unlisted values, and item grades to colours,
 * returning a zero colour for unlisted grades.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using ArabicSupport;

public static class GallgUtility
{
    public static int m_OrisinalScreenWidth;
    public static int m_OrisinalScreenHeight;
    public static int m_ResolutionScreenWidth;
    public static int m_ResolutionScreenHeight;

    public static bool m_SetResolution = false;

    private static Dictionary<string, int> m_BossGuideCheckSummationDic;
    private static Dictionary<string, int> m_BossGuideCheckSkipDic;

    /// <summary>
    /// True whenever Unity reports carrier or local-network reachability; it reflects only the kind
    /// of connection the device has, so true does not prove a server can be reached.
    /// </summary>
    public static bool CheckNetworkState()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// eManagementDevice에 따른 유니크한 DeviceId값 반환
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceID()
    {
        // Passes Unity's per-device identifier through unchanged; no platform-specific choice is
        // made here.
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// eGallgDevice를 enum(int)으로 반환
    /// </summary>
    /// <returns></returns>
    public static int GetDeviceType()
    {
        // Platforms without a case, including the editor and desktop players, keep 0; for example
        // Android gives 2 and iPhone gives 1.
        int ret = 0;

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                ret = 1;
                break;
            case RuntimePlatform.Android:
                ret = 2;
                break;
            case RuntimePlatform.WP8Player:
                ret = 3;
                break;
            case RuntimePlatform.TizenPlayer:
                ret = 4;
                break;
        }

        return ret;
    }

    /// <summary>
    /// 실행중인 버전 정보 반환
    /// </summary>
    /// <returns></returns>
    public static string GetAppVersion()
    {
        // This is the version string set in the player settings, not a build number.
        return Application.version;
    }

    /// <summary>
    /// 현재 실행중인 Scene 명칭
    /// </summary>
    /// <returns></returns>
    public static string GetCurrentSceneName()
    {
        // Only the active scene's name is returned; other scenes loaded additively are ignored.
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Maps the device language to one of sixteen supported names; any other language, including
    /// Unknown and plain SystemLanguage.Chinese, becomes "English" through the default.
    /// </summary>
    public static string GetSystemLanguageToString()
    {
        SystemLanguage type = Application.systemLanguage;
        string ret = "English";
        switch (type)
        {
            case SystemLanguage.English:
                ret = "English";
                break;
            case SystemLanguage.French:
                ret = "French";
                break;
            case SystemLanguage.German:
                ret = "German";
                break;
            case SystemLanguage.Spanish:
                ret = "Spanish";
                break;
            case SystemLanguage.Italian:
                ret = "Italian";
                break;
            case SystemLanguage.Dutch:
                ret = "Dutch";
                break;
            case SystemLanguage.Norwegian:
                ret = "Norwegian";
                break;
            case SystemLanguage.Portuguese:
                ret = "Portuguese";
                break;
            case SystemLanguage.Turkish:
                ret = "Turkish";
                break;
            case SystemLanguage.ChineseSimplified:
                ret = "ChineseSimplified";
                break;
            case SystemLanguage.Japanese:
                ret = "Japanese";
                break;
            case SystemLanguage.Korean:
                ret = "Korean";
                break;
            case SystemLanguage.Russian:
                ret = "Russian";
                break;
            case SystemLanguage.ChineseTraditional:
                ret = "ChineseTraditional";
                break;
            case SystemLanguage.Arabic:
                ret = "Arabic";
                break;
            case SystemLanguage.Indonesian:
                ret = "Indonesian";
                break;
            default:
                ret = "English";
                break;
        }
        return ret;
    }

    /// <summary>
    /// Same mapping as the parameterless overload, applied to a caller-supplied language, so both
    /// switch lists must change together when a language is added.
    /// </summary>
    public static string GetSystemLanguageToString(SystemLanguage p_Lang)
    {
        string ret = "English";

        switch (p_Lang)
        {
            case SystemLanguage.English:
                ret = "English";
                break;
            case SystemLanguage.French:
                ret = "French";
                break;
            case SystemLanguage.German:
                ret = "German";
                break;
            case SystemLanguage.Spanish:
                ret = "Spanish";
                break;
            case SystemLanguage.Italian:
                ret = "Italian";
                break;
            case SystemLanguage.Dutch:
                ret = "Dutch";
                break;
            case SystemLanguage.Norwegian:
                ret = "Norwegian";
                break;
            case SystemLanguage.Portuguese:
                ret = "Portuguese";
                break;
            case SystemLanguage.Turkish:
                ret = "Turkish";
                break;
            case SystemLanguage.ChineseSimplified:
                ret = "ChineseSimplified";
                break;
            case SystemLanguage.Japanese:
                ret = "Japanese";
                break;
            case SystemLanguage.Korean:
                ret = "Korean";
                break;
            case SystemLanguage.Russian:
                ret = "Russian";
                break;
            case SystemLanguage.ChineseTraditional:
                ret = "ChineseTraditional";
                break;
            case SystemLanguage.Arabic:
                ret = "Arabic";
                break;
            case SystemLanguage.Indonesian:
                ret = "Indonesian";
                break;
            default:
                ret = "English";
                break;
        }
        return ret;
    }

    /// <summary>
    /// Inverse of GetSystemLanguageToString, so a round trip of any supported language returns the
    /// same value. Matching is exact and case-sensitive: "english" or null falls to the default,
    /// English, without throwing.
    /// </summary>
    public static SystemLanguage GetStringToSystemLanguage(string p_Lang)
    {
        SystemLanguage ret = SystemLanguage.English;
        switch (p_Lang)
        {
            case "English":
                ret = SystemLanguage.English;
                break;
            case "French":
                ret = SystemLanguage.French;
                break;
            case "German":
                ret = SystemLanguage.German;
                break;
            case "Spanish":
                ret = SystemLanguage.Spanish;
                break;
            case "Italian":
                ret = SystemLanguage.Italian;
                break;
            case "Dutch":
                ret = SystemLanguage.Dutch;
                break;
            case "Norwegian":
                ret = SystemLanguage.Norwegian;
                break;
            case "Portuguese":
                ret = SystemLanguage.Portuguese;
                break;
            case "Turkish":
                ret = SystemLanguage.Turkish;
                break;
            case "ChineseSimplified":
                ret = SystemLanguage.ChineseSimplified;
                break;
            case "Japanese":
                ret = SystemLanguage.Japanese;
                break;
            case "Korean":
                ret = SystemLanguage.Korean;
                break;
            case "Russian":
                ret = SystemLanguage.Russian;
                break;
            case "ChineseTraditional":
                ret = SystemLanguage.ChineseTraditional;
                break;
            case "Arabic":
                ret = SystemLanguage.Arabic;
                break;
            case "Indonesian":
                ret = SystemLanguage.Indonesian;
                break;
            default:
                ret = SystemLanguage.English;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Accepts the same language names and returns upper-case codes, except the two Chinese
    /// variants, which return zh-Hans and zh-Hant. For example "Japanese" gives "JA", and any
    /// unlisted name or null gives "EN".
    /// </summary>
    public static string GetStringToISOCode(string p_Lang)
    {
        string ret = string.Empty;
        switch (p_Lang)
        {
            case "English":
                ret = "EN";
                break;
            case "French":
                ret = "FR";
                break;
            case "German":
                ret = "DE";
                break;
            case "Spanish":
                ret = "ES";
                break;
            case "Italian":
                ret = "IT";
                break;
            case "Dutch":
                ret = "NL";
                break;
            case "Norwegian":
                ret = "NO";
                break;
            case "Portuguese":
                ret = "PT";
                break;
            case "Turkish":
                ret = "TR";
                break;
            case "ChineseSimplified":
                ret = "zh-Hans";
                break;
            case "Japanese":
                ret = "JA";
                break;
            case "Korean":
                ret = "KO";
                break;
            case "Russian":
                ret = "RU";
                break;
            case "ChineseTraditional":
                ret = "zh-Hant";
                break;
            case "Arabic":
                ret = "AR";
                break;
            case "Indonesian":
                ret = "IN";
                break;
            default:
                ret = "EN";
                break;
        }
        return ret;
    }

    /// <summary>
    /// Reads the device language directly and covers far more languages than the sixteen supported
    /// names. For those sixteen its codes are identical to GetStringToISOCode's, including zh-Hans
    /// and zh-Hant.
    /// </summary>
    public static string Get2LetterISOCodeFromSystemLanguage()
    {
        SystemLanguage systemlanguage = Application.systemLanguage;

        // "EN" also serves as the result for every language that has no case below.
        string text = "EN";
        switch (systemlanguage)
        {
            case SystemLanguage.Afrikaans:
                text = "AF";
                break;

            case SystemLanguage.Arabic:
                text = "AR";
                break;
            case SystemLanguage.Basque:
                text = "EU";
                break;
            case SystemLanguage.Belarusian:
                text = "BY";
                break;
            case SystemLanguage.Bulgarian:
                text = "BG";
                break;
            case SystemLanguage.Catalan:
                text = "CA";
                break;
            case SystemLanguage.Chinese:
                text = "ZH";
                break;
            case SystemLanguage.Czech:
                text = "CS";
                break;
            case SystemLanguage.Danish:
                text = "DA";
                break;
            case SystemLanguage.Dutch:
                text = "NL";
                break;
            case SystemLanguage.English:
                text = "EN";
                break;
            case SystemLanguage.Estonian:
                text = "ET";
                break;
            case SystemLanguage.Faroese:
                text = "FO";
                break;
            case SystemLanguage.Finnish:
                text = "FI";
                break;
            case SystemLanguage.French:
                text = "FR";
                break;
            case SystemLanguage.German:
                text = "DE";
                break;
            case SystemLanguage.Greek:
                text = "EL";
                break;
            case SystemLanguage.Hebrew:
                text = "IW";
                break;
            case SystemLanguage.Hungarian:
                text = "HU";
                break;
            case SystemLanguage.Icelandic:
                text = "IS";
                break;
            case SystemLanguage.Indonesian:
                text = "IN";
                break;
            case SystemLanguage.Italian:
                text = "IT";
                break;
            case SystemLanguage.Japanese:
                text = "JA";
                break;
            case SystemLanguage.Korean:
                text = "KO";
                break;
            case SystemLanguage.Latvian:
                text = "LV";
                break;
            case SystemLanguage.Lithuanian:
                text = "LT";
                break;
            case SystemLanguage.Norwegian:
                text = "NO";
                break;
            case SystemLanguage.Polish:
                text = "PL";
                break;
            case SystemLanguage.Portuguese:
                text = "PT";
                break;
            case SystemLanguage.Romanian:
                text = "RO";
                break;
            case SystemLanguage.Russian:
                text = "RU";
                break;
            case SystemLanguage.SerboCroatian:
                text = "SH";
                break;
            case SystemLanguage.Slovak:
                text = "SK";
                break;
            case SystemLanguage.Slovenian:
                text = "SL";
                break;
            case SystemLanguage.Spanish:
                text = "ES";
                break;
            case SystemLanguage.Swedish:
                text = "SV";
                break;
            case SystemLanguage.Thai:
                text = "TH";
                break;
            case SystemLanguage.Turkish:
                text = "TR";
                break;
            case SystemLanguage.Ukrainian:
                text = "UK";
                break;
            case SystemLanguage.Vietnamese:
                text = "VI";
                break;
            case SystemLanguage.ChineseSimplified:
                text = "zh-Hans";
                break;
            case SystemLanguage.ChineseTraditional:
                text = "zh-Hant";
                break;
            // Unknown is listed explicitly but gives the same "EN" as the fallback.
            case SystemLanguage.Unknown:
                text = "EN";
                break;
        }

        return text;
    }

    /// <summary>
    /// Returns each language's name written in that language; unlisted languages show "English".
    /// Only the Arabic name goes through ArabicFixer.Fix from the ArabicSupport library, so it
    /// comes back as that library prepares it for display rather than as the raw literal.
    /// </summary>
    public static string GetLocalLanguagePopuptext(SystemLanguage p_Type)
    {
        switch (p_Type)
        {
            case SystemLanguage.English:
                return "English";
            case SystemLanguage.French:
                return "Français";
            case SystemLanguage.German:
                return "Deutsch";
            case SystemLanguage.Spanish:
                return "Español";
            case SystemLanguage.Italian:
                return "Italiano";
            case SystemLanguage.Dutch:
                return "Nederlands";
            case SystemLanguage.Norwegian:
                return "Norsk";
            case SystemLanguage.Portuguese:
                return "Português";
            case SystemLanguage.Turkish:
                return "Türkçe";
            case SystemLanguage.ChineseSimplified:
                return "简体中国";
            case SystemLanguage.Japanese:
                return "日本語";
            case SystemLanguage.Korean:
                return "한국어";
            case SystemLanguage.Russian:
                return "Pусский";
            case SystemLanguage.ChineseTraditional:
                return "簡體中国";
            case SystemLanguage.Arabic:
                return ArabicFixer.Fix("العربية");
            case SystemLanguage.Indonesian:
                return "Bahasa Indonesia";
            default:
                return "English";
        }
    }

    /// <summary>
    /// Only iPhone maps to the apple store; Android and every other platform, the editor included,
    /// return google through the initial value.
    /// </summary>
    public static InappStoreType GetDeviceInappType()
    {
        InappStoreType ret = InappStoreType.google;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                ret = InappStoreType.google;
                break;
            case RuntimePlatform.IPhonePlayer:
                ret = InappStoreType.apple;
                break;
        }

        return ret;
    }

    /// <summary>
    /// Casts the index to BuyType and returns the glow variant of the currency icon name;
    /// GetUIPriceType returns the plain variant for the same indices. Any index other than GOLD or
    /// CASH gives an empty string, so callers must cope with an empty sprite name.
    /// </summary>
    public static string GetUIPriceTypeStr(int p_Idx)
    {
        string ret = string.Empty;
        switch ((BuyType)p_Idx)
        {
            case BuyType.GOLD:
                ret = "Ui_Icon_GoldGlow";
                break;
            case BuyType.CASH:
                ret = "Ui_Icon_RubyGlow";
                break;
        }
        return ret;
    }

    public static string GetUIPriceType(int p_Idx)
    {
        string ret = string.Empty;
        switch ((BuyType)p_Idx)
        {
            case BuyType.GOLD:
                ret = "Ui_Icon_Gold";
                break;
            case BuyType.CASH:
                ret = "Ui_Icon_Ruby";
                break;
        }
        return ret;
    }

    /// <summary>
    /// Only the GOLD and CASH item types get an icon name, the same glow names as
    /// GetUIPriceTypeStr. Every other item type, whether it has a case or not, returns an empty
    /// string.
    /// </summary>
    public static string GetUIItemTypeStr(int p_Idx)
    {
        string ret = string.Empty;
        switch ((ItemType)p_Idx)
        {
            case ItemType.SHIP:
                break;
            case ItemType.WING:
                break;
            case ItemType.GOLD:
                ret = "Ui_Icon_GoldGlow";
                break;
            case ItemType.CASH:
                ret = "Ui_Icon_RubyGlow";
                break;
            case ItemType.SHIELD:
                break;
            case ItemType.BOMB:
                break;
            case ItemType.HELPER:
                break;
        }
        return ret;
    }

    /// <summary>
    /// Each grade's channels are written on the 0 to 255 scale and scaled afterwards. An unlisted
    /// grade keeps new Color(), which is all zeros, so it comes back as fully transparent black.
    /// </summary>
    public static Color GetClassTypeColor(ClassType p_Type)
    {
       Color color = new Color();
        switch (p_Type)
        {
            case ClassType.Normal:
                color.r = 174;
                color.g = 174;
                color.b = 174;
                color.a = 255;
                break;
            case ClassType.Rare:
                color.r = 130;
                color.g = 130;
                color.b = 255;
                color.a = 255;
                break;
            case ClassType.Unique:
                color.r = 255;
                color.g = 255;
                color.b = 130;
                color.a = 255;
                break;
            case ClassType.Legend:
                color.r = 255;
                color.g = 100;
                color.b = 100;
                color.a = 255;
                break;
            case ClassType.Hero:
                color.r = 0;
                color.g = 255;
                color.b = 153;
                color.a = 255;
                break;
        }
        // Color's division operator divides all four channels, alpha included, into Unity's 0 to 1
        // range; Rare becomes (130/255, 130/255, 1, 1), about (0.51, 0.51, 1, 1).
        color /= 255;
        return color;
    }
}

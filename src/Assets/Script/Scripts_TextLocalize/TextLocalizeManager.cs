/*
 * Builds and serves a key-to-text lookup for localized strings. The dictionary is created on wake
 * and filled by SetTextLocalLoad from the loaded game data's TextLocalizeInfo array.
 * SetTextLocalLoad must run after both. Until then, every lookup returns an empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CYNOVIA.Common.Utils;
using ArabicSupport;

public class TextLocalizeManager : DontDestroySingleton<TextLocalizeManager>
{
    /// <summary>
    /// 텍스트 로컬라이즈 정보
    /// </summary>
    Dictionary<string, string> m_TextLocalInfoDic;

    public TextLocalizeManager()
    {
    }

    protected override void _Awake()
    {
        // Lookups made before SetTextLocalLoad find nothing here and return an empty string.
        m_TextLocalInfoDic = new Dictionary<string, string>();
    }


    public void SetTextLocalLoad()
    {
        // Clearing first makes a reload replace the old texts rather than clash with them.
        m_TextLocalInfoDic.Clear();

        for (int i = 0; i < data_manager.instance.user_info.m_GameData.data.TextLocalizeInfo.Length; i++)
        {
            // Dictionary.Add throws on a duplicate or null key. The exception is caught, so the
            // first entry for a key is kept and loading goes on.
            try
            {
                m_TextLocalInfoDic.Add(data_manager.instance.user_info.m_GameData.data.TextLocalizeInfo[i].TextKey, data_manager.instance.user_info.m_GameData.data.TextLocalizeInfo[i].Text);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);

                Debug.LogError("type : " + typeof(table_IngameItem_Info) + ", index : " + data_manager.instance.user_info.m_GameData.data.TextLocalizeInfo[i].TextKey);
            }
        }
    }

    /// <summary>
    /// 텍스트 로컬라이즈
    /// </summary>
    public string GetLocalizeText(string p_Key)
    {
        string localizeText = string.Empty;

        // A missing key gives an empty string, never null, so callers can assign the result
        // straight to UI text.
        if (m_TextLocalInfoDic.TryGetValue(p_Key, out localizeText))
        {
            if (data_manager.m_CurrentLanguage == SystemLanguage.Arabic)
            {
                // Arabic text is passed through ArabicFixer before trimming, and only when the
                // current language is Arabic.
                localizeText = ArabicSupport.ArabicFixer.Fix(localizeText, true, false);
            }

            localizeText = localizeText.Trim();

            return localizeText;
        }

        return string.Empty;
    }
    public string GetLocalizeText(TextKeyType p_KeyType)
    {
        // The enum member's name is the key, so each TextKeyType member must match a TextKey in
        // the table exactly.
        return GetLocalizeText(p_KeyType.ToString());
    }

}

/*
 * Prepares menu data for a local in-game test setup. Start reads the ship, helper, wing, shield
 * and bomb tables, keeps the rows whose Index is above 0, and builds a localized display name list
 * for each table. It then copies the default player count into the player data object it owns.
 */
using UnityEngine;
using System.Collections.Generic;
using ax.util;
using CYNOVIA.Common.Utils;

public class IngameLocalTestSetting : MonoBehaviour
{
	public bool m_Is_on_gui;

	public bool m_Is_setting = true;

	public int m_StageNumber;

	public table_Ship_Info[] m_ShipInfoArr;

	public table_Helper_Info[] m_HelperInfoArr;

	public table_Wing_Info[] m_WingInfoArr;

	public table_Shield_Info[] m_ShieldInfoArr;

	public table_Bomb_Info[] m_BombInfoArr;

	private List<string> m_ShipNameList = new List<string>();

	private List<string> m_HelperNameList = new List<string>();

	private List<string> m_WingNameList = new List<string>();

	private List<string> m_ShieldNameList = new List<string>();

	private List<string> m_BombNameList = new List<string>();

	private string m_ShipName = string.Empty;

	private string m_HelperName = string.Empty;

	private string m_WingName = string.Empty;

	private string m_ShieldName = string.Empty;

	private string m_BombName = string.Empty;

	/// <summary>
	/// Levels and max levels start at 1; the shield and bomb counts are held as strings and start
	/// empty.
	/// </summary>
	private int m_ShipLevel = 1;

	private int m_ShipMaxLevel = 1;

	private int m_WingLevel = 1;

	private int m_WingMaxLevel = 1;

	private int m_PlayerCount = 2;

	private string m_ShieldCount = string.Empty;

	private string m_BombCount = string.Empty;

	private TextLocalizeManager m_TextLocalManager;

	private mm_axf_ingame_playerdata m_PlayerData = new mm_axf_ingame_playerdata();

	private void Start()
	{
		m_TextLocalManager = DontDestroySingleton<TextLocalizeManager>.instance;
		// get_objects keeps only the rows the predicate accepts, here those with an Index greater
		// than 0.
		m_ShipInfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Ship>().get_objects((table_Ship_Info x) => x.Index > 0);
		m_HelperInfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Helper>().get_objects((table_Helper_Info x) => x.Index > 0);
		m_WingInfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Wing>().get_objects((table_Wing_Info x) => x.Index > 0);
		m_ShieldInfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Shield>().get_objects((table_Shield_Info x) => x.Index > 0);
		m_BombInfoArr = DontDestroySingleton<TableLoadManager>.instance.get_table<table_Bomb>().get_objects((table_Bomb_Info x) => x.Index > 0);
		// Each name list is filled in array order, so name i belongs to info entry i.
		for (int i = 0; i < m_ShipInfoArr.Length; i++)
		{
			m_ShipNameList.Add(m_TextLocalManager.GetLocalizeText(m_ShipInfoArr[i].NameTextKey));
		}
		for (int j = 0; j < m_HelperInfoArr.Length; j++)
		{
			m_HelperNameList.Add(m_TextLocalManager.GetLocalizeText(m_HelperInfoArr[j].NameTextKey));
		}
		for (int k = 0; k < m_WingInfoArr.Length; k++)
		{
			m_WingNameList.Add(m_TextLocalManager.GetLocalizeText(m_WingInfoArr[k].NameTextKey));
		}
		for (int l = 0; l < m_ShieldInfoArr.Length; l++)
		{
			m_ShieldNameList.Add(m_TextLocalManager.GetLocalizeText(m_ShieldInfoArr[l].NameTextKey));
		}
		for (int m = 0; m < m_BombInfoArr.Length; m++)
		{
			m_BombNameList.Add(m_TextLocalManager.GetLocalizeText(m_BombInfoArr[m].NameTextKey));
		}
		// This copies the private default of 2, which nothing in this class changes beforehand.
		m_PlayerData.m_PlayerCount = m_PlayerCount;
	}
}

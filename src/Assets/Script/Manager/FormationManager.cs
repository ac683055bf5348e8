/*
 * Loads one formation layout at startup for each FormationName value from 2001 to 2007, from XML
 * TextAssets in Resources named after the enum member. Each file, as written by
 * Formation.CreateDataXML, becomes a list of positions paired with their formation numbers. The
 * lists are stored by the enum's integer value and answer lookups by formation name and number.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;

public class FormationManager : DontDestroySingleton<FormationManager>
{
    private const string m_Path = "Prefab/Formation/XML/";
    private Dictionary<int, List<FormationData>> m_DicPattern = new Dictionary<int, List<FormationData>>();

    protected override void _Awake()
    {
        InitFormationManager();
    }

    private void InitFormationManager()
    {
        // The upper bound is exclusive, so this loads seven layouts with keys 2001 to 2007,
        // matching the int cast in GetFormationPos.
        for (int i = 2001; i < 2008; i++)
        {
            string m_Name = Enum.GetName(typeof(FormationName), i);
            TextAsset p_Text = Resources.Load<TextAsset>(m_Path + m_Name);
            m_DicPattern.Add(i, LoadXml(p_Text));
        }
    }

    private List<FormationData> LoadXml(TextAsset p_Text)
    {
        List<FormationData> p_FormationList = new List<FormationData>();
        FormationData p_Data;
        p_Data = new FormationData();
        
        XmlDocument p_XmlDoc = new XmlDocument();
        p_XmlDoc.XmlResolver = null;
        p_XmlDoc.LoadXml(p_Text.text);
        XmlElement p_Root = p_XmlDoc.DocumentElement;

        // The path is root / Formation_Data / inner element, whose children are Formation0,
        // Formation1 and so on. XmlDocument drops the writer's indentation whitespace by default,
        // so the index-based ChildNodes access sees only elements.
        XmlNodeList p_XmlNodeList = p_Root.FirstChild.FirstChild.ChildNodes;

        for (int i = 0; i < p_XmlNodeList.Count; i++)
        {
            // ChildNodes[0] is Pos, holding x, y and z in that order; ChildNodes[1] is
            // Formation_Num.
            p_Data.m_Position = new Vector3(float.Parse(p_XmlNodeList[i].ChildNodes[0].ChildNodes[0].InnerText, CultureInfo.InvariantCulture), float.Parse(p_XmlNodeList[i].ChildNodes[0].ChildNodes[1].InnerText, CultureInfo.InvariantCulture), float.Parse(p_XmlNodeList[i].ChildNodes[0].ChildNodes[2].InnerText, CultureInfo.InvariantCulture));
            p_Data.m_FormaionNum = int.Parse(p_XmlNodeList[i].ChildNodes[1].InnerText);
            p_FormationList.Add(p_Data);
        }

        p_Root = null;
        p_XmlDoc = null;
        p_XmlNodeList = null;

        return p_FormationList;
    }

    public Vector3 GetFormationPos(FormationName p_Name, int p_Num)
    {
        List<FormationData> p_FormationList = new List<FormationData>();
        if (!m_DicPattern.TryGetValue((int)p_Name, out p_FormationList))
        {
            Debug.LogError("Not Pattern Data!");
        }
        // Matches on m_FormaionNum, not on position in the list.
        return p_FormationList.Find(x => x.m_FormaionNum == p_Num).m_Position;
    }
}

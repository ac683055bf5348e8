/*
 * Loads movement patterns from XML text assets once at startup and serves them by pattern name.
 * _Awake fills a dictionary keyed by the PatternName integer value with the point list that
 * LoadXml parses, and GetPatternData reads from that dictionary.
 */
using CYNOVIA.Common.Utils;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class PatternManager : DontDestroySingleton<PatternManager>
{
    private const string m_Path = "Prefab/Pattern/XML/"; // 패턴경로

    // 패턴 데이터를 저장한 Dictionary
    private Dictionary<int, List<PatternData>> m_DicPattern = new Dictionary<int, List<PatternData>>();

    protected override void _Awake()
    {
        InitPatternDic();
    }

    private void InitPatternDic()
    {
        // 패턴(xml) 읽기
        for (int a = 1; a < 17; ++a)
        {
            // Values 1 through 16 are loaded, and the enum name for each value is the asset name
            // under m_Path.
            string l_strpatternName = Enum.GetName(typeof(PatternName), a);
            TextAsset m_Text = Resources.Load<TextAsset>(m_Path + l_strpatternName);
            m_DicPattern.Add(a, LoadXml(m_Text));
        }
    }

    private List<PatternData> LoadXml(TextAsset p_Text)
    {
        List<PatternData> l_listData = new List<PatternData>();
        PatternData data;
        data = new PatternData();

        XmlDocument doc = new XmlDocument();
        // With no resolver, external entities or DTDs named in the XML are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(p_Text.text);

        XmlElement root = doc.DocumentElement;
        // Pattern points are the child nodes of the root's first child's first child.
        XmlNodeList l_listNewNode = root.FirstChild.FirstChild.ChildNodes;

        for (int a = 0; a < l_listNewNode.Count; ++a)
        {
            // Child 0 of each point holds x, y, z of the position, child 1 the velocity, and child
            // 2 the rotation as x, y, z, w.
            data.m_Position = new Vector3(float.Parse(l_listNewNode[a].ChildNodes[0].ChildNodes[0].InnerText),
                                          float.Parse(l_listNewNode[a].ChildNodes[0].ChildNodes[1].InnerText),
                                          float.Parse(l_listNewNode[a].ChildNodes[0].ChildNodes[2].InnerText));

            data.m_Velocity = new Vector3(float.Parse(l_listNewNode[a].ChildNodes[1].ChildNodes[0].InnerText),
                                          float.Parse(l_listNewNode[a].ChildNodes[1].ChildNodes[1].InnerText),
                                          float.Parse(l_listNewNode[a].ChildNodes[1].ChildNodes[2].InnerText));

            data.m_Rotation = new Quaternion(float.Parse(l_listNewNode[a].ChildNodes[2].ChildNodes[0].InnerText),
                                             float.Parse(l_listNewNode[a].ChildNodes[2].ChildNodes[1].InnerText),
                                             float.Parse(l_listNewNode[a].ChildNodes[2].ChildNodes[2].InnerText),
                                             float.Parse(l_listNewNode[a].ChildNodes[2].ChildNodes[3].InnerText));

            // The event is read from the first child of child 4 as an integer and cast to
            // PatternEvent.
            data.m_PatternEvent = (PatternEvent)int.Parse(l_listNewNode[a].ChildNodes[4].ChildNodes[0].InnerText);

            l_listData.Add(data);
        }
        
        root = null;
        doc = null;
        l_listNewNode = null;

        return l_listData;
    }
    
    public List<PatternData> GetPatternData(PatternName p_Name)
    {
        List<PatternData> l_listData = new List<PatternData>();
        // On a missing key TryGetValue sets l_listData to null, so after the error log the caller
        // receives null.
        if(m_DicPattern.TryGetValue((int)p_Name, out l_listData) == false)
        {
            Debug.LogError("Not Pattern Data! + " + p_Name);
        }
        return l_listData;
    }
}

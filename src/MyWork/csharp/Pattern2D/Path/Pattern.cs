/*
 * Edits a spline path made of child point objects. In the editor, when m_LineShow is on and the
 * game is not playing, OnDrawGizmos gathers the points named with m_PointPreName plus an index
 * from 1. It passes them with waypointSteps to FillSequence and draws the result. CopyParameters
 * copies a source point's event, scale and tag onto an interpolated waypoint. CreateDataXML writes
 * the point transforms and events to an XML file named after this object.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
 
public class Pattern : SplinePath<Pattern>
{
	private GameObject m_Obj;

    public bool m_LineShow;

	private GameObject[] m_PointArr;

	public string m_PointPreName = "Point";

	public GameObject m_GO
	{
		get
		{
			if (m_Obj == null)
			{
				m_Obj = gameObject;
			}
			return m_Obj;
		}
		set { m_Obj = value; }
	}

	protected override void _Awake()
	{
		base._Awake();
	}

	protected override void OnDrawGizmos()
	{
		base.OnDrawGizmos();
		// 반드시 비플레이 일때
		if(m_LineShow && !Application.isPlaying)
		{
			// The points are stored in m_PointArr because CopyParameters reads them from that
			// field.
			m_PointArr = FillPath();
            FillSequence(m_PointArr, waypointSteps);
			DrawGizmos();
		}
	}

	/// <summary>
	/// 경로 포인트 오브젝트를 찾아 배열로 반환한다.
	/// </summary>
	private GameObject[] FillPath()
	{
		bool l_ForTransform = true;

		int l_PointIndex = 1;
		// GetFolderCount stops at the same first gap as this loop, so the array is filled with no
		// empty slots.
		int l_FolderCount = GetFolderCount();
		GameObject[] l_TempController = new GameObject[l_FolderCount];

		while (l_ForTransform)
		{
			GameObject l_Folder;
			// A leading slash makes GameObject.Find resolve from the scene root, so this object
			// must be a root object with the points as direct children; Find also skips inactive
			// objects.
			string l_FolderName = "/" + m_GO.name + "/" + m_PointPreName + "_" + l_PointIndex.ToString();
			l_Folder = GameObject.Find(l_FolderName);

			if (l_Folder != null)
			{
				l_TempController[l_PointIndex - 1] = l_Folder;
				l_PointIndex++;
			}
			else
			{
				l_ForTransform = false;
			}
		}

		return l_TempController;
	}

	/// <summary>
	/// Counts consecutive points from index 1; with Point_1, Point_2 and Point_4 it returns 2, and
	/// Point_4 is never used.
	/// </summary>
	public int GetFolderCount()
	{
		int l_Count = 1;
		string l_FileName = string.Empty;
		l_FileName = "/" + m_GO.name + "/" + m_PointPreName + "_";

		while (GameObject.Find(l_FileName + l_Count.ToString()) != null)
		{
			l_Count++;
		}

		return l_Count - 1;
	}

	// 시퀀스의 움직임을 보간한 웨이포인트입니다.
	private void CopyParameters(ref GameObject waypoint, int newIndex)
	{
		int i;
		// i is newIndex divided by waypointSteps + 1, rounded up. With waypointSteps 3 the divisor
		// is 4, so indices 1 to 4 map to point 0 and indices 5 to 8 map to point 1.
		if (newIndex % (waypointSteps + 1) == 0)
		{
			i = newIndex / (waypointSteps + 1);
		}
		else
		{
			i = 1 + newIndex / (waypointSteps + 1);
		}
		GameObject[] l_WayPoint = m_PointArr;
		PatternPoint l_OriginalPoint = l_WayPoint[i - 1].GetComponent<PatternPoint>();
		PatternPoint l_PatternPoint = waypoint.GetComponent<PatternPoint>();
		l_PatternPoint.m_PatternEvent = l_OriginalPoint.m_PatternEvent;
		waypoint.transform.localScale = l_WayPoint[i - 1].transform.localScale;
		waypoint.tag = l_WayPoint[i - 1].gameObject.tag;
	}

	/// <summary>
	/// 패턴 포인트 데이터를 XML 파일로 만든다.
	/// </summary>
	public void CreateDataXML()
	{
		// XmlWriter 객체를 생성.
		XmlWriterSettings l_XmlWriteSetting = new XmlWriterSettings();
		l_XmlWriteSetting.Indent = true;
		XmlWriter l_XMLWriteData = null;
		// The path is relative, so it resolves against the working directory, which in the Unity
		// editor is the project folder; an existing file of the same name is overwritten.
		using (l_XMLWriteData = XmlWriter.Create("Assets/Resources/Prefab/Pattern/XML/" + m_GO.name + ".xml", l_XmlWriteSetting))
		{
			// XML 문서 시작.
			// <?xml version="1.0"?>
			l_XMLWriteData.WriteStartDocument();

			//MonsterPatternPoint 시작.
			// <MonsterPatternPoint>
			l_XMLWriteData.WriteStartElement(XmlConvert.EncodeLocalName(m_GO.name));

			//MonsterPatternPoint의 waypoint 생성.
			// <Waypoint>
			l_XMLWriteData.WriteStartElement("WayPoint");

			// lineCount comes from the base path class; each pass writes one element named after
			// this object that holds the points from GetPointLineArr.
			for (int l_Index = 1; l_Index <= lineCount; l_Index++)
			{
				// EncodeLocalName escapes characters that element names cannot contain, such as
				// spaces, so any object name gives valid XML.
				l_XMLWriteData.WriteStartElement(XmlConvert.EncodeLocalName(m_GO.name));

				PatternPoint[] l_TempArr = GetPointLineArr();
                
				for (int i = 0; i < l_TempArr.Length; i++)
				{
					l_XMLWriteData.WriteStartElement("Point" + i);

					l_XMLWriteData.WriteStartElement("Pos");

					l_XMLWriteData.WriteStartElement("x");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.position.x);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("y");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.position.y);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("z");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.position.z);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("Up");

					l_XMLWriteData.WriteStartElement("x");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.up.x);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("y");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.up.y);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("z");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.up.z);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("Rot");

					l_XMLWriteData.WriteStartElement("x");
					// Rot holds the raw quaternion components x, y, z and w, while eulerAngles
					// below holds the same rotation as angles in degrees.
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.rotation.x);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("y");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.rotation.y);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("z");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.rotation.z);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("w");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.rotation.w);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("eulerAngles");

					l_XMLWriteData.WriteStartElement("x");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.eulerAngles.x);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("y");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.eulerAngles.y);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("z");
					l_XMLWriteData.WriteValue(l_TempArr[i].transform.eulerAngles.z);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteStartElement("event_type");
					l_XMLWriteData.WriteValue((int)l_TempArr[i].m_PatternEvent);
					l_XMLWriteData.WriteEndElement();

					l_XMLWriteData.WriteEndElement();
				}

				l_XMLWriteData.WriteEndElement();
			}
			// </Waypoint>
			l_XMLWriteData.WriteEndElement();
			// </MonsterPatternPoint>
			l_XMLWriteData.WriteEndElement();
		
		}
		// close the XmlTextWriter
		l_XMLWriteData.Close();
	}

	private PatternPoint[] GetPointLineArr()
	{
		List<PatternPoint> l_ListArr = new List<PatternPoint>();
		PatternPoint[] l_Arr = GetComponentsInChildren<PatternPoint>();

		for (int i = 0; i < l_Arr.Length; i++)
		{
			string[] l_SeprateArr = l_Arr[i].name.Split('_');
			// Names that split on underscores into three or more parts, such as Point_1_2, are
			// kept. Others, such as Point_1, are deactivated, after which FillPath's Find no
			// longer sees them.
			if (l_SeprateArr.Length >= 3)
			{
				l_ListArr.Add(l_Arr[i]);
			}
			else if (l_SeprateArr.Length < 3)
			{
				l_Arr[i].gameObject.SetActive(false);
			}
		}

		return l_ListArr.ToArray();
	}

	public void ActiveIcon(bool p_Active)
	{
	}
}

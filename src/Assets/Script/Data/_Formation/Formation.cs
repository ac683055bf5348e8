/*
 * Authoring tool for formation layouts in the editor. It keeps a list of FormationObject markers
 * sorted by m_FormationNumber, filled from the object's children while gizmos draw or added one at
 * a time through a setter. CreateDataXML writes each marker's world position and number to an XML
 * file under Assets/Resources, which FormationManager reads back by walking the tree by position.
 * CreateFormationObject builds a separate runtime copy: a FormationMoving with one child marker
 * per entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using CYNOVIA.Common.Utils;

public class Formation : MonoBehaviour
{
    public List<FormationObject> m_FormationList;
    /// <summary>
    /// Write-only. Each assignment appends the marker and re-sorts the whole list by
    /// m_FormationNumber, so list order, XML order and child order all follow the numbers.
    /// List.Sort is not stable, so markers with equal numbers may swap places.
    /// </summary>
    public FormationObject m_FormationData
    {
        set
        {
            m_FormationList.Add(value);
            m_FormationList.Sort((x1, x2) => x1.m_FormationNumber.CompareTo(x2.m_FormationNumber));
        }
    }

    protected void OnDrawGizmos()
    {
        // Fills the list only while it is empty, from active FormationObject components on this
        // object or its children. Once the list is filled, markers added or renumbered later are
        // not picked up here.
        if (m_FormationList.Count == 0)
        {
            FormationObject[] p_FormationData = gameObject.GetComponentsInChildren<FormationObject>();
            if (p_FormationData.Length <= 0)
            {
                return;
            }

            for (int i = 0; i < p_FormationData.Length; i++)
            {
                m_FormationList.Add(p_FormationData[i]);
            }

            m_FormationList.Sort((x1, x2) => x1.m_FormationNumber.CompareTo(x2.m_FormationNumber));
        }
    }

    public void CreateDataXML()
    {
        XmlWriterSettings p_Setting = new XmlWriterSettings();
        p_Setting.Indent = true;

        XmlWriter p_WriteXml = null;
        // The path is relative to the project root and sits under a Resources folder.
        // FormationManager loads it as "Prefab/Formation/XML/" plus a FormationName member name,
        // so the game object's name must equal that member name.
        using (p_WriteXml = XmlWriter.Create("Assets/Resources/Prefab/Formation/XML/" + gameObject.name + ".xml", p_Setting))
        {
            p_WriteXml.WriteStartDocument();

            // The tree is name / Formation_Data / name / FormationN / (Pos with x, y, z, then
            // Formation_Num). FormationManager.LoadXml walks it by child index, so these elements
            // must keep this order. EncodeLocalName escapes characters that are not allowed in
            // element names.
            p_WriteXml.WriteStartElement("" + XmlConvert.EncodeLocalName(gameObject.name));
            p_WriteXml.WriteStartElement("Formation_Data");
            p_WriteXml.WriteStartElement("" + XmlConvert.EncodeLocalName(gameObject.name));

            for (int i = 0; i < m_FormationList.Count; i++)
            {
                p_WriteXml.WriteStartElement("Formation" + i);

                p_WriteXml.WriteStartElement("Pos");

                p_WriteXml.WriteStartElement("x");
                // WriteValue writes floats in the invariant XML format, which matches the
                // InvariantCulture parse on load.
                p_WriteXml.WriteValue(m_FormationList[i].Trans.position.x);
                p_WriteXml.WriteEndElement();

                p_WriteXml.WriteStartElement("y");
                p_WriteXml.WriteValue(m_FormationList[i].Trans.position.y);
                p_WriteXml.WriteEndElement();

                p_WriteXml.WriteStartElement("z");
                p_WriteXml.WriteValue(m_FormationList[i].Trans.position.z);
                p_WriteXml.WriteEndElement();

                p_WriteXml.WriteEndElement();

                p_WriteXml.WriteStartElement("Formation_Num");
                p_WriteXml.WriteValue(m_FormationList[i].m_FormationNumber);
                p_WriteXml.WriteEndElement();

                p_WriteXml.WriteEndElement();
            }

            p_WriteXml.WriteEndElement();

            p_WriteXml.WriteEndElement();
        }

        p_WriteXml.Close();
    }

    public void CreateFormationObject()
    {
        GameObject p_Temp = new GameObject(name);
        FormationMoving p_FormationMoving = p_Temp.AddComponent<FormationMoving>();

        for (int i = 0; i < m_FormationList.Count; i++)
        {
            GameObject p_GO = new GameObject();
            FormationObject p_Script = p_GO.AddComponent<FormationObject>();
            // "D2" pads the index to two digits: entry 3 becomes "Formation_03".
            p_Script.name = "Formation_" + i.ToString("D2");
            p_Script.Trans.position = m_FormationList[i].Trans.position;
            p_Script.m_FormationNumber = m_FormationList[i].m_FormationNumber;
            // The position is set in world space first. Assigning Transform.parent keeps the world
            // position, so the child stays at the copied point.
            p_Script.Trans.parent = p_Temp.transform;

            // Added in m_FormationList order, so FormationMoving.GetFormationPos(1) returns the
            // first sorted entry.
            p_FormationMoving.m_FormationList.Add(p_Script);
        }
    }
}

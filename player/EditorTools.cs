// The editor's part of the game's data tools, run on a folder made the Unity project (its Assets folder, the current
// directory for the tools' project paths, the Resources the game reads): a designer's pattern (four control points,
// the spline the pattern draws through them, a waypoint on each step of it) saved with Pattern.CreateDataXML and read
// back by PatternManager; a formation of six slots saved with Formation.CreateDataXML and read back by
// FormationManager; the enum of the project's patterns written with EnumEditor.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CYNOVIA.Common.Utils;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static class EditorTools
    {
        const string PatternXml = "Assets/Resources/Prefab/Pattern/XML/";
        const string FormationXml = "Assets/Resources/Prefab/Formation/XML/";

        public static void Run(string p_Folder)
        {
            string project = Path.GetFullPath(p_Folder).TrimEnd('/', '\\');
            string checkout = Path.GetFullPath(Path.Combine(Resources.Folder, "..", "..", ".."));
            if ((project + "/").StartsWith(checkout + "/"))
            {
                Console.WriteLine("> the editor writes into a folder outside the game's checkout, not " + project);
                return;
            }
            GamePlayer.Reset();
            string resources = Resources.Folder, current = Directory.GetCurrentDirectory(), dataPath = Application.dataPath;
            // The project holds the game's pattern and formation files, which the managers read with the new ones.
            foreach (string xml in new[] { PatternXml, FormationXml })
            {
                Directory.CreateDirectory(Path.Combine(project, xml));
                foreach (string file in Directory.GetFiles(Path.Combine(resources, xml.Substring("Assets/Resources/".Length))))
                    File.Copy(file, Path.Combine(project, xml, Path.GetFileName(file)), true);
            }
            Directory.CreateDirectory(Path.Combine(project, "Assets/Scripts/Excel"));
            try
            {
                Directory.SetCurrentDirectory(project);
                Resources.Folder = Path.Combine(project, "Assets/Resources");
                Application.dataPath = Path.Combine(project, "Assets");
                Application.isPlaying = false;
                SavePattern();
                SaveFormation();
                WriteEnum();
            }
            finally
            {
                Application.isPlaying = true;
                Application.dataPath = dataPath;
                Resources.Folder = resources;
                Directory.SetCurrentDirectory(current);
            }
        }

        // PatternA_01: control points Point_1..Point_4 (the last one attacks); the pattern draws its spline through them;
        // a waypoint Point_1_N on each step, facing along the path, with its control point's event; saved, read back.
        static void SavePattern()
        {
            Pattern pattern = new GameObject("PatternA_01").AddComponent<Pattern>();
            pattern.m_LineShow = true;
            pattern.loop = false;
            pattern.gameObject.AddComponent<PatternEditor>().m_Pattern = pattern;
            Vector2[] controls = { new Vector2(-3f, 9f), new Vector2(-3f, 3f), new Vector2(0f, 0f), new Vector2(3f, 3f) };
            for (int i = 0; i < controls.Length; i++)
            {
                GameObject control = Part(pattern.gameObject, "Point_" + (i + 1), controls[i]);
                control.AddComponent<PatternPoint>().m_PatternEvent = i == 3 ? PatternEvent.BULLET_ATTACK : PatternEvent.NONE;
            }
            // The editor draws the pattern, which finds its control points and lays its spline through them.
            pattern.SendMessage("OnDrawGizmos");
            Vector3[] path = pattern.GetWaypointSequence();
            MethodInfo copy = typeof(Pattern).GetMethod("CopyParameters", BindingFlags.Instance | BindingFlags.NonPublic);
            for (int i = 0; i < path.Length; i++)
            {
                GameObject waypoint = Part(pattern.gameObject, "Point_1_" + i, path[i]);
                waypoint.AddComponent<PatternPoint>();
                waypoint.transform.up = i + 1 < path.Length ? path[i + 1] - path[i] : path[i] - path[i - 1];
                // The pattern's own copy of the control point's event, scale and tag onto the waypoint.
                copy.Invoke(pattern, new object[] { waypoint, i + 1 });
            }
            pattern.CreateDataXML();
            Console.WriteLine("> Pattern " + pattern.name + ": " + controls.Length + " control points, " + path.Length + " waypoints saved to " + PatternXml + pattern.name + ".xml");
            List<PatternData> loaded = DontDestroySingleton<PatternManager>.instance.GetPatternData(PatternName.PatternA_01);
            foreach (PatternData point in loaded) Console.WriteLine("  " + point.m_Position + " up " + point.m_Velocity + " " + point.m_PatternEvent);
            Console.WriteLine("> PatternManager read " + loaded.Count + " points, the waypoints' own: " + loaded.Select(p => p.m_Position).SequenceEqual(path));
        }

        // Formation01: six slots in two rows; the formation gathers them as it draws, is saved and read back.
        static void SaveFormation()
        {
            Formation formation = new GameObject("Formation01").AddComponent<Formation>();
            for (int i = 0; i < 6; i++)
                Part(formation.gameObject, "Formation_" + i.ToString("D2"), new Vector2(i % 3 * 1.5f - 1.5f, 5f - i / 3)).AddComponent<FormationObject>().m_FormationNumber = i + 1;
            // Drawn in the editor, the formation gathers its slots.
            formation.SendMessage("OnDrawGizmos");
            formation.CreateDataXML();
            Console.WriteLine("> Formation " + formation.name + ": " + formation.m_FormationList.Count + " slots saved to " + FormationXml + formation.name + ".xml");
            foreach (FormationObject slot in formation.m_FormationList)
                Console.WriteLine("  slot " + slot.m_FormationNumber + " " + DontDestroySingleton<FormationManager>.instance.GetFormationPos(FormationName.Formation01, slot.m_FormationNumber));
        }

        // The enum of the project's patterns, numbered from 1 as the game's PatternName.
        static void WriteEnum()
        {
            string[] names = Directory.GetFiles(PatternXml, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray();
            string file = Path.Combine(Application.dataPath, "Scripts/Excel/PatternName.cs");
            bool existed = File.Exists(file);
            new EnumEditor().CreateEnumFile(names.ToDictionary(n => n, n => Array.IndexOf(names, n) + 1), "PatternName.cs", "public enum PatternName");
            Console.WriteLine(existed ? "> EnumEditor kept the Assets/Scripts/Excel/PatternName.cs that was there:" : "> EnumEditor wrote Assets/Scripts/Excel/PatternName.cs:");
            Console.WriteLine(File.ReadAllText(file));
        }

        static GameObject Part(GameObject p_Parent, string p_Name, Vector2 p_Position)
        {
            GameObject part = new GameObject(p_Name);
            part.transform.SetParent(p_Parent.transform, false);
            part.transform.position = p_Position;
            return part;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using CYNOVIA.Common.Utils;
using GalaxyAttack.Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace GalaxyAttack.Tests
{
    public class TestSceneTests
    {
        // BulletTest fires from (0, -6); its target stands at (1, 2). The samples fly 10 units a second.
        static readonly Vector3 s_Muzzle = new Vector3(0f, -6f, 0f), s_Target = new Vector3(1f, 2f, 0f);

        [Fact]
        public void KeyOneAimsAtTheTargetAndSendsTheTestMessage()
        {
            using (new GameSession())
            {
                string log = Logged(() => { Fire(KeyCode.Alpha1); GamePlayer.Frames(30); });

                Assert.Contains("Test_Msg", log);
                Vector3 bullet = Assert.Single(Object.FindObjectsOfType<AimingBullet>()).transform.position;
                Assert.Equal(5f, Vector3.Distance(s_Muzzle, bullet), 0.01);
                Assert.Equal(Heading(s_Target - s_Muzzle), Heading(bullet - s_Muzzle), 0.1);
                Assert.Contains("bullets: AimingBullet(Clone) (", log);
                Assert.NotEmpty(Object.FindObjectOfType<IngameLocalTestSetting>().m_ShipInfoArr);
            }
        }

        // N-way: the count around BulletTest's up, 30° apart, one straight up when odd; circle: the count around the
        // centre, the first half a step above the right when odd. The emitters go once they fired.
        [Theory]
        [InlineData(KeyCode.Alpha3, 5, 30f, 30f)]
        [InlineData(KeyCode.Alpha4, 6, 15f, 30f)]
        [InlineData(KeyCode.Alpha5, 10, 18f, 36f)]
        [InlineData(KeyCode.Alpha6, 11, 0f, 360f / 11)]
        public void NwayAndCircleShotsSpreadTheirCountEvenly(KeyCode p_Key, int p_Count, float p_First, float p_Step)
        {
            using (new GameSession())
            {
                Fire(p_Key);
                float[] headings = Headings<DirectBullet>();

                Assert.Equal(p_Count, headings.Length);
                for (int i = 0; i < p_Count; i++) Assert.Equal(p_First + i * p_Step, headings[i], 0.1);
                Assert.Empty(Object.FindObjectsOfType<NwayBullet>());
                Assert.Empty(Object.FindObjectsOfType<CircleBullet>());
            }
        }

        [Fact]
        public void DirectFliesAt120DegreesAndGuideTurnsOntoTheTarget()
        {
            using (new GameSession())
            {
                Fire(KeyCode.Alpha2);
                Fire(KeyCode.Alpha8);
                GamePlayer.Frames(30);

                Assert.Equal(120f, Heading(Assert.Single(Object.FindObjectsOfType<DirectBullet>()).transform.position - s_Muzzle), 0.1);
                Transform guide = Assert.Single(Object.FindObjectsOfType<GuideBullet>()).transform;
                Assert.Equal(Heading(s_Target - guide.position), Assert.Single(Headings<GuideBullet>()), 0.5);
                Assert.InRange(Vector3.Distance(s_Target, s_Muzzle) - Vector3.Distance(s_Target, guide.position), 4.9f, 5.2f);
            }
        }

        [Fact]
        public void SplitFliesAtTheTargetAndSplitsIntoFiveAfterASecond()
        {
            using (new GameSession())
            {
                Fire(KeyCode.Alpha7);
                GamePlayer.Frames(59);
                float aim = Heading(s_Target - s_Muzzle);
                Assert.Equal(aim, Assert.Single(Headings<SplitBullet>()), 0.1);
                Assert.Empty(Object.FindObjectsOfType<DirectBullet>());

                GamePlayer.Frames(2);
                float[] headings = Headings<DirectBullet>();

                Assert.Empty(Object.FindObjectsOfType<SplitBullet>());
                Assert.Equal(5, headings.Length);
                for (int i = 0; i < 5; i++) Assert.Equal(aim - 50f + 25f * i, headings[i], 0.1);
            }
        }

        [Fact]
        public void EditorSavesPatternFormationAndEnumThatTheManagersReadBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "galaxy-editor-" + Guid.NewGuid().ToString("N"));
            string repository = Resources.Folder;
            try
            {
                string log = Logged(() => Program.Main(new[] { "--editor", folder }));

                Assert.Contains("> PatternManager read 19 points, the waypoints' own: True", log);
                PatternPoint[] waypoints = Object.FindObjectOfType<Pattern>().GetComponentsInChildren<PatternPoint>();
                PatternData[] loaded = DontDestroySingleton<PatternManager>.instance.GetPatternData(PatternName.PatternA_01).ToArray();
                Assert.Equal(waypoints.Select(w => w.transform.position), loaded.Select(p => p.m_Position));
                Assert.Equal(waypoints.Select(w => w.m_PatternEvent), loaded.Select(p => p.m_PatternEvent));
                Assert.Equal(PatternEvent.BULLET_ATTACK, loaded.Last().m_PatternEvent);
                foreach (FormationObject slot in Object.FindObjectOfType<Formation>().m_FormationList)
                    Assert.Equal(slot.Trans.position, DontDestroySingleton<FormationManager>.instance.GetFormationPos(FormationName.Formation01, slot.m_FormationNumber));
                Assert.Contains("\tPatternA_16 = 16,", File.ReadAllText(Path.Combine(folder, "Assets/Scripts/Excel/PatternName.cs")));
                Assert.NotEqual(File.ReadAllText(Path.Combine(repository, "Prefab/Pattern/XML/PatternA_01.xml")), File.ReadAllText(Path.Combine(folder, "Assets/Resources/Prefab/Pattern/XML/PatternA_01.xml")));
                Assert.Equal(repository, Resources.Folder);
                Assert.True(Application.isPlaying);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The test scene as the player starts it; a bullet type chosen and fired.
        static void Fire(KeyCode p_Type)
        {
            if (EngineHost.ActiveScene != GamePlayer.TestScene) Assert.True(GamePlayer.StartTestScene() >= 0, "the login did not reach the lobby");
            GamePlayer.Key(p_Type);
            GamePlayer.Key(KeyCode.Space);
        }

        // Where the bullets of that kind fly over the next frame.
        static float[] Headings<T>() where T : Bullet
        {
            T[] bullets = Object.FindObjectsOfType<T>();
            Vector3[] before = bullets.Select(b => b.transform.position).ToArray();
            GamePlayer.Frames(1);
            return bullets.Select((b, i) => Heading(b.transform.position - before[i])).OrderBy(a => a).ToArray();
        }

        // Degrees from the right, counterclockwise, 0-360.
        static float Heading(Vector3 p_Direction)
        {
            return (Mathf.Atan2(p_Direction.y, p_Direction.x) * Mathf.Rad2Deg + 360f) % 360f;
        }

        static string Logged(Action p_Run)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                p_Run();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }
    }
}

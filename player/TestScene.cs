// IngameTestScene, the scene the in-game test harness ran in: BulletTest with its sample bullets and its target,
// MessageTest, IngameUITest, CharacterTest and IngameLocalTestSetting. Keys 1-8 choose a sample bullet, Space fires it
// from BulletTest (at 0, -6, upward; the target stands at 1, 2), key 1 also sends MessageTest's message. The samples
// draw nothing the screen lists: the log shows the bullets on screen and where they are, four times a second.
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        public const string SamplePath = "__Sample/BulletExample/";

        static void BuildIngameTestScene()
        {
            BulletTest test = Root("BulletTest").AddComponent<BulletTest>();
            test.transform.position = new Vector3(0f, -6f, 0f);
            test.Target = Root("Target");
            test.Target.transform.position = new Vector3(1f, 2f, 0f);
            test.m_DirectB = SampleBullet<DirectBullet>();
            test.m_AimingB = SampleBullet<AimingBullet>();
            test.m_GuideB = SampleBullet<GuideBullet>();
            test.m_NWayB = SampleBullet<NwayBullet>();
            test.m_NWayB.m_DirectBullet = Template(test.m_NWayB.m_DirectBullet, test.m_DirectB);
            test.m_CircleB = SampleBullet<CircleBullet>();
            test.m_CircleB.m_DirectBullet = Template(test.m_CircleB.m_DirectBullet, test.m_DirectB);
            test.m_SplitB = SampleBullet<SplitBullet>();
            test.m_SplitB.m_NwayBullet = Template(test.m_SplitB.m_NwayBullet, test.m_NWayB);
            Root("MessageTest").AddComponent<MessageTest>();
            Root("IngameUITest").AddComponent<IngameUITest>();
            // The ship whose shots the character test tunes.
            Root("CharacterTest").AddComponent<CharacterTest>().m_MyCharacter = Resources.Load<Ship>("Prefab/Player/Ship/Nor_Canon");
            Root("IngameTestHost").AddComponent<IngameTestHost>();
            Root("IngameLocalTestSetting").AddComponent<IngameLocalTestSetting>();
        }

        // A sample bullet's prefab.
        static T SampleBullet<T>() where T : Bullet
        {
            return Resources.Load<T>(SamplePath + typeof(T).Name);
        }

        // The prefab points at another prefab, not at a part of its own.
        static T Template<T>(T p_Made, T p_Prefab) where T : Bullet
        {
            if (p_Made != null && p_Made != p_Prefab) UnityEngine.Object.DestroyImmediate(p_Made.gameObject);
            return p_Prefab;
        }
    }

    // The renderer's part for the sample bullets: four times a second, those on screen (the 9 × 16 play area) and their
    // places.
    public class IngameTestHost : MonoBehaviour
    {
        void LateUpdate()
        {
            if (Time.frameCount % 15 != 0) return;
            string[] shown = FindObjectsOfType<Bullet>().Where(b => Mathf.Abs(b.transform.position.x) <= 4.5f && Mathf.Abs(b.transform.position.y) <= 8f)
                .Select(b => string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00})", b.name, b.transform.position.x, b.transform.position.y)).ToArray();
            if (shown.Length > 0) Debug.Log("bullets: " + string.Join(" ", shown));
        }
    }
}

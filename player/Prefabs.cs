// What the scenes' objects and the prefabs held besides the fields the code names: the inspector's wiring of buttons
// and toggles, and the parts a prefab carried that no field names.
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class Prefabs
    {
        public static void Complete(string p_Source, GameObject p_Root)
        {
            // The deck's display models carry their display script, not the game object's script of their name.
            if (p_Source.StartsWith(SceneBuilders.DeckModels))
            {
                foreach (MonoBehaviour script in p_Root.GetComponents<MonoBehaviour>())
                    if (script.GetType().Name == p_Root.name) Object.DestroyImmediate(script);
            }
            else if (p_Source.StartsWith("Prefab/")) IngameParts(p_Root, p_Source);
            // The floating labels of the shop and the game are panels of their own.
            if ((Has<UIShopSuccessItem>(p_Root) || Has<UIIngameObject>(p_Root)) && !Has<UIPanel>(p_Root))
            {
                p_Root.AddComponent<UIPanel>();
            }
            // Tweens wait until the code plays them.
            foreach (UITweener tween in p_Root.GetComponentsInChildren<UITweener>(true)) tween.enabled = false;
            Inspector.Wire(p_Root);
        }

        // ---- the game's prefabs ----
        // Their parts, keyed by the script each carries (by the pool's folder where the name carries none). A placeholder
        // asked for a script it lacks gets it, wired, and comes back here, so each part is added once.
        static void IngameParts(GameObject p_Root, string p_Source)
        {
            if (p_Source.StartsWith(SceneBuilders.FormationPath)) FormationSlots(p_Root);
            if (p_Source.StartsWith(SceneBuilders.WarpFormationPath) && p_Root.GetComponent<WarpFormation>().GetComponentsInChildren<WarpDummy>(true).Length == 0)
            {
                Collider(p_Root, 9f, 3f);
                string[] enemies = { "Blowfly", "Bug", "Beetle", "Bugking" };
                for (int i = 0; i < 8; i++) Point(p_Root, enemies[i % 4], i * 0.9f - 3.15f, 0f).gameObject.AddComponent<WarpDummy>();
            }
            if (p_Source.StartsWith(SceneBuilders.EffectPath) && !Has<EffectSystem>(p_Root))
            {
                Point(p_Root, "Particle", 0f, 0f).gameObject.AddComponent<ParticleSystem>();
                // The web reaches down from the Bugking to the ship's line.
                if (p_Root.name == "Fx_Spiderweb") Collider(Point(p_Root, "Web", 0f, -3f).gameObject, 1.5f, 6.5f).gameObject.tag = "SpiderWeb";
                p_Root.GetComponent<EffectSystem>();
            }
            if (p_Source.StartsWith(SceneBuilders.UIIngamePath))
            {
                if (p_Root.name == "Label_Score") p_Root.GetComponent<UIIngameScore>();
                if (p_Root.name == "Label_Money") p_Root.GetComponent<UIIngameMoney>();
                p_Root.GetComponent<UIIngameObject>().m_TweenHeight = 1f;
            }
            if (p_Source.StartsWith(SceneBuilders.ItemPath)) Item(p_Root);
            if (Has<UbhBullet>(p_Root) || Has<GallgBullet>(p_Root)) Bullet(p_Root);
            if (p_Source.StartsWith(SceneBuilders.ShotPath)) Shot(p_Root);
            if (Has<Ship>(p_Root)) Ship(p_Root.GetComponent<Ship>());
            if (Has<ShipParts>(p_Root)) Parts(p_Root.GetComponent<ShipParts>());
            if (Has<Assistant_Machine>(p_Root) && p_Root.GetComponent<Assistant_Machine>().m_BulletPoint.Length == 0)
                p_Root.GetComponent<Assistant_Machine>().m_BulletPoint = new[] { Point(p_Root, "m_BulletPoint0", 0f, 0.5f) };
            if (Has<Shield>(p_Root)) Shield(p_Root.GetComponent<Shield>());
            if (Has<Bomb>(p_Root)) Bomb(p_Root.GetComponent<Bomb>());
            if (Has<Enemy>(p_Root)) Enemy(p_Root.GetComponent<Enemy>());
            if (Has<Boss>(p_Root)) Boss(p_Root.GetComponent<Boss>());
        }

        static void Item(GameObject p_Root)
        {
            if (p_Root.name == "Item_Gold_02") p_Root.GetComponent<ItemGold>();
            p_Root.tag = "IngameItem";
            if (Has<BoxCollider>(p_Root)) return;
            Collider(p_Root, 0.6f, 0.6f);
            Point(p_Root, "Renderer", 0f, 0f).gameObject.AddComponent<MeshRenderer>();
        }

        // Uni Bullet Hell's bullet and the game's, on one object, pointing at each other.
        static void Bullet(GameObject p_Root)
        {
            UbhBullet bullet = p_Root.GetComponent<UbhBullet>();
            GallgBullet gallg = p_Root.GetComponent<GallgBullet>();
            if (bullet.m_GallgBullet != gallg) Clear(p_Root, ref bullet.m_GallgBullet);
            if (gallg.m_UbhBullet != bullet) Clear(p_Root, ref gallg.m_UbhBullet);
            bullet.m_GallgBullet = gallg;
            gallg.m_UbhBullet = bullet;
            p_Root.tag = p_Root.name == SceneBuilders.EnemyBullet ? "EnemyBullet" : "PlayerBullet";
            if (!Has<BoxCollider>(p_Root)) Collider(p_Root, 0.2f, 0.5f).gameObject.AddComponent<MeshRenderer>();
        }

        // A shot fires the bullet of its kind: the enemies' aimed shots the enemy bullet, the others the player's.
        static void Shot(GameObject p_Root)
        {
            if (p_Root.name.EndsWith("_Way") && !Has<UbhNwayShot>(p_Root))
            {
                UbhNwayShot way = p_Root.GetComponent<UbhNwayShot>();
                way._BulletNum = 3;
                way._BetweenAngle = 15f;
            }
            // The power item's burst: a bullet upward every tenth of a second while the item lasts.
            if (p_Root.name == "BulletItem_Canon" && !Has<UbhBaseShot>(p_Root))
            {
                UbhLinearShot power = p_Root.GetComponent<UbhLinearShot>();
                power._Angle = 0f;
                power._BulletNum = 50;
                power._BulletSpeed = 20f;
            }
            UbhBaseShot shot = p_Root.GetComponent<UbhBaseShot>();
            UbhLinearLockOnShot lockOn = shot as UbhLinearLockOnShot;
            UbhHomingShot homing = shot as UbhHomingShot;
            if (lockOn != null) Clear(p_Root, ref lockOn._TargetTransform);
            if (homing != null) Clear(p_Root, ref homing._TargetTransform);
            if (shot._BulletPrefab != null && shot._BulletPrefab.name != "_BulletPrefab") return;
            Clear(p_Root, ref shot._BulletPrefab);
            shot._BulletPrefab = Resources.Load<GameObject>(SceneBuilders.BulletPath + (lockOn != null || homing != null ? SceneBuilders.EnemyBullet : "GallgBullet"));
        }

        static void Ship(Ship p_Ship)
        {
            GameObject root = p_Ship.gameObject;
            root.tag = "Player";
            if (!Has<BoxCollider>(root)) Collider(root, 0.8f, 0.8f);
            root.GetComponent<ShipController>();
            root.GetComponent<ShipCollision>();
            Clear(root, ref p_Ship.m_CatchedEnemy);
            if (p_Ship.m_BulletPoint.Length > 0) return;
            Collider(Point(root, "ItemCollision", 0f, 0f).gameObject, 1.6f, 1.6f).gameObject.AddComponent<ShipItemCollision>();
            p_Ship.m_BulletPoint = new[] { Point(root, "m_BulletPoint0", 0f, 0.6f), Point(root, "m_BulletPoint1", -0.3f, 0.4f), Point(root, "m_BulletPoint2", 0.3f, 0.4f) };
            p_Ship.m_PartBulletPoint = new[] { Point(root, "m_PartBulletPoint0", -0.6f, 0.3f), Point(root, "m_PartBulletPoint1", 0.6f, 0.3f) };
            p_Ship.m_PartsPoints = new[] { Point(root, "m_PartsPoints0", -0.6f, 0f), Point(root, "m_PartsPoints1", 0.6f, 0f) };
            p_Ship.m_MainEnginePoints = new[] { Point(root, "m_MainEnginePoints0", 0f, -0.5f).gameObject };
            p_Ship.m_PartsEnginePoints = new[] { Point(root, "m_PartsEnginePoints0", -0.6f, -0.4f).gameObject, Point(root, "m_PartsEnginePoints1", 0.6f, -0.4f).gameObject };
            p_Ship.m_Assitant_MachinePoints = new[] { Point(root, "m_Assitant_MachinePoints0", -1.2f, -0.2f), Point(root, "m_Assitant_MachinePoints1", 1.2f, -0.2f) };
        }

        // The two parts a rescued ship brings, for the ship's two parts points.
        static void Parts(ShipParts p_Parts)
        {
            Clear(p_Parts.gameObject, ref p_Parts.m_MainShip);
            if (p_Parts.m_PartsArr.Length > 0) return;
            p_Parts.m_PartsArr = new PartsData[2];
            for (int i = 0; i < 2; i++)
            {
                Transform part = Point(p_Parts.gameObject, "Parts" + i, i * 1.2f - 0.6f, 0f);
                Point(part.gameObject, "Renderer", 0f, 0f).gameObject.AddComponent<MeshRenderer>();
                p_Parts.m_PartsArr[i] = new PartsData { m_Parts = part.gameObject, m_PartsEffect = Point(part.gameObject, "PartsEffect", 0f, 0f).gameObject };
            }
        }

        // Three layers around the ship, one broken by each hit, and a wing on each side.
        static void Shield(Shield p_Shield)
        {
            GameObject root = p_Shield.gameObject;
            if (p_Shield.m_ShieldCollisionArr.Length > 0) return;
            root.AddComponent<Animator>();
            p_Shield.m_ShieldCollisionArr = new ShieldCollision[3];
            for (int i = 0; i < 3; i++)
            {
                Transform layer = Collider(Point(root, "m_ShieldCollisionArr" + i, 0f, 0f).gameObject, 1.6f + 0.2f * i, 1.6f + 0.2f * i);
                layer.gameObject.tag = "Shield";
                p_Shield.m_ShieldCollisionArr[i] = layer.gameObject.AddComponent<ShieldCollision>();
            }
            p_Shield.m_ShieldWingArr = new ShieldWing[2];
            for (int i = 0; i < 2; i++)
            {
                Transform wing = Collider(Point(root, "m_ShieldWingArr" + i, i == 0 ? -1f : 1f, 0f).gameObject, 0.4f, 0.4f);
                wing.gameObject.tag = "ShieldWing";
                p_Shield.m_ShieldWingArr[i] = wing.gameObject.AddComponent<ShieldWing>();
                p_Shield.m_ShieldWingArr[i].m_IsLeft = i == 0;
            }
        }

        static void Bomb(Bomb p_Bomb)
        {
            GameObject root = p_Bomb.gameObject;
            ExplosionBomb explosion = p_Bomb as ExplosionBomb;
            AllAreaBomb area = p_Bomb as AllAreaBomb;
            if (Has<BoxCollider>(root) || (explosion != null && explosion.m_ExplosionArr.Length > 0)) return;
            // A missile up the middle that bursts over the upper screen.
            if (explosion != null)
            {
                explosion.m_MoveTime = 0.5f;
                explosion.m_BombTime = 1f;
                explosion.m_MovePosArr = new[] { new Vector3(0f, -8f, 0f), new Vector3(0f, 3f, 0f) };
                explosion.m_BombObjArr = new[] { Point(root, "Missile", 0f, 0f).gameObject };
                BombCollisionEnter blast = Collider(Point(root, "Explosion", 0f, 0f).gameObject, 9.5f, 12f).gameObject.AddComponent<BombCollisionEnter>();
                blast.m_ColliderTime = 0.5f;
                explosion.m_ExplosionArr = new[] { blast };
            }
            // A wall sweeping the screen from the bottom to the top.
            if (area != null)
            {
                area.m_BombTime = 1f;
                area.m_MovePosArr = new[] { new Vector3(0f, -9f, 0f), new Vector3(0f, 9f, 0f) };
                Collider(root, 9f, 2f);
            }
            // A beam from the ship to the top of the screen, as long as its particles play.
            if (p_Bomb is LaserBeam)
            {
                Point(root, "Beam", 0f, 0f).gameObject.AddComponent<ParticleSystem>();
                Collider(root, 1.5f, 16f).GetComponent<BoxCollider>().center = new Vector3(0f, 8f, 0f);
            }
        }

        static void Enemy(Enemy p_Enemy)
        {
            GameObject root = p_Enemy.gameObject;
            root.tag = "Enemy";
            if (!Has<BoxCollider>(root))
            {
                Collider(root, 0.8f, 0.8f);
                root.AddComponent<Animator>();
                root.AddComponent<AnimatorController>();
                root.AddComponent<EnemyCollision>();
            }
            if (p_Enemy.m_BulletPoint.Length == 0) p_Enemy.m_BulletPoint = new[] { Point(root, "m_BulletPoint0", 0f, -0.5f) };
            // Its own renderer, not the background's that the scene holds.
            if (p_Enemy.m_Renderer == null || p_Enemy.m_Renderer.transform.root != root.transform)
                p_Enemy.m_Renderer = Point(root, "m_Renderer", 0f, 0f).gameObject.AddComponent<MeshRenderer>();
            Bugking king = p_Enemy as Bugking;
            if (king == null) return;
            Clear(root, ref king.m_CatchedShip);
            king.m_CatchPointYArr = new[] { new Vector3(0f, -1f, 0f), new Vector3(0f, -0.6f, 0f) };
        }

        // A formation's slots, from the formation data, made by the game's own formation tool.
        static void FormationSlots(GameObject p_Root)
        {
            FormationMoving moving = p_Root.GetComponent<FormationMoving>();
            if (moving.m_FormationList.Count > 0) return;
            Formation formation = Point(p_Root, p_Root.name, 0f, 0f).gameObject.AddComponent<Formation>();
            FormationName name = (FormationName)System.Enum.Parse(typeof(FormationName), p_Root.name);
            string data = Resources.Load<TextAsset>("Prefab/Formation/XML/" + p_Root.name).text;
            for (int i = 1; i <= System.Text.RegularExpressions.Regex.Matches(data, "<Formation_Num>").Count; i++)
            {
                FormationObject slot = Point(formation.gameObject, "Slot" + i, 0f, 0f).gameObject.AddComponent<FormationObject>();
                slot.Trans.position = CYNOVIA.Common.Utils.DontDestroySingleton<FormationManager>.instance.GetFormationPos(name, i);
                slot.m_FormationNumber = i;
                formation.m_FormationData = slot;
            }
            formation.CreateFormationObject();
            GameObject made = GameObject.Find("/" + p_Root.name);
            moving.m_FormationList = made.GetComponent<FormationMoving>().m_FormationList;
            foreach (FormationObject slot in moving.m_FormationList) slot.Trans.SetParent(p_Root.transform, true);
            Object.DestroyImmediate(made);
            Object.DestroyImmediate(formation.gameObject);
        }

        static Transform Point(GameObject p_Parent, string p_Name, float p_X, float p_Y)
        {
            GameObject part = new GameObject(p_Name);
            part.transform.SetParent(p_Parent.transform, false);
            part.transform.localPosition = new Vector3(p_X, p_Y, 0f);
            return part.transform;
        }

        static Transform Collider(GameObject p_Object, float p_Width, float p_Height)
        {
            p_Object.AddComponent<BoxCollider>().size = new Vector3(p_Width, p_Height, 1f);
            return p_Object.transform;
        }

        // A reference the prefab left empty: the part the engine made for it inside the prefab goes (a scene object the
        // engine pointed it at stays where it is).
        static void Clear<T>(GameObject p_Root, ref T p_Field) where T : Object
        {
            GameObject made = p_Field as GameObject ?? (p_Field is Component ? ((Component)(Object)p_Field).gameObject : null);
            if (made != null && made != p_Root && made.transform.root == p_Root.transform) Object.DestroyImmediate(made);
            p_Field = null;
        }

        // Asks without the placeholder's answer of adding what is asked for.
        static bool Has<T>(GameObject p_Object)
        {
            return p_Object.GetComponents<T>().Length > 0;
        }
    }
}

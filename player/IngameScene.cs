// IngameScene as the scene held it: the camera over the play area, the background, the game's managers and design
// objects, the in-game UI under its root with the game-over panels and the popups, and the pools with the lists their
// inspectors held. The play area is 9 × 16 world units (the camera's orthographic size 8 on the 720×1280 screen).
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        // The bullet the enemies' shots fire; the player's shots fire the bullet named in the bullet table.
        public const string EnemyBullet = "GallgEnemyBullet";

        static void BuildIngameScene()
        {
            BuildIngameCamera();
            HS_Background background = Root("HS_Background").AddComponent<HS_Background>();
            background.gameObject.AddComponent<MeshRenderer>();
            HS_BackgroundBulletArea area = Root("HS_BackgroundBulletArea").AddComponent<HS_BackgroundBulletArea>();
            area.m_AreaCollider = area.gameObject.AddComponent<BoxCollider>();
            area.m_AreaScale = 2.4f;
            area.m_BulletTagArr = new[] { "PlayerBullet", "EnemyBullet" };
            Root("GallgPlayerDesign").AddComponent<GallgPlayerDesign>();
            Root("GallgEnemyDesign").AddComponent<GallgEnemyDesign>();
            Root("GallgBossDesign").AddComponent<GallgBossDesign>();
            BuildIngameUI();
            BuildIngamePools();
            StageManager stage = Root("StageManager").AddComponent<StageManager>();
            stage.m_privateObjCount = 4;
            Root("InGameItemManager").AddComponent<InGameItemManager>();
            BuildInGameManager(background, area);
            BuildPopupInfo();
        }

        static void BuildIngameCamera()
        {
            GameObject camera = Root("Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>().orthographicSize = 8f;
            camera.AddComponent<UICamera>();
        }

        static void BuildInGameManager(HS_Background p_Background, HS_BackgroundBulletArea p_Area)
        {
            InGameManager manager = Root("InGameManager").AddComponent<InGameManager>();
            manager.m_ScaleToFit = true;
            manager.m_BackgroundArr = new[] { p_Background };
            manager.m_BackgroundBulletArea = p_Area;
            manager.m_ShipStartPoint = Point(manager, "m_ShipStartPoint", 0f, -10f);
            manager.m_AssistantStartPointArr = new[] { Point(manager, "m_AssistantStartPointArr0", -3f, -10f), Point(manager, "m_AssistantStartPointArr1", 3f, -10f) };
            manager.m_WarpFormationStartPoint = Point(manager, "m_WarpFormationStartPoint", 0f, 12f);
            manager.m_BossStartPoint = Point(manager, "m_BossStartPoint", 0f, 12f);
            manager.m_BossIdlePoint = Point(manager, "m_BossIdlePoint", 0f, 4f);
            manager.m_BigBossIdlePoint = Point(manager, "m_BigBossIdlePoint", 0f, 3f);
        }

        static Transform Point(Component p_Owner, string p_Name, float p_X, float p_Y)
        {
            Transform point = Child(p_Owner.gameObject, p_Name).transform;
            point.localPosition = new Vector3(p_X, p_Y, 0f);
            return point;
        }

        // The in-game UI: labels and sprites the code names are filled by the engine; the play/pause buttons, the tweens
        // the code times and the game-over panels' parts are set here.
        static void BuildIngameUI()
        {
            GameObject root = Root("UI Root");
            root.AddComponent<UIRoot>().manualHeight = 1280;
            UiIngameController ui = Child(root, "UiIngameController").AddComponent<UiIngameController>();
            ui.m_UiPlayTypeButtonArr = Objects(ui, "m_UiPlayTypeButtonArr", 2);
            ui.m_PlayTypeButtonArr = new UIButton[2];
            for (int i = 0; i < 2; i++)
            {
                ui.m_PlayTypeButtonArr[i] = ui.m_UiPlayTypeButtonArr[i].AddComponent<UIButton>();
                EventDelegate.Add(ui.m_PlayTypeButtonArr[i].onClick, ui.PlayAndPauseButtonClick);
            }
            ui.m_StageObject = Child(ui.gameObject, "m_StageObject");
            Tween<TweenScale>(Child(ui.m_StageObject, "StageTween"), 1.5f);
            ui.m_BossWarningObject = Child(ui.gameObject, "m_BossWarningObject");
            Tween<TweenAlpha>(Child(ui.m_BossWarningObject, "WarningTween"), 2f);
            ui.m_BossGaugeObject = Child(ui.gameObject, "m_BossGaugeObject");
            Tween<TweenScale>(ui.m_BossGaugeObject, 0.5f);
            ui.m_CountDownTime = 1f;
            ui.m_SwipeDetector = Child(ui.gameObject, "m_SwipeDetector").AddComponent<SwipeDetector>();
            ui.m_SwipeDetector.minSwipeDistY = 3f;
            ui.m_UIIngameOver = Child(root, "m_UIIngameOver").AddComponent<UIIngameOver>();
            ui.m_UIIngameOver.gameObject.AddComponent<Animator>();
            ui.m_UIIngameOver.m_Button_AD = Child(ui.m_UIIngameOver.gameObject, "m_Button_AD").AddComponent<UIButton>();
            ui.m_UIIngameOver.m_Button_AD.gameObject.AddComponent<BoxCollider>();
            ui.m_UIIngameOverPlanet = Child(root, "m_UIIngameOverPlanet").AddComponent<UIIngameOverPlanet>();
            ui.m_UIIngameOverPlanet.gameObject.AddComponent<Animator>();
            ui.m_UIIngameOverPlanet.m_Button_AD = Child(ui.m_UIIngameOverPlanet.gameObject, "m_Button_AD").AddComponent<UIButton>();
            ui.m_UIIngameOverPlanet.m_Button_AD.gameObject.AddComponent<BoxCollider>();
            ui.m_UIIngameOverPlanet.m_RewardItemSpriteArr = Components<UISprite>(ui.m_UIIngameOverPlanet, "m_RewardItemSpriteArr", 3);
            ui.m_UIIngameOverPlanet.m_RewardItemLabelArr = Components<UILabel>(ui.m_UIIngameOverPlanet, "m_RewardItemLabelArr", 3);
            Child(root, "UIPopupPause").AddComponent<UIPopupPause>();
        }

        static void Tween<T>(GameObject p_Object, float p_Duration) where T : UITweener
        {
            T tween = p_Object.AddComponent<T>();
            tween.duration = p_Duration;
            tween.enabled = false;
        }

        public const string ShotPath = "Prefab/Bullet/Shot/";
        public const string BulletPath = "Prefab/Bullet/";
        public const string FormationPath = "Prefab/Formation/";
        public const string WarpFormationPath = "Prefab/WarpFormation/";
        public const string EffectPath = "Prefab/Effect/";
        public const string ItemPath = "Prefab/Item/";
        public const string UIIngamePath = "Prefab/UI/Ingame/";

        static readonly string[] s_Formations = { "Formation01", "Formation02", "Formation03", "Formation04", "Formation05", "Formation06", "Formation07" };

        static void BuildIngamePools()
        {
            Pool<PlayerPoolManager>("Prefab/Player/Ship/", 1);
            More(Pool<BulletPoolManager>(ShotPath, 16, "UbhLinearLockOnShot", "UbhHomingShot"), 1, "BulletItem_Canon");
            Pool<BombPoolManager>("Prefab/Player/Bomb/", 1);
            Pool<BulletObjectPoolManager>(BulletPath, 60, EnemyBullet);
            Pool<EnemyPoolManager>("Prefab/Enemy/", 8, "Blowfly", "Bug", "Beetle", "Bugking");
            Pool<BossPoolManager>("Prefab/Boss/", 1, "Aphrodite", "Scorpion", "Skull");
            Pool<FormationPoolManager>(FormationPath, 1, s_Formations);
            Pool<WarpFormationPoolManager>(WarpFormationPath, 3, s_Formations);
            More(Pool<EffectPoolManager>(EffectPath, 8, "Fx_Explosion_P", "Fx_Explosion_E", "Fx_Explosion_Boss", "Fx_Burst", "Fx_GetItem"), 2, "Fx_Spiderweb");
            More(Pool<IngameItemPoolManager>(ItemPath, 4, "ItemBooste", "ItemBullet", "ItemTimmer", "ItemBox", "ItemBomb", "ItemGold", "ItemRuby"), 20, "Item_Gold_02");
            Pool<UIIngamePoolManager>(UIIngamePath, 10, "Label_Score", "Label_Money");
        }

        // More entries of the pool's list, with another count.
        static void More(Component p_Pool, int p_Count, params string[] p_Names)
        {
            List<object_pool_data> list = (List<object_pool_data>)p_Pool.GetType().GetField("m_object_pool_data_arr").GetValue(p_Pool);
            foreach (string name in p_Names)
            {
                object_pool_data data = new object_pool_data();
                data.SetPoolData(name, p_Count);
                list.Add(data);
            }
        }
    }
}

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
            GameObject warning = Child(ui.m_BossWarningObject, "Warning");
            warning.AddComponent<UISprite>();
            Tween<TweenAlpha>(warning, 2f);
            // The boss's HP bar and its danger sign show with the gauge.
            ui.m_BossGaugeObject = Child(ui.gameObject, "m_BossGaugeObject");
            Tween<TweenScale>(ui.m_BossGaugeObject, 0.5f);
            ui.m_BossGaugeBar = Child(ui.m_BossGaugeObject, "m_BossGaugeBar").AddComponent<UISprite>();
            ui.m_BossDangerSprite = Child(ui.m_BossGaugeObject, "m_BossDangerSprite").AddComponent<UISprite>();
            ui.m_CountDownTime = 1f;
            ui.m_SwipeDetector = Child(ui.gameObject, "m_SwipeDetector").AddComponent<SwipeDetector>();
            ui.m_SwipeDetector.minSwipeDistY = 3f;
            BuildIngameOver(ui, root);
            BuildIngameOverPlanet(ui, root);
            // The pause popup's two buttons, which the inspector wires to its handlers by their names.
            GameObject pause = Child(root, "UIPopupPause");
            pause.AddComponent<UIPopupPause>();
            Child(pause, "OnContinueButtonClick").AddComponent<UISprite>();
            Child(pause, "OnExitButtonClick").AddComponent<UISprite>();
        }

        // The game-over panel: the ad button with its caption, the ruby continue with its price, the exit. The buttons the
        // code names as objects carry their handlers (so a hidden button can't be pressed).
        static void BuildIngameOver(UiIngameController p_Ui, GameObject p_Root)
        {
            UIIngameOver over = Child(p_Root, "m_UIIngameOver").AddComponent<UIIngameOver>();
            p_Ui.m_UIIngameOver = over;
            over.gameObject.AddComponent<Animator>();
            over.m_Button_AD = AdButton(over.gameObject, out over.m_Label_Ads, out over.m_Button_NotAD);
            over.m_Label_ADButton = ButtonLabel(over.m_Button_AD.gameObject, "m_Label_ADButton");
            over.m_Button_Continue_Money = Child(over.gameObject, "OnMoneyContinueButtonClick");
            over.m_Label_MoneyButton = ButtonLabel(over.m_Button_Continue_Money, "m_Label_MoneyButton");
            over.m_Label_RubyCountFront = ButtonLabel(over.m_Button_Continue_Money, "m_Label_RubyCountFront");
            over.m_Label_RubyCountBack = ButtonLabel(over.m_Button_Continue_Money, "m_Label_RubyCountBack");
            over.m_Button_Exit = Child(over.gameObject, "OnExitButtonClick");
            over.m_Label_Exit = ButtonLabel(over.m_Button_Exit, "m_Label_Exit");
        }

        // The planet's result: its rewards, the list, retry and next buttons, and the continues of a failed run.
        static void BuildIngameOverPlanet(UiIngameController p_Ui, GameObject p_Root)
        {
            UIIngameOverPlanet over = Child(p_Root, "m_UIIngameOverPlanet").AddComponent<UIIngameOverPlanet>();
            p_Ui.m_UIIngameOverPlanet = over;
            over.gameObject.AddComponent<Animator>();
            over.m_Button_AD = AdButton(over.gameObject, out over.m_Label_Ads, out over.m_Button_NotAD);
            over.m_Button_Continue_Money = Child(over.gameObject, "OnMoneyContinueButtonClick");
            over.m_Label_RubyCountFront = ButtonLabel(over.m_Button_Continue_Money, "m_Label_RubyCountFront");
            over.m_Label_RubyCountBack = ButtonLabel(over.m_Button_Continue_Money, "m_Label_RubyCountBack");
            over.m_RewardItemSpriteArr = Components<UISprite>(over, "m_RewardItemSpriteArr", 2);
            over.m_RewardItemLabelArr = Components<UILabel>(over, "m_RewardItemLabelArr", 2);
        }

        static UIButton AdButton(GameObject p_Panel, out UILabel p_Caption, out UISprite p_NotAd)
        {
            GameObject button = Child(p_Panel, "m_Button_AD");
            button.AddComponent<BoxCollider>();
            p_Caption = ButtonLabel(button, "m_Label_Ads");
            p_NotAd = Child(button, "m_Button_NotAD").AddComponent<UISprite>();
            return button.AddComponent<UIButton>();
        }

        static UILabel ButtonLabel(GameObject p_Parent, string p_Name)
        {
            return Child(p_Parent, p_Name).AddComponent<UILabel>();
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

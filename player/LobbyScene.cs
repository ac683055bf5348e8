// LobbyScene as the scene held it: the main menu and its six pages, the resources bar, the planets, the popups and the
// lobby's pools. Widgets the code names in fields are filled by the engine; arrays, list templates and tweens are set here.
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        static void BuildLobbyScene()
        {
            BuildCamera();
            GameObject[] pages =
            {
                BuildShop().gameObject, BuildSynthesis().gameObject, BuildDeck().gameObject,
                BuildBattle().gameObject, BuildRank().gameObject, BuildMission().gameObject
            };
            BuildMainMenu(pages);
            Root("UIResources").AddComponent<UIResources>();
            BuildPlanet();
            BuildPopupInfo();
            BuildDeckPopups();
            BuildShopPopups();
            BuildBattlePopups();
            BuildLobbyPools();
        }

        static void BuildCamera()
        {
            GameObject camera = Root("Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
        }

        // The menu toggles open their pages (the scene's toggled objects hide the others).
        static void BuildMainMenu(GameObject[] p_Pages)
        {
            UIMainMenu menu = Root("UIMainMenu").AddComponent<UIMainMenu>();
            menu.m_MainMenuToggleSpriteArr = Components<UISprite>(menu, "m_MainMenuToggleSpriteArr", p_Pages.Length);
            menu.m_BadgeObjectArr = Objects(menu, "m_BadgeObjectArr", p_Pages.Length);
            menu.m_BadgeLabelArr = Components<UILabel>(menu, "m_BadgeLabelArr", p_Pages.Length);
            menu.m_MenuObjects = p_Pages;
            menu.m_MainMenuToggleArr = new ToggleObject[p_Pages.Length];
            for (int i = 0; i < p_Pages.Length; i++)
            {
                ToggleObject toggle = Child(menu.gameObject, "Toggle" + (UIMainMenu.MainMenuType)i).AddComponent<ToggleObject>();
                toggle.m_Toggle = Toggle(toggle, 1, i == (int)UIMainMenu.MainMenuType.Battle);
                toggle.m_ReflashObject = p_Pages[i];
                EventDelegate.Add(toggle.m_Toggle.onChange, menu.OnChangedToggle);
                toggle.gameObject.AddComponent<UIToggledObjects>().activate.Add(p_Pages[i]);
                menu.m_MainMenuToggleArr[i] = toggle;
            }
        }

        static UIToggle Toggle(Component p_Owner, int p_Group, bool p_Value)
        {
            UIToggle toggle = p_Owner.gameObject.AddComponent<UIToggle>();
            toggle.group = p_Group;
            toggle.value = p_Value;
            return toggle;
        }

        static UIToggle[] Toggles(Component p_Owner, string p_Name, int p_Count, int p_Group)
        {
            UIToggle[] toggles = Components<UIToggle>(p_Owner, p_Name, p_Count);
            for (int i = 0; i < p_Count; i++)
            {
                toggles[i].group = p_Group;
                toggles[i].value = i == 0;
            }
            return toggles;
        }

        // A list: the panel with its item template (inactive, as a prefab is) carrying the item's script.
        static UIDraggablePanel2 List<TItem>(GameObject p_Panel) where TItem : Component
        {
            UIDraggablePanel2 panel = p_Panel.AddComponent<UIDraggablePanel2>();
            GameObject template = Child(p_Panel, typeof(TItem).Name);
            template.SetActive(false);
            template.AddComponent<TItem>();
            panel.ItemTemplate = template;
            return panel;
        }

        static TScroll Scroll<TScroll, TItem>(Component p_Owner, string p_Name) where TScroll : Component where TItem : Component
        {
            GameObject panel = Child(p_Owner.gameObject, p_Name);
            List<TItem>(panel);
            return panel.AddComponent<TScroll>();
        }

        static T[] Tweens<T>(Component p_Owner, string p_Name, int p_Count) where T : UITweener
        {
            T[] tweens = Components<T>(p_Owner, p_Name, p_Count);
            foreach (T tween in tweens) tween.enabled = false;
            return tweens;
        }

        // A pool as the inspector held it: its resource folder and, for each object it holds, the name and the count.
        static T Pool<T>(string p_Path, int p_Count, params string[] p_Names) where T : Component
        {
            T pool = Root(typeof(T).Name).AddComponent<T>();
            pool.GetType().GetField("m_resource_path").SetValue(pool, p_Path);
            List<object_pool_data> list = (List<object_pool_data>)pool.GetType().GetField("m_object_pool_data_arr").GetValue(pool);
            foreach (string name in p_Names)
            {
                object_pool_data data = new object_pool_data();
                data.SetPoolData(name, p_Count);
                list.Add(data);
            }
            return pool;
        }

        public const string DeckModels = "Prefab/UI/Deck/";

        static void BuildLobbyPools()
        {
            Pool<UILobbyPoolManager>("Prefab/UI/", 3, "Label_BuySuccess");
            Pool<UILobbyEffectPoolManager>("Prefab/UI/Effect/", 2, "Fx_BuyGold", "Fx_BuyRuby", "Fx_BuyEnergy");
            Pool<UIDeckShipPoolManager>(DeckModels, 1, "Nor_Canon");
            Pool<UIDeckWingPoolManager>(DeckModels, 2, "Assistant_Canon");
            Pool<UIDeckHelperPoolManager>(DeckModels, 1, "Helper_UnaOne", "Helper_BissoTwo", "Helper_TerraThree");
        }
    }
}

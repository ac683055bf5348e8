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
            BuildLobbyPopups();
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

        static UIBattle BuildBattle()
        {
            UIBattle battle = Root("UIBattle").AddComponent<UIBattle>();
            battle.m_PresentBoxObjectArr = Objects(battle, "m_PresentBoxObjectArr", 2);
            battle.m_PresentBoxOpenEffectArr = Components<UISprite>(battle, "m_PresentBoxOpenEffectArr", 2);
            battle.m_PresentBoxOpenEffectTweenArr = Tweens<TweenScale>(battle, "m_PresentBoxOpenEffectTweenArr", 2);
            battle.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(battle, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            battle.m_FreeObjLabelArr = Components<UILabel>(battle, "m_FreeObjLabelArr", 3);
            battle.m_BoosterItemArr = Components<UISprite>(battle, "m_BoosterItemArr", 3);
            battle.m_BoosterLabelArr = Components<UILabel>(battle, "m_BoosterLabelArr", 3);
            battle.m_NoticeBadgeObject = Child(battle.gameObject, "m_NoticeBadgeObject");
            battle.m_NoticeBadgeTweener = battle.m_NoticeBadgeObject.AddComponent<TweenScale>();
            battle.m_HelpBadgeObject = Child(battle.gameObject, "m_HelpBadgeObject");
            battle.m_HelpBadgeTweener = battle.m_HelpBadgeObject.AddComponent<TweenScale>();
            battle.m_HalloOfFameScrollView = List<HallofFameItem>(Child(battle.gameObject, "m_HalloOfFameScrollView"));
            return battle;
        }

        static UIDeck BuildDeck()
        {
            UIDeck deck = Root("UIDeck").AddComponent<UIDeck>();
            deck.m_BattleDeckToggleArr = Toggles(deck, "m_BattleDeckToggleArr", 3, 2);
            deck.m_DeckItemToggleArr = Toggles(deck, "m_DeckItemToggleArr", 6, 3);
            deck.m_DeckInvenScrollArr = new UIDeckInvenScroll[]
            {
                Scroll<UIDeckShipScroll, DeckShipItem>(deck, "UIDeckShipScroll"),
                Scroll<UIDeckWingScroll, DeckWingItem>(deck, "UIDeckWingScroll"),
                Scroll<UIDeckHelperScroll, DeckHelperItem>(deck, "UIDeckHelperScroll"),
                Scroll<UIDeckInvenETCScroll, DeckInvenETCItem>(deck, "UIDeckInvenETCScroll")
            };
            deck.m_DeckBadgeObjectArr = Objects(deck, "m_DeckBadgeObjectArr", 2);
            deck.m_DeckSortObject = Objects(deck, "m_DeckSortObject", 2);
            return deck;
        }

        static UIShop BuildShop()
        {
            UIShop shop = Root("UIShop").AddComponent<UIShop>();
            shop.m_ShopGalaxyToggleArr = Toggles(shop, "m_ShopGalaxyToggleArr", 4, 4);
            UIShopETCScroll etc = Scroll<UIShopETCScroll, Galaxy_ETCItem>(shop, "UIShopETCScroll");
            shop.m_ShopGalaxyScroll = new UIShopGalaxyScroll[]
            {
                Scroll<UIShopShipScroll, Galaxy_ShipItem>(shop, "UIShopShipScroll"),
                Scroll<UIShopWingScroll, Galaxy_WingItem>(shop, "UIShopWingScroll"),
                Scroll<UIShopHelperScroll, Galaxy_HelperItem>(shop, "UIShopHelperScroll"),
                etc
            };
            shop.m_ShopMoneyToggleArr = Toggles(shop, "m_ShopMoneyToggleArr", 4, 5);
            shop.m_ShopMoneyScroll = new UIShopGalaxyScroll[]
            {
                Scroll<UIShopChipScroll, Chip_Item>(shop, "UIShopChipScroll"),
                etc,
                Scroll<UIShopGoldScroll, Gold_Item>(shop, "UIShopGoldScroll"),
                Scroll<UIShopCashScroll, Cash_Item>(shop, "UIShopCashScroll")
            };
            return shop;
        }

        static UISynthesis BuildSynthesis()
        {
            UISynthesis synthesis = Root("UISynthesis").AddComponent<UISynthesis>();
            synthesis.m_SelectedItemArr = Components<UITuningSelectedItem>(synthesis, "m_SelectedItemArr", 4);
            synthesis.m_FighterScrollList = List<UITuningShipItem>(Child(synthesis.gameObject, "m_FighterScrollList"));
            synthesis.m_WingScrollList = List<UITuningWingItem>(Child(synthesis.gameObject, "m_WingScrollList"));
            return synthesis;
        }

        static UIMission BuildMission()
        {
            UIMission mission = Root("UIMission").AddComponent<UIMission>();
            mission.m_MissionDateType = MissionType.DAY;
            mission.m_MissionToggleArr = Toggles(mission, "m_MissionToggleArr", 3, 6);
            mission.m_MissionScroll = Scroll<UIMissionScroll, MissionItem>(mission, "m_MissionScroll");
            mission.m_MissionCompleteArr = Objects(mission, "m_MissionCompleteArr", 2);
            mission.m_PresentBoxArr = Objects(mission, "m_PresentBoxArr", 2);
            mission.m_PresentBoxOpenEffectArr = Components<UISprite>(mission, "m_PresentBoxOpenEffectArr", 2);
            mission.m_PresentBoxOpenEffectTweenArr = Tweens<TweenScale>(mission, "m_PresentBoxOpenEffectTweenArr", 2);
            mission.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(mission, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            mission.m_DateBadgeObjectArr = Objects(mission, "m_DateBadgeObjectArr", 3);
            return mission;
        }

        static UIRank BuildRank()
        {
            UIRank rank = Root("UIRank").AddComponent<UIRank>();
            rank.m_ModeToggleArr = Toggles(rank, "m_ModeToggleArr", 2, 7);
            rank.m_StoryModeRankToggleArr = Toggles(rank, "m_StoryModeRankToggleArr", 3, 8);
            rank.m_BossModeRankToggleArr = Toggles(rank, "m_BossModeRankToggleArr", 3, 9);
            rank.m_StoryModeRankScroll = Scroll<UIStoryRankScroll, RankItem>(rank, "m_StoryModeRankScroll");
            rank.m_BossModeRankScroll = Scroll<UIBossRankScroll, RankItem>(rank, "m_BossModeRankScroll");
            rank.m_MyBadgeSpriteArr = Components<UISprite>(rank, "m_MyBadgeSpriteArr", 3);
            rank.m_ModeBadgeObjectArr = Objects(rank, "m_ModeBadgeObjectArr", 2);
            rank.m_PresentBoxOpenEffectArr = Components<UISprite>(rank, "m_PresentBoxOpenEffectArr", 2);
            rank.m_PresentBoxOpenEffectTweenArr = Tweens<TweenScale>(rank, "m_PresentBoxOpenEffectTweenArr", 2);
            rank.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(rank, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            rank.m_DateStoryModeBadgeObjectArr = Objects(rank, "m_DateStoryModeBadgeObjectArr", 3);
            rank.m_DateBossModeBadgeObjectArr = Objects(rank, "m_DateBossModeBadgeObjectArr", 3);
            return rank;
        }

        static void BuildPlanet()
        {
            UIPlanet planet = Root("UIPlanet").AddComponent<UIPlanet>();
            GameObject scroll = Child(planet.gameObject, "m_ScrollView");
            planet.m_ScrollView = scroll.AddComponent<UIScrollView>();
            scroll.AddComponent<UIPanel>();
            planet.m_PlanetItemArr = Components<UIPlanetItem>(scroll.GetComponent<UIScrollView>(), "UIPlanetItem", 3);
        }

        static void BuildLobbyPopups()
        {
            BuildPopupInfo();
            UIPopupSetting setting = Root("UIPopupSetting").AddComponent<UIPopupSetting>();
            setting.m_MusicToggleArr = Toggles(setting, "m_MusicToggleArr", 2, 10);
            setting.m_SfxToggleArr = Toggles(setting, "m_SfxToggleArr", 2, 11);
            Root("UIPopupMachineInfo").AddComponent<UIPopupMachineInfo>();
            Root("UIPopupWingInfo").AddComponent<UIPopupWingInfo>();
            Root("UIPopupHelperInfo").AddComponent<UIPopupHelperInfo>();
            Root("UIPopupBuyInfo").AddComponent<UIPopupBuyInfo>();
            Root("UIPopupMoneyInfo").AddComponent<UIPopupMoneyInfo>();
            UIPopupSingleInputField input = Root("UIPopupSingleInputField").AddComponent<UIPopupSingleInputField>();
            input.m_UserNameInput = Child(input.gameObject, "m_UserNameInput").AddComponent<UIInput>();
            input.m_InputLabel = Child(input.m_UserNameInput.gameObject, "m_InputLabel").AddComponent<UILabel>();
            input.m_UserNameInput.label = input.m_InputLabel;
            UIPopupHallofFameInputField fame = Root("UIPopupHallofFameInputField").AddComponent<UIPopupHallofFameInputField>();
            fame.m_HallofFameInput = Child(fame.gameObject, "m_HallofFameInput").AddComponent<UIInput>();
            fame.m_InputLabel = Child(fame.m_HallofFameInput.gameObject, "m_InputLabel").AddComponent<UILabel>();
            fame.m_HallofFameInput.label = fame.m_InputLabel;
            UIPopupReward reward = Root("UIPopupReward").AddComponent<UIPopupReward>();
            reward.m_RewardBoxItemArr = Components<UIRewardBoxItem>(reward, "m_RewardBoxItemArr", 3);
            reward.m_RewardBoxEffectArr = Components<UISprite>(reward, "m_RewardBoxEffectArr", 2);
            reward.m_RewardBoxEffectTweenArr = Tweens<TweenScale>(reward, "m_RewardBoxEffectTweenArr", 2);
            reward.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(reward, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            UIPopupPlanet planet = Root("UIPopupPlanet").AddComponent<UIPopupPlanet>();
            planet.m_RewardItemSpriteArr = Components<UISprite>(planet, "m_RewardItemSpriteArr", 3);
            planet.m_RewardItemLabelArr = Components<UILabel>(planet, "m_RewardItemLabelArr", 3);
            UIPopupPlanetShop planetShop = Root("UIPopupPlanetShop").AddComponent<UIPopupPlanetShop>();
            planetShop.m_PlanetShopScroll = Scroll<UIShopEnergyScroll, Energy_Item>(planetShop, "m_PlanetShopScroll");
            planetShop.m_BoosterShopScroll = Scroll<UIShopBoosterScroll, Booster_Item>(planetShop, "m_BoosterShopScroll");
            UIPopupFriend friend = Root("UIPopupFriend").AddComponent<UIPopupFriend>();
            friend.m_FriendScroll = List<FriendItem>(Child(friend.gameObject, "m_FriendScroll"));
            Root("UIPopupQuit").AddComponent<UIPopupQuit>();
            Root("UIPopupNotice").AddComponent<UIPopupNotice>();
            UIPopupHelp help = Root("UIPopupHelp").AddComponent<UIPopupHelp>();
            help.m_HelpTextureArr = new Texture2D[] { new Texture2D(720, 1280), new Texture2D(720, 1280), new Texture2D(720, 1280) };
            Root("UIPopupLevelUp").AddComponent<UIPopupLevelUp>();
            UIPopupSynthesis synthesis = Root("UIPopupSynthesis").AddComponent<UIPopupSynthesis>();
            synthesis.m_SpriteMarchineArr = Components<UISprite>(synthesis, "m_SpriteMarchineArr", 2);
            Root("UIPopupRankBadge").AddComponent<UIPopupRankBadge>();
            Root("UIPopupCredits").AddComponent<UIPopupCredits>();
            UIPopupTicket ticket = Root("UIPopupTicket").AddComponent<UIPopupTicket>();
            ticket.m_TicketScroll = List<TicketPopupItem>(Child(ticket.gameObject, "m_TicketScroll"));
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

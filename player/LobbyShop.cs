// LobbyScene: the shop and mission pages and their popups.
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        static UIShop BuildShop()
        {
            UIShop shop = Root("UIShop").AddComponent<UIShop>();
            shop.m_ShopGalaxyToggleArr = Toggles(shop, "m_ShopGalaxyToggleArr", 4, 4);
            shop.m_ShopGalaxyScroll = new UIShopGalaxyScroll[]
            {
                Cards<UIShopShipScroll, Galaxy_ShipItem>(shop, "UIShopShipScroll"),
                Cards<UIShopWingScroll, Galaxy_WingItem>(shop, "UIShopWingScroll"),
                Scroll<UIShopHelperScroll, Galaxy_HelperItem>(shop, "UIShopHelperScroll"),
                EtcScroll(shop, "UIShopShieldScroll", ShopETCType.Shield)
            };
            // The money tabs in UIShop.ShopMoneyType's order (nitro, bomb, gold, ruby), then the chips.
            shop.m_ShopMoneyToggleArr = Toggles(shop, "m_ShopMoneyToggleArr", 5, 5);
            shop.m_ShopMoneyScroll = new UIShopGalaxyScroll[]
            {
                EtcScroll(shop, "UIShopNitroScroll", ShopETCType.Nitro),
                EtcScroll(shop, "UIShopBombScroll", ShopETCType.Bomb),
                Scroll<UIShopGoldScroll, Gold_Item>(shop, "UIShopGoldScroll"),
                Scroll<UIShopCashScroll, Cash_Item>(shop, "UIShopCashScroll"),
                Scroll<UIShopChipScroll, Chip_Item>(shop, "UIShopChipScroll")
            };
            Tabs(shop.m_ShopGalaxyToggleArr, shop.m_ShopGalaxyScroll);
            Tabs(shop.m_ShopMoneyToggleArr, shop.m_ShopMoneyScroll);
            Button(shop, "m_ShopGalaxyChangeButton", shop.OnNextItemChangeButtonClick);
            return shop;
        }

        // The fighter and wing cards play their flip animation when the offers change.
        static TScroll Cards<TScroll, TItem>(Component p_Owner, string p_Name) where TScroll : Component where TItem : Component
        {
            TScroll scroll = Scroll<TScroll, TItem>(p_Owner, p_Name);
            scroll.GetComponent<UIDraggablePanel2>().ItemTemplate.AddComponent<Animation>();
            return scroll;
        }

        static UIShopETCScroll EtcScroll(Component p_Owner, string p_Name, ShopETCType p_Type)
        {
            UIShopETCScroll scroll = Scroll<UIShopETCScroll, Galaxy_ETCItem>(p_Owner, p_Name);
            scroll.m_ShopETCType = p_Type;
            return scroll;
        }

        // Each tab toggle shows its own list.
        static void Tabs(UIToggle[] p_Toggles, Component[] p_Pages)
        {
            for (int i = 0; i < p_Toggles.Length; i++) p_Toggles[i].gameObject.AddComponent<UIToggledObjects>().activate.Add(p_Pages[i].gameObject);
        }

        static UIMission BuildMission()
        {
            UIMission mission = Root("UIMission").AddComponent<UIMission>();
            mission.m_MissionDateType = MissionType.DAY;
            mission.m_MissionToggleArr = Toggles(mission, "m_MissionToggleArr", 3, 6);
            mission.m_MissionScroll = Scroll<UIMissionScroll, MissionItem>(mission, "m_MissionScroll");
            MissionItem item = mission.m_MissionScroll.GetComponent<UIDraggablePanel2>().ItemTemplate.GetComponent<MissionItem>();
            item.m_CompleteBox = Child(item.gameObject, "m_CompleteBox");
            item.m_CompleteBox.AddComponent<TweenScale>().enabled = false;
            mission.m_MissionCompleteArr = Objects(mission, "m_MissionCompleteArr", 2);
            // The box is pressed while it waits to be opened.
            mission.m_PresentBoxArr = Objects(mission, "m_PresentBoxArr", 2);
            mission.m_PresentButton = Child(mission.m_PresentBoxArr[1], "m_PresentButton").AddComponent<UIButton>();
            EventDelegate.Add(mission.m_PresentButton.onClick, mission.OnMissionPresentBoxClick);
            mission.m_PresentBoxOpenEffectArr = Components<UISprite>(mission, "m_PresentBoxOpenEffectArr", 2);
            mission.m_PresentBoxOpenEffectTweenArr = Tweens<TweenScale>(mission, "m_PresentBoxOpenEffectTweenArr", 2);
            mission.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(mission, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            mission.m_DateBadgeObjectArr = Objects(mission, "m_DateBadgeObjectArr", 3);
            return mission;
        }

        static void BuildShopPopups()
        {
            Root("UIPopupBuyInfo").AddComponent<UIPopupBuyInfo>();
            Root("UIPopupMoneyInfo").AddComponent<UIPopupMoneyInfo>();
            UIPopupReward reward = Root("UIPopupReward").AddComponent<UIPopupReward>();
            reward.m_RewardBoxOpen = Child(reward.gameObject, "m_RewardBoxOpen");
            reward.m_RewardBoxOpen.AddComponent<UISpriteAnimation>().framesPerSecond = 10;
            reward.m_RewardBoxItemArr = Components<UIRewardBoxItem>(reward, "m_RewardBoxItemArr", 3);
            foreach (UIRewardBoxItem item in reward.m_RewardBoxItemArr) item.m_TweenPos = item.gameObject.AddComponent<TweenPosition>();
            reward.m_RewardBoxEffectArr = Components<UISprite>(reward, "m_RewardBoxEffectArr", 2);
            reward.m_RewardBoxEffectTweenArr = Tweens<TweenScale>(reward, "m_RewardBoxEffectTweenArr", 2);
            reward.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(reward, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            UIPopupPlanetShop planetShop = Root("UIPopupPlanetShop").AddComponent<UIPopupPlanetShop>();
            planetShop.m_PlanetShopScroll = Scroll<UIShopEnergyScroll, Energy_Item>(planetShop, "m_PlanetShopScroll");
            planetShop.m_BoosterShopScroll = Scroll<UIShopBoosterScroll, Booster_Item>(planetShop, "m_BoosterShopScroll");
        }
    }
}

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

        static void BuildShopPopups()
        {
            Root("UIPopupBuyInfo").AddComponent<UIPopupBuyInfo>();
            Root("UIPopupMoneyInfo").AddComponent<UIPopupMoneyInfo>();
            UIPopupReward reward = Root("UIPopupReward").AddComponent<UIPopupReward>();
            reward.m_RewardBoxItemArr = Components<UIRewardBoxItem>(reward, "m_RewardBoxItemArr", 3);
            reward.m_RewardBoxEffectArr = Components<UISprite>(reward, "m_RewardBoxEffectArr", 2);
            reward.m_RewardBoxEffectTweenArr = Tweens<TweenScale>(reward, "m_RewardBoxEffectTweenArr", 2);
            reward.m_PresentBoxOpenEffectTweenAlphaArr = Tweens<TweenAlpha>(reward, "m_PresentBoxOpenEffectTweenAlphaArr", 2);
            UIPopupPlanetShop planetShop = Root("UIPopupPlanetShop").AddComponent<UIPopupPlanetShop>();
            planetShop.m_PlanetShopScroll = Scroll<UIShopEnergyScroll, Energy_Item>(planetShop, "m_PlanetShopScroll");
            planetShop.m_BoosterShopScroll = Scroll<UIShopBoosterScroll, Booster_Item>(planetShop, "m_BoosterShopScroll");
        }
    }
}

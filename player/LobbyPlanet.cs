// LobbyScene: the planets and their popups.
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        static void BuildPlanet()
        {
            UIPlanet planet = Root("UIPlanet").AddComponent<UIPlanet>();
            GameObject scroll = Child(planet.gameObject, "m_ScrollView");
            planet.m_ScrollView = scroll.AddComponent<UIScrollView>();
            scroll.AddComponent<UIPanel>();
            planet.m_PlanetItemArr = Components<UIPlanetItem>(scroll.GetComponent<UIScrollView>(), "UIPlanetItem", 3);
            // An open planet pulses.
            foreach (UIPlanetItem item in planet.m_PlanetItemArr) Tween<TweenScale>(item.gameObject, 1f);
            UIPopupPlanet popup = Root("UIPopupPlanet").AddComponent<UIPopupPlanet>();
            popup.m_RewardItemSpriteArr = Components<UISprite>(popup, "m_RewardItemSpriteArr", 2);
            popup.m_RewardItemLabelArr = Components<UILabel>(popup, "m_RewardItemLabelArr", 2);
        }
    }
}

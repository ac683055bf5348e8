// LobbyScene: the deck and synthesis pages and their popups.
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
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

        static UISynthesis BuildSynthesis()
        {
            UISynthesis synthesis = Root("UISynthesis").AddComponent<UISynthesis>();
            synthesis.m_SelectedItemArr = Components<UITuningSelectedItem>(synthesis, "m_SelectedItemArr", 4);
            synthesis.m_FighterScrollList = List<UITuningShipItem>(Child(synthesis.gameObject, "m_FighterScrollList"));
            synthesis.m_WingScrollList = List<UITuningWingItem>(Child(synthesis.gameObject, "m_WingScrollList"));
            return synthesis;
        }

        static void BuildDeckPopups()
        {
            Root("UIPopupMachineInfo").AddComponent<UIPopupMachineInfo>();
            Root("UIPopupWingInfo").AddComponent<UIPopupWingInfo>();
            Root("UIPopupHelperInfo").AddComponent<UIPopupHelperInfo>();
            Root("UIPopupLevelUp").AddComponent<UIPopupLevelUp>();
            UIPopupSynthesis synthesis = Root("UIPopupSynthesis").AddComponent<UIPopupSynthesis>();
            synthesis.m_SpriteMarchineArr = Components<UISprite>(synthesis, "m_SpriteMarchineArr", 2);
            UIPopupTicket ticket = Root("UIPopupTicket").AddComponent<UIPopupTicket>();
            ticket.m_TicketScroll = List<TicketPopupItem>(Child(ticket.gameObject, "m_TicketScroll"));
        }
    }
}

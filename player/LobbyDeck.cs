// LobbyScene: the deck and synthesis pages and their popups.
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class SceneBuilders
    {
        // The deck: battle decks 1-3 (the page shows the stored one), the lists of fighters, wings, helpers and items,
        // the equipped slots, the 3D view with its own camera, and the two sort bars (machines, items).
        static UIDeck BuildDeck()
        {
            UIDeck deck = Root("UIDeck").AddComponent<UIDeck>();
            deck.m_BattleDeckToggleArr = Toggles(deck, "m_BattleDeckToggleArr", 3, 2);
            foreach (UIToggle toggle in deck.m_BattleDeckToggleArr) toggle.value = false;
            UIDeckSort machineSort = Child(deck.gameObject, "UIDeckSortMachine").AddComponent<UIDeckSort>();
            UIDeckSort etcSort = Child(deck.gameObject, "UIDeckSortETC").AddComponent<UIDeckSort>();
            etcSort.m_UIDeckSortType = UIDeckSort.UIDectSortType.ETC;
            deck.m_DeckSortObject = new GameObject[] { machineSort.gameObject, etcSort.gameObject };
            deck.m_DeckInvenScrollArr = new UIDeckInvenScroll[]
            {
                Scroll<UIDeckShipScroll, DeckShipItem>(deck, "UIDeckShipScroll"),
                Scroll<UIDeckWingScroll, DeckWingItem>(deck, "UIDeckWingScroll"),
                Scroll<UIDeckHelperScroll, DeckHelperItem>(deck, "UIDeckHelperScroll"),
                Scroll<UIDeckInvenETCScroll, DeckInvenETCItem>(deck, "UIDeckInvenETCScroll")
            };
            for (int i = 0; i < deck.m_DeckInvenScrollArr.Length; i++) deck.m_DeckInvenScrollArr[i].m_DectSort = i < 3 ? machineSort : etcSort;
            foreach (UIDeckInvenScroll scroll in deck.m_DeckInvenScrollArr) MachineButtons(scroll.GetComponent<UIDraggablePanel2>().ItemTemplate);
            // The list tabs (wired here: OnChangedDecInvenToggle names no field): each shows its own list, then fills it.
            deck.m_DeckItemToggleArr = Toggles(deck, "m_DeckItemToggleArr", 4, 3);
            for (int i = 0; i < deck.m_DeckItemToggleArr.Length; i++)
            {
                UIToggledObjects shown = deck.m_DeckItemToggleArr[i].gameObject.AddComponent<UIToggledObjects>();
                shown.activate.Add(deck.m_DeckInvenScrollArr[i].gameObject);
                EventDelegate.Add(deck.m_DeckItemToggleArr[i].onChange, shown.Toggle);
                EventDelegate.Add(deck.m_DeckItemToggleArr[i].onChange, deck.OnChangedDecInvenToggle);
            }
            deck.m_DeckBadgeObjectArr = Objects(deck, "m_DeckBadgeObjectArr", 2);
            deck.m_DeckInventory = BuildDeckInventory(deck);
            deck.m_DeckObjects = Child(deck.gameObject, "m_DeckObjects").AddComponent<DeckObjects>();
            deck.m_DeckObjects.m_UIDeck3DCamera = Child(deck.m_DeckObjects.gameObject, "m_UIDeck3DCamera").AddComponent<Camera>();
            deck.m_DeckObjects.m_WingPoints = Objects(deck.m_DeckObjects, "m_WingPoints", 2).Select(x => x.transform).ToArray();
            deck.m_DeckObjects.m_PreviewButtonObject = Child(deck.m_DeckObjects.gameObject, "OnPreViewButtonClick");
            Nest(deck.m_DeckObjects, "m_PreviewButtonObject", "m_PreviewLabel");
            return deck;
        }

        // The equipped slots: a fighter, two wing pictures, a helper, a bomb, a shield and a nitro.
        static UIDeckInventory BuildDeckInventory(UIDeck p_Deck)
        {
            UIDeckInventory inventory = Child(p_Deck.gameObject, "m_DeckInventory").AddComponent<UIDeckInventory>();
            inventory.m_DeckShipInvenItem = Slot<DeckShipInvenItem>(inventory, "m_DeckShipInvenItem", ItemType.SHIP);
            inventory.m_DeckWingInvenItem = Slot<DeckWingInvenItem>(inventory, "m_DeckWingInvenItem", ItemType.WING);
            inventory.m_DeckWingInvenItem.m_ItemSprites = Components<UISprite>(inventory.m_DeckWingInvenItem, "m_ItemSprites", 2);
            inventory.m_DeckWingInvenItem.m_ItemShadowSprites = Components<UISprite>(inventory.m_DeckWingInvenItem, "m_ItemShadowSprites", 2);
            inventory.m_DeckHelperInvenItem = Slot<DeckHelperInvenItem>(inventory, "m_DeckHelperInvenItem", ItemType.HELPER);
            inventory.m_DeckBombInvenItem = Slot<DeckBombInvenItem>(inventory, "m_DeckBombInvenItem", ItemType.BOMB);
            inventory.m_DeckSheildInvenItem = Slot<DeckShieldInvenItem>(inventory, "m_DeckSheildInvenItem", ItemType.SHIELD);
            inventory.m_DeckNitroInvenItem = Slot<DeckNitroInvenItem>(inventory, "m_DeckNitroInvenItem", ItemType.NITRO);
            return inventory;
        }

        static T Slot<T>(Component p_Owner, string p_Name, ItemType p_Type) where T : DeckInventoryItem
        {
            T slot = Child(p_Owner.gameObject, p_Name).AddComponent<T>();
            slot.m_ItemType = p_Type;
            return slot;
        }

        // A card's "in use" mark; a machine card's gauge, and its buttons: the objects its code shows and hides, named
        // after their handlers, each with its label.
        static void MachineButtons(GameObject p_Template)
        {
            DeckInvenETCItem etc = p_Template.GetComponent<DeckInvenETCItem>();
            if (etc != null) Nest(etc, "m_Use_Object", "m_Use_Mark");
            DeckInvenItem item = p_Template.GetComponent<DeckInvenItem>();
            if (item == null) return;
            Nest(item, "m_DeckUseObject", "m_DeckUseMark");
            item.m_DeckInfoButton = Child(p_Template, "OnInfoButtonClick");
            Nest(item, "m_DeckInfoButton", "m_DeckInfoLabel");
            DeckHelperItem helper = item as DeckHelperItem;
            if (helper != null)
            {
                // A trial helper's buy button, with its label, opens the helper's info popup as the info button does.
                Nest(helper, "m_FreeButtonObject", "m_DeckUpgradeLabel");
                foreach (GameObject button in new[] { helper.m_DeckInfoButton, helper.m_FreeButtonObject })
                    EventDelegate.Add(button.AddComponent<UIButton>().onClick, helper.OnInfoButtonClick);
            }
            if (!(item is DeckShipItem) && !(item is DeckWingItem)) return;
            Set(item, "m_DeckUpgradeButton", Child(p_Template, "OnDeckUpgradeButtonClick"));
            Nest(item, "m_DeckUpgradeButton", "m_DeckUpgradeLabel");
            Set(item, "m_DeckMaxLevelRewardButton", Child(p_Template, "OnDeckMaxLevelRewardButtonClick"));
            Nest(item, "m_GaugeObject", "m_DeckGaugeBarSprite", "m_GaugeCurLabel", "m_GaugeMaxLabel");
            Nest(item, "m_MaxLevelObject", "m_MaxLevelMark");
            Nest(item, "m_TrialVersionObject", "m_TrialVersionMark");
        }

        // Widgets inside an object of the owner's field (made when unset): each named field gets a child of its type;
        // a name that is no field is a plain mark (a sprite) shown with the object.
        static void Nest(Component p_Owner, string p_Parent, params string[] p_Fields)
        {
            GameObject parent = (GameObject)p_Owner.GetType().GetField(p_Parent).GetValue(p_Owner);
            if (parent == null) Set(p_Owner, p_Parent, parent = Child(p_Owner.gameObject, p_Parent));
            foreach (string name in p_Fields)
            {
                FieldInfo field = p_Owner.GetType().GetField(name);
                GameObject child = Child(parent, name);
                if (field == null) child.AddComponent<UISprite>();
                else field.SetValue(p_Owner, field.FieldType == typeof(GameObject) ? (object)child : child.AddComponent(field.FieldType));
            }
        }

        static void Set(Component p_Owner, string p_Field, object p_Value)
        {
            p_Owner.GetType().GetField(p_Field).SetValue(p_Owner, p_Value);
        }

        // A field button that the prefab wired to a handler of another name.
        static void Button(Component p_Owner, string p_Field, EventDelegate.Callback p_Handler)
        {
            UIButton button = Child(p_Owner.gameObject, p_Field).AddComponent<UIButton>();
            Set(p_Owner, p_Field, button);
            EventDelegate.Add(button.onClick, p_Handler);
        }

        // Synthesis: the fighter and wing tabs, the start button, the four slots (Normal to Legend), the lists of
        // machines at their top level, and the tuning button shown once all four are chosen.
        static UISynthesis BuildSynthesis()
        {
            UISynthesis synthesis = Root("UISynthesis").AddComponent<UISynthesis>();
            synthesis.m_SelectedItemArr = Components<UITuningSelectedItem>(synthesis, "m_SelectedItemArr", 4);
            for (int i = 0; i < synthesis.m_SelectedItemArr.Length; i++) synthesis.m_SelectedItemArr[i].m_Index = i;
            synthesis.m_SelectStartObject = Child(synthesis.gameObject, "OnSelectStartButtonClick");
            synthesis.m_TuningButtonObject = Child(synthesis.gameObject, "OnTuningButtonClick");
            synthesis.m_FighterScrollList = List<UITuningShipItem>(Child(synthesis.gameObject, "m_FighterScrollList"));
            synthesis.m_WingScrollList = List<UITuningWingItem>(Child(synthesis.gameObject, "m_WingScrollList"));
            TuningButtons(synthesis.m_FighterScrollList);
            TuningButtons(synthesis.m_WingScrollList);
            return synthesis;
        }

        // A list card's info and reward buttons: the objects its code shows and hides, named after their handlers.
        static void TuningButtons(UIDraggablePanel2 p_List)
        {
            Component item = p_List.ItemTemplate.GetComponent<cUIScrollListBase>();
            Set(item, "m_InfoObject", Child(item.gameObject, "OnInfoButtonClick"));
            Set(item, "m_RewardObject", Child(item.gameObject, "OnDeckMaxLevelRewardButtonClick"));
        }

        static void BuildDeckPopups()
        {
            MachinePopup(Root("UIPopupMachineInfo").AddComponent<UIPopupMachineInfo>());
            MachinePopup(Root("UIPopupWingInfo").AddComponent<UIPopupWingInfo>());
            UIPopupHelperInfo helper = Root("UIPopupHelperInfo").AddComponent<UIPopupHelperInfo>();
            Button(helper, "m_OKButton", helper.OnExitButton);
            Root("UIPopupLevelUp").AddComponent<UIPopupLevelUp>();
            UIPopupSynthesis synthesis = Root("UIPopupSynthesis").AddComponent<UIPopupSynthesis>();
            synthesis.m_SpriteMarchineArr = Components<UISprite>(synthesis, "m_SpriteMarchineArr", 4);
            UIPopupTicket ticket = Root("UIPopupTicket").AddComponent<UIPopupTicket>();
            ticket.m_TicketScroll = List<TicketPopupItem>(Child(ticket.gameObject, "m_TicketScroll"));
        }

        // A machine's info popup: the card gauge, the upgrade button with its price (and the lock over it while cards
        // are missing), the top-level mark and reward.
        static void MachinePopup(Component p_Popup)
        {
            Set(p_Popup, "m_UpgradeButton", Child(p_Popup.gameObject, "OnUpgradeButton"));
            Nest(p_Popup, "m_UpgradeButton", "m_LabelPrice", "m_SpritePriceIcon", "m_UpgradeLock");
            Nest(p_Popup, "m_GaugeObject", "m_LabelCurrCardNum", "m_LabelMaxCarNum", "m_SpriteGauge");
            Nest(p_Popup, "m_MaxLevelObject", "m_MaxLevelMark");
            Nest(p_Popup, "m_MaxLevelRewardObject", "m_LabelRewardRuby");
            Nest(p_Popup, "m_UpgradeLock", "m_UpgradeLockMark");
        }
    }
}

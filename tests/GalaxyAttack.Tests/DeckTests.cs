using System;
using System.Linq;
using CYNOVIA.Common.Utils;
using GalaxyAttack.Player;
using GalaxyAttack.Server;
using Xunit;

namespace GalaxyAttack.Tests
{
    public class DeckTests
    {
        // ---- deck ----

        [Fact]
        public void ChoosesDeckTwoEquipsEachKindAndClearsOne()
        {
            using (GameSession game = Lobby("ToggleDeck"))
            {
                Click("UIDeck/m_BattleDeckToggleArr1");
                // Each piece but the nitro sits in deck 1: the first press takes it out, the second puts it in deck 2.
                Select("DeckShipItem_0", 2);
                Click("UIDeck/m_DeckItemToggleArr1");
                Select("DeckWingItem_0", 2);
                Click("UIDeck/m_DeckItemToggleArr2");
                Select("DeckHelperItem_0", 2);
                Click("UIDeck/m_DeckItemToggleArr3");
                Select("DeckInvenETCItem_0", 2);
                Select("DeckInvenETCItem_1", 2);
                Select("DeckInvenETCItem_2", 2);

                Assert.Equal("Nor_Canon_T", Sprite("m_DeckShipInvenItem/m_ItemSprite"));
                Assert.Equal("Assistant_Canon_T", Sprite("m_DeckWingInvenItem/m_ItemSprites1"));
                Assert.Equal("Helper_UnaOne_T", Sprite("m_DeckHelperInvenItem/m_ItemSprite"));
                Assert.Equal("", Sprite("m_DeckNitroInvenItem/m_ItemSprite"));
                Assert.True(game.User.DeckItems().Where(x => x.Key != (int)ItemType.NITRO).All(x => x.Value.Deck == 2));
                Assert.Equal(0, game.User.Nitros.Single().Deck);
                Assert.Equal(2, Data.user_info.m_UserData.data.UserBombList.Single().Deck);
            }
        }

        [Fact]
        public void TheChosenDeckIsPlayedAndStoredWhenTheLobbyIsLeft()
        {
            using (GameSession game = Lobby("ToggleDeck"))
            {
                Click("UIDeck/m_BattleDeckToggleArr2");
                Select("DeckShipItem_0", 2);
                Click("UIMainMenu/ToggleBattle");
                Click("UIBattle/m_StoryModeButton", 0);

                Assert.True(GamePlayer.Until("IngameScene", 300) >= 0);
                Assert.Equal(3, game_local_data.get_local_data_int("DeckNumber"));
                Assert.Equal(3, game.User.Game.Deck);
            }
        }

        [Fact]
        public void DeckOnesFighterCannotBeTakenOut()
        {
            using (GameSession game = Lobby("ToggleDeck"))
            {
                Click("UIDeckShipScroll/DeckShipItem_0/OnDeckSelectButtonClick");

                Assert.Equal(Text("Contents_Deck_Message02"), GameSession.Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(1, game.User.Ships.Single().Deck);
            }
        }

        [Fact]
        public void AFreeTrialThatRanOutIsRefusedByTheServer()
        {
            using (GameSession game = Lobby("ToggleDeck", x => x.Ships.Add(new UserMachine { ListSN = 90, Index = 10003, FreeType = 1 })))
            {
                game.User.Ships.Single(x => x.ListSN == 90).PlayCount = 5;
                Select(TrialShipItem(), 1);

                Assert.Equal(Text("Event_ExperienceEnd"), GameSession.Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(0, game.User.Ships.Single(x => x.ListSN == 90).Deck);
            }
        }

        // ---- upgrade ----

        [Fact]
        public void UpgradesAFighterAndAWingByCardsAndGold()
        {
            using (GameSession game = Lobby("ToggleDeck", x => x.Ships[0].Count = x.Wings[0].Count = 3))
            {
                Click("DeckShipItem_0/OnDeckUpgradeButtonClick");
                Assert.Equal("500", GameSession.Label("UIPopupMachineInfo/OnUpgradeButton/m_LabelPrice"));
                Click("UIPopupMachineInfo/OnUpgradeButton");
                Assert.Equal("2", GameSession.Label("UIPopupLevelUp/m_LabelLv"));
                Click("UIPopupLevelUp/m_OkButton");
                Click("UIDeck/m_DeckItemToggleArr1");
                Click("DeckWingItem_0/OnDeckUpgradeButtonClick");
                Click("UIPopupWingInfo/OnUpgradeButton");
                Assert.Equal("America", GameSession.Label("UIPopupLevelUp/m_LabelName"));
                Click("UIPopupLevelUp/m_OkButton");

                Assert.Equal("2", GameSession.Label("DeckWingItem_0/m_LvNumLabel"));
                Assert.Equal("2000", GameSession.Label("UIResources/m_GoldLabel"));
                Assert.Equal(new[] { 2, 1 }, new[] { game.User.Ships[0].Level, game.User.Ships[0].Count });
                Assert.Equal(new[] { 2, 1 }, new[] { game.User.Wings[0].Level, game.User.Wings[0].Count });
                Assert.Equal(2000, game.User.Gold);
            }
        }

        [Fact]
        public void TooLittleGoldShowsTheShopNoticeAndSendsNothing()
        {
            using (GameSession game = Lobby("ToggleDeck", x => { x.Ships[0].Count = 2; x.Gold = 400; }))
            {
                Click("DeckShipItem_0/OnDeckUpgradeButtonClick");
                Click("UIPopupMachineInfo/OnUpgradeButton");

                Assert.Equal(Text("Contents_Shop_Lackgold"), GameSession.Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(new[] { 1, 2, 400 }, new[] { game.User.Ships[0].Level, game.User.Ships[0].Count, game.User.Gold });
            }
        }

        // Too few cards: the card offers no upgrade and the popup's button is locked; pressed anyway, the server refuses.
        [Fact]
        public void TooFewCardsLockTheUpgradeAndTheServerRefusesIt()
        {
            using (GameSession game = Lobby("ToggleDeck"))
            {
                Assert.False(GameSession.Shown("DeckShipItem_0/OnDeckUpgradeButtonClick"));
                Click("DeckShipItem_0/OnInfoButtonClick");
                Assert.True(GameSession.Shown("UIPopupMachineInfo/OnUpgradeButton/m_UpgradeLock"));
                Click("UIPopupMachineInfo/OnUpgradeButton");

                Assert.False(GameSession.Shown("UIPopupLevelUp"));
                Assert.Equal(new[] { 1, 3000 }, new[] { game.User.Ships[0].Level, game.User.Gold });
            }
        }

        // The reward of a fighter at its top level, collected here or, unknown to this lobby, already elsewhere.
        [Theory]
        [InlineData(false, "UIPopupMoneyInfo/m_Label_Message", 60)]
        [InlineData(true, "UIPopupInfo/m_ContentLabel", 50)]
        public void CollectsTheTopLevelRewardOnce(bool p_CollectedElsewhere, string p_Popup, int p_Rubies)
        {
            using (GameSession game = Lobby("ToggleDeck", x => x.Ships[0].Level = 5))
            {
                game.User.Ships[0].RewardMaxLevel = p_CollectedElsewhere ? 1 : 0;
                Click("DeckShipItem_0/OnDeckMaxLevelRewardButtonClick");

                Assert.Equal(p_CollectedElsewhere ? Text("Popup_Username_NotUse") : string.Format(Text("Contents_Cupon_GetRuby"), 10), GameSession.Label(p_Popup));
                Assert.Equal(p_Rubies.ToString(), GameSession.Label("UIResources/m_RubyLabel"));
                Assert.Equal(p_Rubies, game.User.Cash);
                Assert.Equal(1, game.User.Ships[0].RewardMaxLevel);
            }
        }

        // ---- chips ----

        [Fact]
        public void AChipRaisesTheChosenFighterOneLevel()
        {
            using (GameSession game = Lobby("ToggleShop"))
            {
                Click("UIShop/m_ShopMoneyToggleArr4");
                Click("UIShopChipScroll/Chip_Item_0/m_BuyButton");
                Assert.Equal("Nor_Canon", Sprite("UIPopupTicket/m_TicketScroll/TicketPopupItem_0/m_DeckItemSprite"));
                Click("TicketPopupItem_0/OnSelectButonClick");

                Assert.False(GameSession.Shown("UIPopupTicket"));
                Assert.Equal("2", GameSession.Label("UIPopupLevelUp/m_LabelLv"));
                Assert.Equal("30", GameSession.Label("UIResources/m_RubyLabel"));
                Assert.Equal(new[] { 2, 30 }, new[] { game.User.Ships[0].Level, game.User.Cash });
                Assert.Equal(2, Data.user_info.m_UserData.data.UserShipList[0].Level);
            }
        }

        // A new pilot's only Unique fighter is the free trial's: the Unique chip raises it.
        [Fact]
        public void AChipRaisesAFreeTrialFighter()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby("Pilot", true);
                Click("UIMainMenu/ToggleShop");
                Click("UIShop/m_ShopMoneyToggleArr4");
                Click("UIShopChipScroll/Chip_Item_2/m_BuyButton");
                Click("TicketPopupItem_0/OnSelectButonClick");

                Assert.Equal("2", GameSession.Label("UIPopupLevelUp/m_LabelLv"));
                Assert.Equal(2, game.User.Ships.Single(x => x.Index == 10003).Level);
            }
        }

        // A chip for a class of fighter or wing the player has none of to raise.
        [Theory]
        [InlineData("Chip_Item_1", "Contents_Chip_NotFighter")]
        [InlineData("Chip_Item_5", "Contents_Chip_NotWing")]
        public void AChipWithNothingToRaiseShowsItsNotice(string p_Chip, string p_TextKey)
        {
            using (GameSession game = Lobby("ToggleShop"))
            {
                Click("UIShop/m_ShopMoneyToggleArr4");
                Click("UIShopChipScroll/" + p_Chip + "/m_BuyButton");

                Assert.Equal(Text(p_TextKey), GameSession.Label("UIPopupInfo/m_ContentLabel"));
                Assert.False(GameSession.Shown("UIPopupTicket"));
                Assert.Equal(50, game.User.Cash);
            }
        }

        // ---- synthesis ----

        // One top-level machine of each class, Normal to Legend, makes the hero of their type.
        [Theory]
        [InlineData(ItemType.SHIP, "OnToggleFighterClick", "UITuningShipItem_0", "Echo")]
        [InlineData(ItemType.WING, "OnToggleWingClick", "UITuningWingItem_0", "Edward")]
        public void TunesFourTopLevelMachinesIntoTheirHero(ItemType p_Type, string p_Tab, string p_Item, string p_Hero)
        {
            using (GameSession game = Lobby("ToggleSynthesis", x => FourTopLevel(x, p_Type, 200)))
            {
                Click("UISynthesis/" + p_Tab);
                Click("UISynthesis/OnSelectStartButtonClick");
                for (int i = 0; i < 4; i++) Click(p_Item + "/OnSelectButtonClick");
                Click("UISynthesis/OnTuningButtonClick");

                Assert.Equal(p_Hero, GameSession.Label("UIPopupSynthesis/m_LabelName"));
                Assert.Equal("100", GameSession.Label("UIResources/m_RubyLabel"));
                Assert.Equal(p_Type == ItemType.SHIP ? 10005 : 30005, game.User.Machines((int)p_Type).Single().Index);
                Assert.Equal(1, game.User.Machines((int)p_Type).Single().Deck);
                UserData data = Data.user_info.m_UserData.data;
                Assert.Equal(1, p_Type == ItemType.SHIP ? data.UserShipList.Count : data.UserWingList.Count);
            }
        }

        // Tuning waits for all four (its button shows only then) and for the price in rubies.
        [Theory]
        [InlineData(3, 200, null)]
        [InlineData(4, 99, "Contents_Shop_LackRuby")]
        public void TuningNeedsAllFourAndItsPrice(int p_Chosen, int p_Rubies, string p_TextKey)
        {
            using (GameSession game = Lobby("ToggleSynthesis", x => FourTopLevel(x, ItemType.SHIP, p_Rubies)))
            {
                Click("UISynthesis/OnSelectStartButtonClick");
                for (int i = 0; i < p_Chosen; i++) Click("UITuningShipItem_0/OnSelectButtonClick");

                Assert.Equal(p_TextKey != null, GamePlayer.Click("UISynthesis/OnTuningButtonClick"));
                GamePlayer.Frames(5);
                Assert.Equal(p_TextKey != null, GameSession.Shown("UIPopupInfo/m_ContentLabel"));
                if (p_TextKey != null) Assert.Equal(Text(p_TextKey), GameSession.Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(4, game.User.Ships.Count);
                Assert.Equal(p_Rubies, game.User.Cash);
            }
        }

        // ---- the player's moves and what the server holds ----

        static data_manager Data { get { return DontDestroySingleton<data_manager>.instance; } }

        // The lobby on one of its pages; with a setup, for a player who has played before: the server holds what the
        // setup gives when the game starts again.
        static GameSession Lobby(string p_Page, Action<GameUser> p_Setup = null)
        {
            GameSession game = new GameSession();
            game.StartInLobby();
            if (p_Setup != null)
            {
                p_Setup(game.User);
                GamePlayer.Reset();
                game.StartInLobby(null);
            }
            Click("UIMainMenu/" + p_Page);
            return game;
        }

        // The fighters or wings Normal to Legend at their top level, in place of the starting one, and the rubies.
        static void FourTopLevel(GameUser p_User, ItemType p_Type, int p_Cash)
        {
            p_User.Machines((int)p_Type).Clear();
            for (int i = 0; i < 4; i++)
                p_User.Machines((int)p_Type).Add(new UserMachine { ListSN = 80 + i, Index = (p_Type == ItemType.SHIP ? 10001 : 30001) + i, Level = 5, Deck = i == 0 ? 1 : 0 });
            p_User.Cash = p_Cash;
        }

        // The fighter card marked as a free trial.
        static string TrialShipItem()
        {
            return Enumerable.Range(0, 5).Select(i => "DeckShipItem_" + i).First(x => GameSession.Shown(x + "/m_TrialVersionObject"));
        }

        // Presses a deck card the given number of times.
        static void Select(string p_Item, int p_Times)
        {
            for (int i = 0; i < p_Times; i++) Click(p_Item + "/OnDeckSelectButtonClick");
        }

        static void Click(string p_Path, int p_Frames = 5)
        {
            Assert.True(GamePlayer.Click(p_Path), "no active object " + p_Path);
            GamePlayer.Frames(p_Frames);
        }

        static string Sprite(string p_Path)
        {
            return GamePlayer.Find(p_Path).GetComponent<UISprite>().spriteName;
        }

        static string Text(string p_Key)
        {
            return DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Key);
        }
    }
}

using System;
using System.Linq;
using CYNOVIA.Common.Utils;
using GalaxyAttack.Player;
using GalaxyAttack.Server;
using UnityEngine.Purchasing;
using Xunit;

namespace GalaxyAttack.Tests
{
    public class ShopTests
    {
        const string Gold = "UIResources/m_GoldLabel", Ruby = "UIResources/m_RubyLabel", Notice = "UIPopupInfo/m_ContentLabel";
        const string Buy = "UIPopupBuyInfo/m_BuyButton", FirstOffer = "Galaxy_ShipItem_0/m_NameLabel";

        [Fact]
        public void BuysAFighterAWingAHelperAndAShieldWithGoldOrRubies()
        {
            using (GameSession game = Lobby())
            {
                Click("UIMainMenu/ToggleShop", "UIShopShipScroll/Galaxy_ShipItem_0/m_ItemBuyButton",
                    "UIShop/m_ShopGalaxyToggleArr1", "UIShopWingScroll/Galaxy_WingItem_0/m_ItemBuyButton",
                    "UIShop/m_ShopGalaxyToggleArr2", "UIShopHelperScroll/Galaxy_HelperItem_2/m_ItemBuyButton", Buy,
                    "UIShop/m_ShopGalaxyToggleArr3", "UIShopShieldScroll/Galaxy_ETCItem_0/m_ItemBuyButton");

                Assert.Equal("4", GameSession.Label("UIShopShieldScroll/Galaxy_ETCItem_0/m_GaugeItemCountLabel"));
                Assert.Equal("900", GameSession.Label(Gold));
                Assert.Equal("20", GameSession.Label(Ruby));
                Assert.Equal("Purchased!", GameSession.Label("Label_BuySuccess/m_Label"));
                Assert.Equal(1, game.User.Ships[0].Count);
                Assert.Equal(1, game.User.Wings[0].Count);
                Assert.Contains(game.User.Helpers, x => x.Index == 50003);
                Assert.Equal(4, game.User.Shields.Single(x => x.Index == 60001).Count);
            }
        }

        // The offers change for rubies, or for free once the shop's timer has run out.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RefreshesTheOffers(bool p_ByTimer)
        {
            using (GameSession game = Lobby())
            {
                if (p_ByTimer)
                {
                    game.User.ShopRefreshTime = DateTime.Now.AddMinutes(-1);
                    Relaunch(game);
                    GamePlayer.Frames(70);
                    Assert.True(GameSession.Shown("UIMainMenu/m_BadgeObjectArr0"));
                    Click("UIMainMenu/ToggleShop");
                }
                else Click("UIMainMenu/ToggleShop", "UIShop/m_ShopGalaxyChangeButton", "UIPopupInfo/OnButtonPriceClick");

                Assert.Equal("Delta", GameSession.Label(FirstOffer));
                Assert.Equal("03:00:00", GameSession.Label("UIShop/m_ShopGalaxyChangeTimeLabel"));
                Assert.Equal(p_ByTimer ? "50" : "40", GameSession.Label(Ruby));
                Assert.Equal(1, game.User.ShopRefreshCount);
            }
        }

        [Theory]
        [InlineData("UIShop/m_ShopGalaxyToggleArr0", "UIShopShipScroll/Galaxy_ShipItem_2/m_ItemBuyButton", "Contents_Shop_Lackgold")]
        [InlineData("UIShop/m_ShopMoneyToggleArr2", "UIShopGoldScroll/Gold_Item_2/m_BuyButton", "Contents_Shop_LackRuby")]
        public void TooLittleGoldOrRubyShowsThePricePopupAndSendsNothing(string p_Tab, string p_Item, string p_TextKey)
        {
            using (GameSession game = Lobby())
            {
                Click("UIMainMenu/ToggleShop", p_Tab, p_Item);

                Assert.Equal(Text(p_TextKey), GameSession.Label(Notice));
                Assert.False(GameSession.Shown("UIPopupBuyInfo"));
                Assert.Equal(3000, game.User.Gold);
                Assert.Equal(50, game.User.Cash);
            }
        }

        [Fact]
        public void AHelperAlreadyOwnedIsRefusedByTheServer()
        {
            using (GameSession game = Lobby())
            {
                Click("UIMainMenu/ToggleShop", "UIShop/m_ShopGalaxyToggleArr2", "UIShopHelperScroll/Galaxy_HelperItem_0/m_ItemBuyButton", Buy);

                Assert.Equal(Text("Contents_Shop_UnableBuy"), GameSession.Label(Notice));
                Assert.Equal("3000", GameSession.Label(Gold));
                Assert.Single(game.User.Helpers);
            }
        }

        // A helper held as a free trial, bought in the shop, stays one piece, now the pilot's own.
        [Fact]
        public void AHelperHeldAsAFreeTrialIsBoughtAsOnePiece()
        {
            using (GameSession game = Lobby(true))
            {
                Click("UIPopupMoneyInfo/OnOKButtonClick", "UIMainMenu/ToggleShop", "UIShop/m_ShopGalaxyToggleArr2",
                    "UIShopHelperScroll/Galaxy_HelperItem_2/m_ItemBuyButton", Buy);

                Assert.Equal("20", GameSession.Label(Ruby));
                Assert.Single(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserHelperList, x => x.Index == 50003);
                Assert.Equal(0, game.User.Helpers.Single(x => x.Index == 50003).FreeType);
            }
        }

        [Fact]
        public void BuysABoosterAndPlanetEnergy()
        {
            using (GameSession game = Lobby())
            {
                Click("UIBattle/OnBoosterItemButtonClick", "m_BoosterShopScroll/Booster_Item_0/m_BuyButton", Buy, "UIPopupPlanetShop/OnExitButtonClick",
                    "UIResources/m_EnergyButton", "m_PlanetShopScroll/Energy_Item_0/m_BuyButton", Buy);

                Assert.StartsWith("23:59:", GameSession.Label("UIBattle/m_BoosterLabelArr0"));
                Assert.Equal("6", GameSession.Label("UIResources/m_EnergyLabel"));
                Assert.Equal(210001, game.User.Boosters.Single().Index);
                Assert.Equal(6, game.User.PlanetStamina);
                Assert.Equal(15, game.User.Cash);
            }
        }

        [Fact]
        public void EnergyBelowItsMaximumComesBackWhenItsCooltimeRunsOut()
        {
            using (GameSession game = Lobby())
            {
                game.User.PlanetStamina = 4;
                game.User.StaminaChargeTime = DateTime.Now.AddSeconds(30);
                Relaunch(game);
                Assert.Equal("4", GameSession.Label("UIResources/m_EnergyLabel"));
                Assert.True(GameSession.Shown("UIResources/m_EnergyTimeLabel"));

                // The server's clock reaches the charge while the lobby counts the cooltime down.
                game.User.StaminaChargeTime = DateTime.Now.AddSeconds(-1);
                GamePlayer.Frames(31 * 60);

                Assert.Equal("5", GameSession.Label("UIResources/m_EnergyLabel"));
                Assert.False(GameSession.Shown("UIResources/m_EnergyTimeLabel"));
                Assert.Equal(5, game.User.PlanetStamina);
            }
        }

        // A running booster: the lobby knows it (the game refuses) or only the server does (it answers 304).
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ABoosterStillRunningCannotBeBoughtAgain(bool p_LobbyKnows)
        {
            using (GameSession game = Lobby())
            {
                game.User.Boosters.Add(new UserBooster { ListSN = 99, Index = 210001, ExpireTime = GameServer.TimeText(DateTime.Now.AddHours(5)) });
                if (p_LobbyKnows) Relaunch(game);
                Click("UIBattle/OnBoosterItemButtonClick", "m_BoosterShopScroll/Booster_Item_0/m_BuyButton");
                if (!p_LobbyKnows) Click(Buy);

                Assert.Equal(Text("Contents_Shop_UnableBuy"), GameSession.Label(Notice));
                Assert.Equal("50", GameSession.Label(Ruby));
                Assert.Equal(50, game.User.Cash);
            }
        }

        // A new pilot gets the free trial after the nickname, once: a fighter, a wing and a helper to try, in deck 1.
        [Fact]
        public void ANewPilotGetsTheFreeTrialOnceAfterTheNickname()
        {
            using (GameSession game = Lobby(true))
            {
                Assert.Equal(Text("Event_FreeExperience"), GameSession.Label("UIPopupMoneyInfo/m_Label_Info"));
                Assert.Equal("5", GameSession.Label("UIBattle/m_FreeObjLabelArr0"));
                Assert.Equal(10003, NormalSingleton<UIDeck>.instance.m_DeckCurrentEquipShipArr[0].Index);
                Assert.Equal(1, game.User.Ships.Single(x => x.Index == 10003).Deck);

                Relaunch(game);
                Assert.False(GameSession.Shown("UIPopupMoneyInfo"));
                Assert.False(GameSession.Shown("UIPopupInfo"));
                Assert.Equal("5", GameSession.Label("UIBattle/m_FreeObjLabelArr0"));
            }
        }

        [Fact]
        public void KeepsAFreeTrialFighterForItsRubies()
        {
            using (GameSession game = Lobby(true))
            {
                game.User.Cash = 200;
                Relaunch(game);
                Click("UIMainMenu/ToggleDeck");
                string trial = Enumerable.Range(0, 9).Select(i => "UIDeckShipScroll/DeckShipItem_" + i).First(x => GameSession.Shown(x + "/m_TrialVersionObject"));
                Click(trial + "/OnDeckUpgradeButtonClick");
                Assert.Equal("100", GameSession.Label("UIPopupMachineInfo/m_LabelExperiencePrice"));
                Click("UIPopupMachineInfo/OnEventBuyButton", Buy);

                Assert.Equal(Text("Common_Buy"), GameSession.Label("UIPopupMoneyInfo/m_Label_Message"));
                Assert.Equal("100", GameSession.Label(Ruby));
                Assert.Equal(0, game.User.Ships.Single(x => x.Index == 10003).FreeType);
                Assert.Equal(100, game.User.Cash);
            }
        }

        [Fact]
        public void TheEndOfAFreeTrialWhosePlaysAreUsedUpIsConfirmed()
        {
            using (GameSession game = Lobby(true))
            {
                game.User.Ships.Single(x => x.Index == 10003).PlayCount = 5;
                Relaunch(game);
                Assert.Equal(Text("Event_ExperienceEnd"), GameSession.Label("UIPopupMoneyInfo/m_Label_Message"));
                Click("UIPopupMoneyInfo/OnOKButtonClick");

                Assert.False(GameSession.Shown("UIPopupMoneyInfo"));
                Assert.DoesNotContain(game.User.Ships, x => x.Index == 10003);
                Assert.DoesNotContain(DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserShipList, x => x.Index == 10003);
                Assert.Contains(game.User.Wings, x => x.Index == 30003);
            }
        }

        // A trial helper's card has a buy button in place of its info button: it shows the price, and too few rubies are
        // refused.
        [Fact]
        public void ATrialHelpersBuyButtonShowsItsPriceAndTooFewRubiesAreRefused()
        {
            using (GameSession game = Lobby(true))
            {
                Click("UIPopupMoneyInfo/OnOKButtonClick", "UIMainMenu/ToggleDeck", "UIDeck/m_DeckItemToggleArr2", "DeckHelperItem_0/m_FreeButtonObject");
                Assert.Equal("60", GameSession.Label("UIPopupHelperInfo/m_LabelExperiencePrice"));
                Click("UIPopupHelperInfo/OnEventBuyButton");

                Assert.Equal(Text("Contents_Shop_LackRuby"), GameSession.Label(Notice));
                Assert.Equal(1, game.User.Helpers.Single(x => x.Index == 50003).FreeType);
            }
        }

        [Fact]
        public void BuyingRubiesIsDeclinedByTheStoreUnlessTheStorePaysThenTheServerAddsThem()
        {
            using (GameSession game = Lobby())
            {
                Click("UIResources/m_RubyButton", "UIShopCashScroll/Cash_Item_0/m_BuyButton");
                Assert.Equal("50", GameSession.Label(Ruby));
                Assert.False(game.User.Purchases.Single().Completed);

                UnityPurchasing.PayNextPurchaseForTest();
                Click("UIShopCashScroll/Cash_Item_0/m_BuyButton");

                Assert.Equal("60", GameSession.Label(Ruby));
                Assert.True(game.User.Purchases.Last().Completed);
                Assert.Equal(60, game.User.Cash);
            }
        }

        [Fact]
        public void OpensTheBattleBoxWhenEnoughBoxesAreCollected()
        {
            using (GameSession game = Lobby())
            {
                game.User.BoxCount = 3;
                Relaunch(game);
                Assert.Equal("1", GameSession.Label("UIMainMenu/m_BadgeLabelArr3"));
                Click("m_PresentBoxObjectArr0/m_PresentBoxButton");
                Click(300, "UIPopupReward/m_RewardBoxButton");

                Assert.Equal("Gold Pouch", GameSession.Label("UIPopupReward/m_RewardBoxItemArr0/m_LabelClass"));
                Assert.Equal("1000", GameSession.Label("UIPopupReward/m_RewardBoxItemArr0/m_LabelNum"));
                Assert.Equal("4000", GameSession.Label(Gold));
                Assert.Equal(4, DontDestroySingleton<data_manager>.instance.user_info.m_UserData.data.UserBombList.Single(x => x.Index == 61001).Count);
                Assert.Equal(0, game.User.BoxCount);
                Assert.Equal(1, game.User.BoxOpenCount);
                Click("UIPopupReward/OnOkButtonClick");
                Assert.False(GameSession.Shown("UIPopupReward"));
            }
        }

        // The box can't be pressed; a lobby that still counts spent boxes is refused by the server.
        [Fact]
        public void TooFewBoxesDoNotOpenTheBox()
        {
            using (GameSession game = Lobby())
            {
                Assert.False(GamePlayer.Click("m_PresentBoxObjectArr0/m_PresentBoxButton"));
                game.User.BoxCount = 3;
                Relaunch(game);
                game.User.BoxCount = 2;
                Click("m_PresentBoxObjectArr0/m_PresentBoxButton");

                Assert.False(GameSession.Shown("UIPopupReward"));
                Assert.Equal("3000", GameSession.Label(Gold));
                Assert.Equal(0, game.User.BoxOpenCount);
            }
        }

        [Fact]
        public void ClaimsCompletedMissionsAndOpensTheMissionBox()
        {
            using (GameSession game = Lobby())
            {
                foreach (MissionTab tab in game.User.Missions[601].List.Skip(1)) tab.CurrentValue = tab.CompleteValue;
                Relaunch(game);
                Assert.Equal("4", GameSession.Label("UIMainMenu/m_BadgeLabelArr5"));
                Click("UIMainMenu/ToggleMission");
                Assert.Equal("100%", GameSession.Label("m_MissionScroll/MissionItem_0/m_PercentLabel"));
                Click(Enumerable.Range(0, 4).Select(i => "m_MissionScroll/MissionItem_" + i + "/m_RewardButton").ToArray());
                Assert.Equal("4100", GameSession.Label(Gold));
                Assert.Equal("52", GameSession.Label(Ruby));
                Click("m_PresentBoxArr1/m_PresentButton");
                Click(300, "UIPopupReward/m_RewardBoxButton");

                Assert.Equal(Text("Name_Money_Gold01"), GameSession.Label("UIPopupReward/m_RewardBoxItemArr1/m_LabelClass"));
                Assert.Equal("5100", GameSession.Label(Gold));
                Assert.True(game.User.Missions[601].List.All(x => x.IsReward == 1));
                Assert.False(GameSession.Shown("UIMission/m_PresentBoxArr1"));
            }
        }

        [Fact]
        public void AnUnfinishedMissionCannotBeClaimed()
        {
            using (GameSession game = Lobby())
            {
                Click("UIMainMenu/ToggleMission", "m_MissionScroll/MissionItem_0/m_RewardButton");

                Assert.Equal(Text("Mission_Incomplete"), GameSession.Label("m_MissionScroll/MissionItem_0/m_RewardIncompleteLabel"));
                Assert.Equal("3000", GameSession.Label(Gold));
                Assert.Equal(0, game.User.Missions[601].List[1].IsReward);
            }
        }

        // A guest in the lobby, nickname set.
        static GameSession Lobby(bool p_FreeTrial = false)
        {
            GameSession game = new GameSession();
            try
            {
                game.StartInLobby("Pilot", p_FreeTrial);
            }
            catch
            {
                game.Dispose();
                throw;
            }
            return game;
        }

        static void Click(params string[] p_Paths)
        {
            Click(5, p_Paths);
        }

        static void Click(int p_Frames, params string[] p_Paths)
        {
            foreach (string path in p_Paths)
            {
                Assert.True(GamePlayer.Click(path), "no active object " + path);
                GamePlayer.Frames(p_Frames);
            }
        }

        static string Text(string p_Key)
        {
            return DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Key);
        }

        // The player starts the game again: the lobby loads what the server holds now.
        static void Relaunch(GameSession p_Game)
        {
            GamePlayer.Reset();
            p_Game.StartInLobby(null);
        }
    }
}

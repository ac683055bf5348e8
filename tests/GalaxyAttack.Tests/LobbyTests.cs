using System;
using System.Collections.Generic;
using System.Net.Http;
using CYNOVIA.Common.Utils;
using DigitalRuby.SoundManagerNamespace;
using GalaxyAttack.Player;
using GalaxyAttack.Server;
using UnityEngine;
using Xunit;
using static GalaxyAttack.Tests.GameSession;

namespace GalaxyAttack.Tests
{
    // The lobby's rank, hall of fame, friends, settings, notice, help, quit, languages and Google Play.
    public class LobbyTests
    {
        [Fact]
        public void RankPageShowsEachModesRankingThePlayersRankAndTheBadges()
        {
            using (GameSession game = new GameSession())
            {
                GameUser alice = Phone(game, "phone-a", "Alice");
                alice.Scores[Period(1101, 701, false)] = alice.Scores[Period(1101, 703, false)] = 5200;
                alice.Scores[Period(1102, 701, false)] = 900;
                game.StartInLobby();
                Me(game).Scores[Period(1101, 701, false)] = Me(game).Scores[Period(1101, 703, false)] = 3100;
                Click("UIMainMenu/ToggleRank");

                Assert.Equal("Alice", Label("m_StoryModeRankScroll/RankItem_0/m_NameLabel"));
                Assert.Equal("3100", Label("m_StoryModeRankScroll/RankItem_1/m_ScoreLabel"));
                Assert.Equal("2", Label("UIRank/m_MyRankObject/m_MyRankLabel"));
                Assert.Equal("Ui_Badge_Rank02", GamePlayer.Find("m_MyRankObject/m_MyBadgeSpriteArr0").GetComponent<UISprite>().spriteName);
                Click("UIRank/m_ModeToggleArr1");
                Assert.Equal("900", Label("m_BossModeRankScroll/RankItem_0/m_ScoreLabel"));
                Assert.False(Shown("m_StoryModeRankScroll") || Shown("UIRank/m_MyRankObject"));
                Click("UIRank/OnRankBadgeButtonClick");
                Assert.True(Shown("UIPopupRankBadge"));
            }
        }

        // Last week gave nothing to collect; yesterday's place is collected once.
        [Fact]
        public void LobbyMarksYesterdaysRankRewardWhichThePlayerCollects()
        {
            using (GameSession game = new GameSession())
            {
                GameUser me = Phone(game, GallgUtility.GetDeviceID(), "Pilot");
                me.Scores[Period(1101, 701, true)] = 4000;
                game.StartInLobby(null);
                Assert.Equal("1", Label("UIMainMenu/m_BadgeLabelArr4"));
                Click("UIMainMenu/ToggleRank");
                Assert.True(Shown("UIRank/m_ModeBadgeObjectArr0"));
                Assert.False(Shown("UIRank/m_ModeBadgeObjectArr1"));
                Click("UIRank/m_StoryModeRankToggleArr1");
                Assert.False(Shown("UIRank/m_RewardObject"));
                Click("UIRank/m_StoryModeRankToggleArr0");
                Assert.Equal("1", Label("m_RewardObject/m_RewardRankLabel"));
                Click("m_RewardObject/m_RewardBoxButton");

                Assert.Contains(Period(1101, 701, true), me.RankRewards);
                Assert.True(Shown("UIPopupReward"));
                Assert.Equal(me.Gold.ToString(), Label("UIResources/m_GoldLabel"));
                Assert.False(Shown("UIRank/m_RewardObject") || Shown("UIMainMenu/m_BadgeObjectArr4"));
            }
        }

        [Fact]
        public void HallOfFamePlayerLeavesAMessage()
        {
            using (GameSession game = new GameSession())
            {
                GameUser me = HallOfFame(game);
                Assert.Equal("See you at the top!", Label("HallofFameItem_0/m_MessageLabel"));
                GamePlayer.Input("m_HallofFameInput", "Hello galaxy pilots");
                Click("UIPopupHallofFameInputField/OnOkButtonClick");

                Assert.Equal("Hello galaxy pilots", me.HonorMessage);
                Assert.Equal("Hello galaxy pilots", Label("HallofFameItem_1/m_MessageLabel"));
                Assert.False(Shown("UIPopupHallofFameInputField"));
            }
        }

        [Theory]
        [InlineData("", "Contents_Message")]
        [InlineData("Too short", "Errorcode_Message")]
        public void HallOfFameMessageMistakesAreRefusedThenThePlayerDeclines(string p_Message, string p_TextKey)
        {
            using (GameSession game = new GameSession())
            {
                GameUser me = HallOfFame(game);
                GamePlayer.Input("m_HallofFameInput", p_Message);
                Click("UIPopupHallofFameInputField/OnOkButtonClick");
                Assert.Equal(Text(p_TextKey), Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(string.Empty, me.HonorMonth);
                Click("UIPopupInfo/OnButtonOKClick");
                Click("UIPopupHallofFameInputField/OnCancleButtonClick");

                Assert.Equal(1, me.HonorCancel);
                Assert.False(Shown("UIPopupHallofFameInputField"));
            }
        }

        [Fact]
        public void FriendsAndShareOfferFacebookWhichCannotConnect()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Click("UIBattle/m_UserPhotoButton");
                Assert.Equal(Text("Popup_Setting_Btn_Disconnected"), Label("UIPopupFriend/m_Label_Connected"));
                Click("UIPopupFriend/OnFacebookConnectButtonClick");
                Assert.True(Shown("UIPopupFriend/OnFacebookConnectButtonClick"));
                Assert.False(Shown("UIPopupFriend/OnFacebookFriendsInviteButtonClick") || Shown("UIPopupFriend/OnFacebookShareButtonClick"));
                Click("UIPopupFriend/OnExitButtonClick");
                Click("UIMainMenu/ToggleRank");
                Click("UIRank/OnRankFacebookShareButtonClick");

                Assert.False(FaceBookManager.instance.IsFBLogin());
                Assert.Equal(0, Me(game).FacebookReward.Login + Me(game).FacebookReward.Post);
            }
        }

        [Fact]
        public void SettingsSwitchSoundAndOpenCreditsAndLinks()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Click("UIBattle/m_SettingButton");
                Click("UIPopupSetting/m_MusicToggleArr0");
                Click("UIPopupSetting/m_SfxToggleArr0");
                Assert.Equal(0, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("Sfx"));
                Assert.Equal(0f, SoundManager.MusicVolume + SoundManager.SoundVolume);

                Click("UIPopupSetting/m_PrivaceButton");
                Assert.Equal("http://studio.example/info/private_info/galaxybug", EngineHost.OpenedURL);
                Click("UIPopupSetting/m_TeamsOfServiceButton");
                Assert.Equal("http://studio.example/info/access_terms/galaxybug", EngineHost.OpenedURL);
                Click("UIPopupSetting/m_CreaditsButton");
                Assert.True(Shown("UIPopupCredits"));
            }
        }

        // What the game stores stays on the device: music switched off and the battle deck chosen are what the next run
        // applies, the volume from the logo on (a run begins at full volume), and the popup and the deck show them.
        [Fact]
        public void StoredSettingsAreAppliedAtTheNextStart()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Click("UIBattle/m_SettingButton");
                Click("UIPopupSetting/m_MusicToggleArr0");
                Click("UIMainMenu/ToggleDeck");
                Click("UIDeck/m_BattleDeckToggleArr1");
                EngineHost.Quit();

                SoundManager.MusicVolume = 1f;
                GamePlayer.Reset();
                game.StartGame();
                GamePlayer.Frames(30);
                Assert.Equal("LogoScene", EngineHost.ActiveScene);
                Assert.Equal(0f, SoundManager.MusicVolume);
                Assert.True(GamePlayer.Until("LobbyScene", 2000) >= 0);
                GamePlayer.Frames(10);
                Click("UIBattle/m_SettingButton");
                Assert.Equal(0f, SoundManager.MusicVolume);
                Assert.True(GamePlayer.Find("UIPopupSetting/m_MusicToggleArr0").GetComponent<UIToggle>().value);
                Assert.Equal(UIDeck.UIBattleDeckType.Deck_02, NormalSingleton<UIDeck>.instance.m_BattleDeckType);
            }
        }

        [Fact]
        public void CouponGivesGoldAndRubies()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Click("UIBattle/m_SettingButton");
                GamePlayer.Input("UIPopupSetting/m_CouponInput", "GALAXY2020");
                Click("UIPopupSetting/m_CouponButton");

                Assert.Equal("You got 1000 gold!", Label("UIPopupMoneyInfo/m_Label_Message"));
                Assert.Equal("60", Label("UIResources/m_RubyLabel"));
                Assert.Equal(4000, Me(game).Gold);
                Assert.Contains("GALAXY2020", Me(game).UsedCoupons);
            }
        }

        [Theory]
        [InlineData("", "Popup_Setting_Coupon")]
        [InlineData("NOSUCHCODE", "Errorcode_Coupon01")]
        [InlineData("GALAXY2020", "Errorcode_Coupon02")]
        [InlineData("SPRING2019", "Errorcode_Coupon03")]
        public void CouponMistakesShowTheirNotice(string p_Code, string p_TextKey)
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Me(game).UsedCoupons.Add("GALAXY2020");
                Click("UIBattle/m_SettingButton");
                GamePlayer.Input("UIPopupSetting/m_CouponInput", p_Code);
                Click("UIPopupSetting/m_CouponButton");

                Assert.Equal(Text(p_TextKey), Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(3000, Me(game).Gold);
                Assert.False(Shown("UIPopupMoneyInfo"));
            }
        }

        [Fact]
        public void NoticeOpensInTheWebViewAndHelpTurnsItsPages()
        {
            using (GameSession game = new GameSession())
            {
                game.Server.Settings["NoticeStatus"] = 1;
                game.StartInLobby();
                Assert.True(Shown("UIBattle/m_NoticeBadgeObject"));
                Click("UIBattle/OnNoticeButtonClick");
                WebViewObject view = UnityEngine.Object.FindObjectOfType<WebViewObject>();
                Assert.Equal("http://notice.example/notice/list_view/game/1/EN", view.Url);
                Assert.True(view.Visibility);
                Assert.False(Shown("UIBattle/m_NoticeBadgeObject"));

                Click("UIBattle/OnHelpButtonClick");
                Assert.Equal("Move", Label("UIPopupHelp/m_HelpTitleLabel"));
                Click("UIPopupHelp/m_ForwardButton");
                Click("UIPopupHelp/m_BackButton");
                Click("UIPopupHelp/m_BackButton");
                Assert.Equal("Helper", Label("UIPopupHelp/m_HelpTitleLabel"));
                GamePlayer.Key(KeyCode.Escape);
                Assert.False(Shown("UIPopupHelp") || Shown("UIPopupQuit"));
            }
        }

        [Fact]
        public void BackKeyAsksToQuitCancelKeepsTheGameOkQuits()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                GamePlayer.Key(KeyCode.Escape);
                Assert.Equal("Do you want to quit the game?", Label("UIPopupQuit/m_ContentLabel"));
                Click("UIPopupQuit/OnButtonCancelClick");
                Assert.False(Shown("UIPopupQuit") || EngineHost.QuitRequested);

                GamePlayer.Key(KeyCode.Escape);
                Click("UIPopupQuit/OnButtonOKClick");
                Assert.True(EngineHost.QuitRequested);
            }
        }

        [Fact]
        public void LanguageChangeToArabicRestartsWithShapedArabicTexts()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                GamePlayer.Key(KeyCode.Escape);
                Assert.Equal("Exit", Label("UIPopupQuit/m_TitleLabel"));
                Click("UIPopupQuit/OnButtonCancelClick");
                Click("UIBattle/m_SettingButton");
                Click("UIPopupSetting/m_LanguagePopupList");
                Click("m_LanguagePopupList/Drop-down List/14");
                Click("UIPopupInfo/OnButtonOKClick");
                Assert.True(GamePlayer.Until("LobbyScene", 2000) > 0);
                GamePlayer.Frames(10);

                Assert.Equal("Arabic", PlayerPrefs.GetString("Language"));
                Assert.Equal("Arabic", Me(game).LanguageType);
                GamePlayer.Key(KeyCode.Escape);
                Assert.Equal(ArabicSupport.ArabicFixer.Fix("خروج", true, false), Label("UIPopupQuit/m_TitleLabel"));
                Click("UIPopupQuit/OnButtonCancelClick");
                Click("UIBattle/m_SettingButton");
                Assert.Equal(ArabicSupport.ArabicFixer.Fix("العربية"), Label("UIPopupSetting/m_LanguageLabel"));
            }
        }

        [Fact]
        public void GooglePlayAchievementsLeaderboardAndSignInNeedASignedInPlayer()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Click("UIBattle/GoogleAchievementButtonClick");
                Assert.Equal(Text("Contents_Googlelogin"), Label("UIPopupInfo/m_ContentLabel"));
                Click("UIPopupInfo/OnButtonOKClick");
                Click("UIBattle/GoogleLeaderBoardButtonClick");
                Assert.Equal(Text("Contents_Googlelogin"), Label("UIPopupInfo/m_ContentLabel"));
                Click("UIPopupInfo/OnButtonOKClick");
                Click("UIBattle/m_SettingButton");
                Click("UIPopupSetting/m_SnsCenterButton");

                Assert.Equal(Text("Popup_Setting_Btn_Disconnected"), Label("UIPopupSetting/m_SnsCenterConnectedLabel"));
                Assert.Equal(GallgUtility.GetDeviceID(), Me(game).UserID);
            }
        }

        static string Text(string p_Key)
        {
            return DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Key);
        }

        static void Click(string p_Path)
        {
            Assert.True(GamePlayer.Click(p_Path), "no active object " + p_Path);
            GamePlayer.Frames(5);
        }

        // A ranking's key on the server: this period's or the one before.
        static string Period(int p_PlayMode, int p_RankType, bool p_Before)
        {
            DateTime now = DateTime.Now;
            return p_PlayMode + "/" + (p_Before ? GameServer.PreviousPeriodKey(p_RankType, now) : GameServer.PeriodKey(p_RankType, now));
        }

        static GameUser Me(GameSession p_Game)
        {
            return p_Game.Server.Users[GallgUtility.GetDeviceID()];
        }

        // A player who logged in from that phone and took the name.
        static GameUser Phone(GameSession p_Game, string p_Id, string p_Name)
        {
            using (HttpClient client = new HttpClient())
                client.PostAsync(p_Game.Server.UrlHead + "user/login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserID", p_Id } })).Wait();
            p_Game.Server.Users[p_Id].NickName = p_Name;
            return p_Game.Server.Users[p_Id];
        }

        // Last month's best of the story mode: Alice first with her message, the player second, asked for a message.
        static GameUser HallOfFame(GameSession p_Game)
        {
            string month = "1101/" + GameServer.PreviousPeriodKey(703, DateTime.Now);
            GameUser alice = Phone(p_Game, "phone-a", "Alice");
            alice.Scores[month] = 9000;
            alice.HonorMonth = month.Substring(5);
            alice.HonorMessage = "See you at the top!";
            GameUser me = Phone(p_Game, GallgUtility.GetDeviceID(), "Pilot");
            me.Scores[month] = 8000;
            p_Game.StartInLobby(null);
            Assert.True(Shown("UIPopupHallofFameInputField"));
            return me;
        }
    }
}

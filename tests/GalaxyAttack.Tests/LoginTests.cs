using System.Collections.Generic;
using System.Net.Http;
using GalaxyAttack.Player;
using UnityEngine;
using Xunit;

namespace GalaxyAttack.Tests
{
    public class LoginTests
    {
        [Fact]
        public void GuestLogsInDownloadsTheDataAndReachesTheLobby()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby(null);

                Assert.Equal("3000", GameSession.Label("UIResources/m_GoldLabel"));
                Assert.Equal("50", GameSession.Label("UIResources/m_RubyLabel"));
                Assert.Equal("5", GameSession.Label("UIResources/m_EnergyLabel"));
                Assert.True(CYNOVIA.Common.Utils.DontDestroySingleton<TableLoadManager>.instance.is_all_data_load_finished());
                Assert.Equal(game.User.UserSN, CYNOVIA.Common.Utils.DontDestroySingleton<data_manager>.instance.user_info.m_LoginData.data.UserSN);
            }
        }

        [Fact]
        public void AppVersionBelowTheServersLimitShowsTheUpdatePopupAndStaysInLogin()
        {
            using (GameSession game = new GameSession())
            {
                game.Server.Settings["AndroidLimitVersion"] = "2.0.0";
                game.StartGame();

                Assert.Equal(-1, GamePlayer.Until("LobbyScene", 900));
                Assert.Equal("LoginScene", EngineHost.ActiveScene);
                Assert.True(GameSession.Shown("UIPopupInfo/m_ContentLabel"));
                Assert.Empty(game.Server.Users);
            }
        }

        [Fact]
        public void AppVersionAboveTheServersLimitLogsIn()
        {
            using (GameSession game = new GameSession())
            {
                game.Server.Settings["AndroidLimitVersion"] = "0.9.5";
                game.StartInLobby(null);

                Assert.Single(game.Server.Users);
            }
        }

        [Fact]
        public void NewGuestSetsANickname()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby("Pilot");

                Assert.Equal("Pilot", GameSession.Label("UIBattle/m_UserNameLabel"));
                Assert.Equal("Pilot", game.User.NickName);
                Assert.False(GameSession.Shown("UIPopupSingleInputField"));
            }
        }

        [Theory]
        [InlineData("", "Contents_UserName")]
        [InlineData("Al", "Errorcode_105")]
        [InlineData("Taken", "Errorcode_104")]
        public void NicknameMistakesShowTheirNotice(string p_Name, string p_TextKey)
        {
            using (GameSession game = new GameSession())
            {
                OtherPlayerNamed(game, "Taken");
                game.StartInLobby(p_Name);

                Assert.Equal(TextOf(p_TextKey), GameSession.Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal("", GameSession.Label("UIBattle/m_UserNameLabel"));
                Assert.True(GameSession.Shown("UIPopupSingleInputField"));
            }
        }

        static string TextOf(string p_Key)
        {
            return CYNOVIA.Common.Utils.DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Key);
        }

        // Another player, who logged in on another phone and took the name.
        static void OtherPlayerNamed(GameSession p_Game, string p_Name)
        {
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage login = client.PostAsync(p_Game.Server.UrlHead + "user/login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserID", "other-phone" } })).Result;
                Newtonsoft.Json.Linq.JObject data = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JObject.Parse(login.Content.ReadAsStringAsync().Result)["data"];
                string url = p_Game.Server.UrlHead + "user/nickname/" + data["UserSN"] + "/" + data["UserAuthCode"];
                client.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string> { { "NickName", p_Name } })).Wait();
            }
        }
    }
}

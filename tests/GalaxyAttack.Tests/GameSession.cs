using System;
using System.Collections.Generic;
using System.Linq;
using CYNOVIA.Common.Utils;
using GalaxyAttack.Player;
using GalaxyAttack.Server;
using UnityEngine;
using Xunit;

namespace GalaxyAttack.Tests
{
    // The game as the player starts it, against the server stand-in on a free port of this machine.
    public sealed class GameSession : IDisposable
    {
        public readonly GameServer Server = new GameServer(0);

        public GameSession()
        {
            Server.Start();
            Environment.SetEnvironmentVariable("GALAXY_SERVER_URL", Server.UrlHead);
            PlayerPrefs.DeleteAll();
            GamePlayer.Reset();
        }

        public void StartGame()
        {
            GamePlayer.Start(GamePlayer.FirstScene);
        }

        // From the logo through the login to the lobby, nickname set. A new guest gets the free trial after the nickname;
        // unless the test asks for it, the guest is one who had it before.
        public void StartInLobby(string p_NickName = "Pilot", bool p_FreeTrial = false)
        {
            StartGame();
            Assert.True(GamePlayer.Until("LobbyScene", 2000) >= 0, "the lobby was not reached");
            GamePlayer.Frames(10);
            if (p_NickName == null) return;
            if (!p_FreeTrial)
            {
                ClientGameAccessPacket info = DontDestroySingleton<data_manager>.instance.user_info;
                info.m_UserData.data.UserGameData.ExperienceFree = Server.Users.Values.Single(x => x.UserSN == info.m_LoginData.data.UserSN).ExperienceFree = 1;
            }
            Assert.True(GamePlayer.Input("m_UserNameInput", p_NickName));
            Assert.True(GamePlayer.Click("UIPopupSingleInputField/m_OKButton"));
            GamePlayer.Frames(10);
        }

        public GameUser User { get { return Server.Users.Values.Single(); } }

        // The text of the active label at that path.
        public static string Label(string p_Path)
        {
            GameObject go = GamePlayer.Find(p_Path);
            Assert.True(go != null, "no active object " + p_Path);
            return go.GetComponent<UILabel>().text;
        }

        public static bool Shown(string p_Path)
        {
            return GamePlayer.Find(p_Path) != null;
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}

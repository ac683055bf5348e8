using DigitalRuby.SoundManagerNamespace;
using GalaxyAttack.Player;
using UnityEngine;
using Xunit;

namespace GalaxyAttack.Tests
{
    public class LogoSceneTests
    {
        [Fact]
        public void LogoShowsThenHandsOverToLoginWithStoredSoundSettings()
        {
            PlayerPrefs.DeleteAll();
            GamePlayer.Reset();
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("Sfx", 0);
            GamePlayer.Start("LogoScene");
            GamePlayer.Frames(30);

            Assert.Contains("LogoScene/Logo", GamePlayer.Screen());
            Assert.True(GamePlayer.Until("LoginScene", 600) > 0);
            Assert.Equal(1f, SoundManager.MusicVolume);
            Assert.Equal(0f, SoundManager.SoundVolume);
        }
    }
}

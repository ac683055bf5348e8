using System;
using System.Linq;
using CYNOVIA.Common.Utils;
using GalaxyAttack.Player;
using GalaxyAttack.Server;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace GalaxyAttack.Tests
{
    // The game's flow around the stages: bosses, pause and exit, game over and continues, ads, and the planets.
    public class IngameFlowTests
    {
        const string Over = "m_UIIngameOver/", PlanetOver = "m_UIIngameOverPlanet/";
        static readonly string[] s_Planet = { "UIBattle/OnPlanetModeButtonClick", "UIPlanetItem0/m_Button", "UIPopupPlanet/OnPlanetChallengeButtonClick" };

        // The game's data files, found as the in-game tests find them.
        public IngameFlowTests() { new IngameTests(); }

        static InGameManager Game { get { return IngameTests.Game; } }
        static StageManager Stages { get { return IngameTests.Stages; } }
        static Ingame_Infomation_Data Info { get { return IngameTests.Info; } }
        static InGameItemManager Items { get { return NormalSingleton<InGameItemManager>.instance; } }
        static data_manager Data { get { return DontDestroySingleton<data_manager>.instance; } }

        static string Text(string p_Key) { return DontDestroySingleton<TextLocalizeManager>.instance.GetLocalizeText(p_Key); }
        static string Label(string p_Path) { return GameSession.Label(p_Path); }
        static bool Shown(string p_Path) { return GameSession.Shown(p_Path); }
        static void Click(string p_Path) { Assert.True(GamePlayer.Click(p_Path), p_Path); }
        static void Lobby() { Assert.True(GamePlayer.Until("LobbyScene", 300) >= 0, "the lobby was not reached"); }

        // From the lobby: the clicks that start the game, then the game until its first stage plays.
        static void Enter(params string[] p_Clicks)
        {
            UnityEngine.Random.InitState(20170101);
            foreach (string click in p_Clicks) Click(click);
            Assert.True(GamePlayer.Until("IngameScene", 300) >= 0, "the game did not start");
            Assert.True(Play(() => Stages._StageState == StageState.Stage_Play, 600));
        }

        // Frames until the condition holds; every 10 frames the finger moves the ship (see Target).
        static bool Play(Func<bool> p_Done, int p_MaxFrames)
        {
            for (int i = 0; i < p_MaxFrames; i++)
            {
                if (p_Done()) return true;
                if (i % 10 == 0 && Game.MainShip != null && Game.MainShip.ShipState == ShipState.Play) IngameTests.DragTo(Target());
                else GamePlayer.Frames(1);
            }
            return p_Done();
        }

        static float? s_Charge;

        // Under the lowest falling item, the boss's nearest live part (beside its guarded middle once the parts are gone) or
        // the nearest enemy, wherever the fewest enemy bullets, diving enemies, beams and charges come down.
        static float Target()
        {
            float at = Game.MainShip.m_Trans.position.x, line = Game.MainShip.m_Trans.position.y;
            Boss boss = Stages.CurrentStage is BossStage && Stages.m_Boss.gameObject.activeSelf ? Stages.m_Boss : null;
            Boss_Parts part = boss == null ? null : boss.m_Boss_Parts.Where(b => !b.IsDeath).OrderBy(b => Mathf.Abs(b.m_Trans.position.x - at)).FirstOrDefault();
            Enemy enemy = Stages.m_EnemyList.Where(e => e.State != Enemy_State.DEATH && e.m_Renderer.isVisible && e.m_Trans.position.y > 0f).OrderBy(e => Mathf.Abs(e.m_Trans.position.x - at)).FirstOrDefault();
            IngameItem item = Items.IngameItemList.Where(x => x.gameObject.activeInHierarchy && x.m_Trans.position.y > line).OrderBy(x => x.m_Trans.position.y).FirstOrDefault();
            float target = item != null ? item.m_Trans.position.x : part != null ? part.m_Trans.position.x
                : boss != null ? boss.m_Trans.position.x + (boss is Scorpion ? 1.3f : 0f) : enemy != null ? enemy.m_Trans.position.x : 0f;
            Boss_Parts_Laser laser = boss == null ? null : boss.m_Boss_Parts.OfType<Boss_Parts_Laser>().FirstOrDefault(l => l.m_LaserObj.activeInHierarchy);
            // Aphrodite charges at where the ship was when it began.
            bool charge = boss is Aphrodite && boss.GetState() == (int)Aphrodite.BossState.BodyCheck;
            s_Charge = charge ? s_Charge ?? at : (float?)null;
            float[] divers = Stages.m_EnemyList.Where(e => e.State != Enemy_State.DEATH && e.m_Trans.position.y < line + 4f).Select(e => e.m_Trans.position.x).ToArray();
            return Enumerable.Range(-8, 17).Select(i => i * 0.5f).OrderBy(x => Mathf.Abs(x - target) + 10 * Shots(x) + 10 * divers.Count(d => Mathf.Abs(d - x) < 1.2f)
                + (laser != null && Mathf.Abs(x - laser.m_Trans.position.x) < 1.5f ? 100 : 0) + (charge && Mathf.Abs(x - s_Charge.Value) < 3f ? 100 : 0)).First();
        }

        // The enemy bullets that reach the ship's line near that x.
        static int Shots(float p_X)
        {
            Ship ship = Game.MainShip;
            float y = ship.m_Trans.position.y, reach = ship.m_Shield != null && ship.m_Shield.ShieldActiveCheck() ? 1.2f : 0.7f;
            return Object.FindObjectsOfType<UbhBullet>().Count(b =>
            {
                Vector3 at = b.transform.position, up = b.transform.up;
                if (!b._Shooting || !b.CompareTag("EnemyBullet") || at.y < y - 0.5f || up.y > -0.1f) return false;
                return Mathf.Abs(at.x + up.x * (y - at.y) / up.y - p_X) < reach;
            });
        }

        // The last ships lost: a hit whenever a ship has played a few frames, until the game ends.
        static void Lose()
        {
            while (Game._InGameState != InGameState.End)
            {
                Assert.True(Play(() => Game.MainShip != null && Game.MainShip.ShipState == ShipState.Play && Game._InGamePlayerState == InGamePlayerState.PlayerPlay, 1200), "no ship came to play");
                GamePlayer.Frames(5);
                if (Game.MainShip == null || Game.MainShip.ShipState != ShipState.Play) continue;
                TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit);
                GamePlayer.Frames(2);
            }
            GamePlayer.Frames(2);
        }

        static void PickUpGold() { Assert.True(Play(() => Info.m_Gold > 0, 3000), "no gold picked up"); }

        static void PauseAndExit()
        {
            Click("UiIngameController/m_UiPlayTypeButtonArr0");
            Click("UIPopupPause/OnExitButtonClick");
            Lobby();
        }

        // ---- the jobs ----

        [Fact]
        public void BossModeBringsTheStagesBossWhichDiesForItsScoreAndItemsAndTheNextBossFollows()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Enter("m_BossModeButton");
                Boss boss = Stages.m_Boss;
                Assert.IsType<Aphrodite>(boss);
                Assert.True(Shown("UiIngameController/m_BossWarningObject"));
                Assert.True(Play(() => Shown("UiIngameController/m_BossGaugeObject"), 300));
                int score = Info.m_Score;

                Assert.True(Play(() => !boss.gameObject.activeSelf, 4000), "the boss was not shot down");
                Assert.Equal(1, Info.m_BossAccumulateCount);
                Assert.True(Info.m_Score >= score + boss.BossInfo.Score);
                Assert.True(Play(() => Items.IngameItemList.Count >= boss.BossInfo.BossItemMin, 60));

                Assert.True(Play(() => Stages.m_Boss is Scorpion && Stages._StageState == StageState.Stage_Play, 2000));
                Assert.Equal("2", IngameTests.Ui("m_StageNumLabel"));
            }
        }

        [Fact]
        public void PauseHoldsTheGameContinueCountsDownAndExitSendsTheResult()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Enter("m_StoryModeButton");
                PickUpGold();
                Click("UiIngameController/m_UiPlayTypeButtonArr0");
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(0f, UbhSingletonMonoBehavior<UbhTimer>.Instance.DeltaTime);
                Assert.True(Shown("UIPopupPause"));
                Vector3 ship = Game.MainShip.m_Trans.position;
                GamePlayer.Frames(60);
                Assert.Equal(ship, Game.MainShip.m_Trans.position);

                Click("UIPopupPause/OnContinueButtonClick");
                Assert.False(Shown("UIPopupPause"));
                GamePlayer.Frames(150);
                UISprite count = GamePlayer.Find("UiIngameController/m_CountDownSprite").GetComponent<UISprite>();
                Assert.Equal("Ui_Img_Num1", count.spriteName);
                Assert.Equal(0f, Time.timeScale);
                GamePlayer.Frames(40);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(count.enabled);

                // The app sent to the background holds the game too.
                EngineHost.SendApplicationPause(true);
                Assert.Equal(0f, Time.timeScale);
                Assert.True(Shown("UIPopupPause"));

                Click("UIPopupPause/OnExitButtonClick");
                Lobby();
                Assert.Null(game.User.Game);
                Assert.Equal(3000 + Info.m_Gold, game.User.Gold);
                Assert.Equal(Info.m_ItemBox, game.User.BoxCount);
                Assert.Equal(1, game.User.PlayCount);
                GamePlayer.Frames(10);
                Assert.Equal((3000 + Info.m_Gold).ToString(), Label("UIResources/m_GoldLabel"));
            }
        }

        // Each continue costs 5 rubies more; with too few the code's notice comes and the game stays over.
        [Fact]
        public void TheLastShipLostEndsTheGameAndRubiesBuyContinuesAtARisingPrice()
        {
            using (GameSession game = new GameSession())
            {
                game.Server.Settings["StartInventory"]["Cash"] = 12;
                game.StartInLobby();
                Enter("m_StoryModeButton");
                Lose();
                Assert.Equal(Info.m_Score.ToString("0,0"), Label(Over + "m_Label_Score"));
                Assert.Equal(Info.m_Gold.ToString(), Label(Over + "m_Label_Gold"));
                Assert.Equal("-5", Label("OnMoneyContinueButtonClick/m_Label_RubyCountFront"));

                Click(Over + "OnMoneyContinueButtonClick");
                Assert.Equal(string.Format(Text("Contents_Ingame_3Ruby"), 5), Label("UIPopupInfo/m_ContentLabel"));
                Click("UIPopupInfo/OnButtonOKClick");
                GamePlayer.Frames(2);
                Assert.Equal(7, game.User.Cash);
                Assert.Equal(1, game.User.Game.ContinueCount);
                Assert.False(Shown("m_UIIngameOver"));
                Assert.True(Play(() => Game._InGamePlayerState == InGamePlayerState.PlayerPlay, 600), "no ship came back");
                Assert.Equal(InGameState.Play, Game._InGameState);

                Lose();
                Assert.Equal("-10", Label("OnMoneyContinueButtonClick/m_Label_RubyCountFront"));
                Click(Over + "OnMoneyContinueButtonClick");
                Assert.Equal(Text("Contents_Ingame_NoRuby"), Label("UIPopupInfo/m_ContentLabel"));
                Click("UIPopupInfo/OnButtonOKClick");
                GamePlayer.Frames(10);
                Assert.Equal(1, game.User.Game.ContinueCount);
                Assert.Equal(InGameState.End, Game._InGameState);

                Click(Over + "OnExitButtonClick");
                Lobby();
                Assert.Equal(1, game.User.PlayCount);
                GamePlayer.Frames(10);
                Assert.Equal("7", Label("UIResources/m_RubyLabel"));
            }
        }

        [Fact]
        public void TheAdButtonContinuesOnceThenDoublesTheRewardOnceTheAdIsWatched()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Enter("m_StoryModeButton");
                PickUpGold();
                Lose();
                Assert.Equal(Text("Popup_Gameover_ADContinue"), Label(Over + "m_Button_AD/m_Label_Ads"));
                Click(Over + "m_Button_AD");
                Assert.False(Shown("m_UIIngameOver"));
                Assert.Equal(1, Info.m_AdvertisementAccumulateCount);

                Assert.True(Play(() => Game._InGamePlayerState == InGamePlayerState.PlayerPlay, 600));
                Lose();
                int gold = Info.m_Gold, box = Info.m_ItemBox;
                Assert.Equal(Text("Popup_Gameover_Reward2"), Label(Over + "m_Button_AD/m_Label_Ads"));
                Click(Over + "m_Button_AD");
                GamePlayer.Frames(2);
                Assert.Equal(2 * gold, Info.m_Gold);
                Assert.Equal(2 * box, Info.m_ItemBox);
                Assert.Equal((2 * gold).ToString(), Label(Over + "m_Label_Gold"));
                Assert.False(Shown(Over + "m_Button_AD"));
                Assert.False(Shown(Over + "OnMoneyContinueButtonClick"));

                Click(Over + "OnExitButtonClick");
                Lobby();
                Assert.Equal(3000 + 2 * gold, game.User.Gold);
                Assert.Equal(2, game.User.Missions[603].List.Single(t => t.Index == 603003).CurrentValue);
            }
        }

        [Fact]
        public void APlanetPlaysItsStagesToThePortalGivesItsRewardsAndTheNextPlanetFollows()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Click(s_Planet[0]);
                Assert.False(GamePlayer.Find("UIPlanetItem0/m_LockSprite").GetComponent<UISprite>().enabled);
                Assert.True(GamePlayer.Find("UIPlanetItem1/m_LockSprite").GetComponent<UISprite>().enabled);
                Click(s_Planet[1]);
                Assert.Equal(Text("Planet_Name_01"), Label("UIPopupPlanet/m_PlanetTitleLabel"));
                Assert.Equal("500", Label("UIPopupPlanet/m_RewardItemLabelArr0"));
                Enter(s_Planet[2]);
                Assert.Equal(4, game.User.PlanetStamina);
                Assert.Equal(1001, Stages._StageInfo.Index);

                Assert.True(Play(() => Shown("m_UIIngameOverPlanet"), 8000), "the planet was not played");
                GamePlayer.Frames(2);
                Assert.True(Shown(PlanetOver + "m_SuccessLabel"), "the planet was not cleared");
                Assert.Equal(1003, Stages._StageInfo.Index);
                Assert.Equal(new[] { 1 }, game.User.PlanetPlayList);
                Assert.Equal(3000 + 500 + Info.m_Gold, game.User.Gold);
                Assert.Equal(5, game.User.PlanetStamina);
                Assert.Contains(1, Data.user_info.m_UserData.data.UserPlanetPlayList);

                Click(PlanetOver + "m_NextButton");
                Assert.True(Play(() => Stages != null && Stages._StageInfo != null && Stages._StageInfo.Index == 1004, 600));
                Assert.Equal(4, game.User.PlanetStamina);
                Assert.Equal("4", IngameTests.Ui("m_StageNumLabel"));
            }
        }

        // ---- the rules the jobs rest on ----

        static void Damage(Component p_Part, int p_Damage) { p_Part.gameObject.SendMessage("DamageCheck", p_Damage); }

        // The boss of each boss stage of the data: its attack state machine fires its parts' shots; the parts take the
        // damage (the bomb's, here) while they stand, then the body, which turns at half its HP and dies at none.
        [Theory]
        [InlineData(0, typeof(Aphrodite))]
        [InlineData(1, typeof(Scorpion))]
        [InlineData(2, typeof(Skull))]
        public void EachBossAttacksWithItsPartsWhichTakeTheDamageBeforeItsBody(int p_Before, Type p_Type)
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Enter("m_BossModeButton");
                for (int i = 0; i < p_Before; i++)
                {
                    Boss before = Stages.m_Boss;
                    Assert.True(Play(() => before.DamegeState == Boss.BossDamegeState.PARTS, 600));
                    while (before.gameObject.activeSelf)
                        foreach (Component part in before.GetComponentsInChildren<Boss_Parts>().Concat<Component>(before.GetComponentsInChildren<Boss_Body_Collision>())) Damage(part, 100000);
                    Assert.True(Play(() => Stages.m_Boss != before && Stages._StageState == StageState.Stage_Play, 3000), "the next boss did not come");
                }
                Boss boss = Stages.m_Boss;
                Assert.IsType(p_Type, boss);
                Assert.True(Play(() => Object.FindObjectsOfType<UbhBullet>().Any(b => b._Shooting && b.CompareTag("EnemyBullet")), 900), "the boss never fired");

                Boss_Body_Collision body = boss.GetComponentInChildren<Boss_Body_Collision>();
                int hp = boss.BossInfo.BossHP, all = hp + boss.BossInfo.PartsHP.Take(boss.m_Boss_Parts.Length).Sum(), partHp = boss.m_Boss_Parts[0].m_HP;
                Damage(body, 100);
                Assert.Equal(hp, boss.m_MainBodyHP);
                Damage(boss.m_Boss_Parts[0], 100);
                Assert.Equal(partHp - 100, boss.m_Boss_Parts[0].m_HP);

                foreach (Boss_Parts part in boss.m_Boss_Parts) Damage(part, part.m_HP);
                Assert.All(boss.m_Boss_Parts, p => Assert.True(p.IsDeath && p.GetComponentInChildren<BossTarget>().m_IsTargetDestroy && !p.PartsCollider.enabled));
                Assert.Equal(Boss.BossDamegeState.MAINBODY, boss.DamegeState);
                Assert.Equal((float)hp / all, GamePlayer.Find("m_BossGaugeObject/m_BossGaugeBar").GetComponent<UISprite>().fillAmount, 3);

                Damage(body, hp / 2 - 1);
                Assert.Equal(Boss.BossDamegeState.MAINBODY, boss.DamegeState);
                Damage(body, 2);
                Assert.Equal(Boss.BossDamegeState.MAINBODY_HALF, boss.DamegeState);
                int score = Info.m_Score;
                Damage(body, boss.m_MainBodyHP);
                Assert.False(boss.gameObject.activeSelf);
                Assert.Equal(p_Before + 1, Info.m_BossAccumulateCount);
                Assert.True(Info.m_Score >= score + boss.BossInfo.Score);
            }
        }

        // Retry plays the failed planet again for energy and the list goes back to the lobby; every third run from the
        // planet's result shows the interstitial before the next scene; with no energy left the planet won't start.
        [Fact]
        public void PlanetRetriesCostEnergyEveryThirdShowsTheInterstitialAndNoEnergyStartsNothing()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Enter(s_Planet);
                for (int run = 1; run <= 4; run++)
                {
                    Lose();
                    InGameManager before = Game;
                    Click(PlanetOver + "m_RetryButton");
                    Assert.Equal(run % 3, PlayerPrefs.GetInt("AdmobCheckCount"));
                    Assert.Equal(run == 3, Data.m_isAdmobAction);
                    Assert.True(Play(() => Game != before && Stages._StageState == StageState.Stage_Play, 600), "the planet did not start again");
                    Assert.False(Data.m_isAdmobAction);
                    Assert.Equal(1001, Stages._StageInfo.Index);
                    Assert.Equal(4 - run, game.User.PlanetStamina);
                }
                Lose();
                Click(PlanetOver + "m_ListButton");
                Lobby();

                foreach (string click in s_Planet) Click(click);
                Assert.Equal(Text("Shop_LackEnergy"), Label("UIPopupInfo/m_ContentLabel"));
                Assert.Equal(-1, GamePlayer.Until("IngameScene", 60));
            }
        }

        // A planet retried from its result is a game of its own: what the failed run left waiting doesn't reach it, so its
        // ships come and go until its own result shows (the ship left standing, each result looked at for a while).
        [Fact]
        public void RetriedPlanetsLoseTheirShipsToTheirOwnResult()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                UnityEngine.Random.InitState(1);
                foreach (string click in s_Planet) Click(click);
                for (int run = 1; run <= 3; run++)
                {
                    Assert.True(Stand(() => Shown("m_UIIngameOverPlanet"), 4000), "run " + run + " did not end");
                    if (run == 3) break;
                    GamePlayer.Frames(150);
                    InGameManager before = Game;
                    Click(PlanetOver + "m_RetryButton");
                    Assert.True(Stand(() => Game != before && !Shown("m_UIIngameOverPlanet"), 300), "run " + run + " was not retried");
                }
            }
        }

        // Frames until the condition holds, the ship left standing.
        static bool Stand(Func<bool> p_Done, int p_MaxFrames)
        {
            for (int i = 0; i < p_MaxFrames && !p_Done(); i++) GamePlayer.Frames(1);
            return p_Done();
        }

        // A failed planet run reports its result at once and may go on after an ad; its next report brings only what the
        // run added since, so the server counts the run once.
        [Fact]
        public void AFailedPlanetRunThatGoesOnIsCountedOnce()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                Enter(s_Planet);
                PickUpGold();
                Lose();
                GamePlayer.Frames(2);
                int kills = Info.m_BlowFlyAccumulateCount;
                Assert.Equal(3000 + Info.m_Gold, game.User.Gold);
                Assert.Equal(1, game.User.PlayCount);
                Click(PlanetOver + "m_Button_AD");

                Assert.True(Play(() => Info.m_BlowFlyAccumulateCount > kills, 2000), "no blowfly shot down");
                PauseAndExit();
                Assert.Equal(3000 + Info.m_Gold, game.User.Gold);
                Assert.Equal(1, game.User.PlayCount);
                Assert.Equal(Info.m_BlowFlyAccumulateCount, game.User.Missions[601].List.Single(t => t.Index == 601001).CurrentValue);
            }
        }

        // The last free play of a trial fighter: its result has the client load the player's data again, so the lobby
        // tells that the trial is over.
        [Fact]
        public void TheLastFreePlayOfATrialFighterEndsItsTrialBackInTheLobby()
        {
            using (GameSession game = new GameSession())
            {
                game.StartInLobby();
                game.User.Ships.Single().Deck = 0;
                game.User.Ships.Add(new UserMachine { ListSN = 90, Index = 10003, FreeType = 1, PlayCount = 4, Deck = 1 });
                GamePlayer.Reset();
                game.StartInLobby(null);
                Click("m_StoryModeButton");
                Assert.Equal(Text("Event_ExperienceOver"), Label("UIPopupMoneyInfo/m_Label_Message"));
                Enter("UIPopupMoneyInfo/OnOKButtonClick");

                PauseAndExit();
                GamePlayer.Frames(10);
                Assert.Equal(5, game.User.Ships.Single(x => x.ListSN == 90).PlayCount);
                Assert.Equal(Text("Event_ExperienceEnd"), Label("UIPopupMoneyInfo/m_Label_Message"));
            }
        }
    }
}

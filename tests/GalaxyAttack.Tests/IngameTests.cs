using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CYNOVIA.Common.Utils;
using GalaxyAttack.Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace GalaxyAttack.Tests
{
    // The game itself: a stage started from the lobby's story button and played with the player's touches.
    public class IngameTests
    {
        // The game's data files (patterns, formations) of this checkout, wherever the tests were built.
        public IngameTests()
        {
            string folder = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourceFile()), "../../src/Assets/Resources"));
            if (Directory.Exists(folder)) Resources.Folder = folder;
        }

        static string SourceFile([CallerFilePath] string p_Path = "") { return p_Path; }

        internal static InGameManager Game { get { return NormalSingleton<InGameManager>.instance; } }
        internal static StageManager Stages { get { return NormalSingleton<StageManager>.instance; } }
        internal static Ingame_Infomation_Data Info { get { return DontDestroySingleton<InGameDataManager>.instance.m_IngameInfomationData; } }
        static Ingame_Player_Data PlayerData { get { return DontDestroySingleton<InGameDataManager>.instance.m_PlayerData; } }
        static InGameItemManager Items { get { return NormalSingleton<InGameItemManager>.instance; } }
        static table_IngameItem ItemTable { get { return DontDestroySingleton<TableLoadManager>.instance.get_table<table_IngameItem>(); } }

        internal static string Ui(string p_Label) { return GameSession.Label("UiIngameController/" + p_Label); }

        // Lobby, story button, the stage count-down: the first stage is playing.
        static void StartStory(GameSession p_Game)
        {
            p_Game.StartInLobby();
            StoryButton();
            Assert.True(GamePlayer.Until("IngameScene", 300) >= 0, "the game did not start");
            Assert.True(PlayUntil(() => Stages._StageState == StageState.Stage_Play, 600, null));
        }

        // The game's draws from here on do not hang on what the lobby drew before.
        static void StoryButton()
        {
            UnityEngine.Random.InitState(20170101);
            Assert.True(GamePlayer.Click("m_StoryModeButton"));
        }

        // Frames until the condition holds; every 10 frames the finger drags the ship toward the target x, if any.
        // Never into a boss stage (the bosses are not played here).
        static bool PlayUntil(Func<bool> p_Done, int p_MaxFrames, Func<float?> p_Target)
        {
            for (int i = 0; i < p_MaxFrames; i++)
            {
                if (p_Done()) return true;
                Assert.False(Stages.CurrentStage is BossStage, "the boss stage came first");
                float? target = p_Target != null && i % 10 == 0 && Game.MainShip != null ? p_Target() : null;
                if (target.HasValue) DragTo(target.Value);
                else GamePlayer.Frames(1);
            }
            return p_Done();
        }

        internal static void DragTo(float p_X)
        {
            GamePlayer.Drag(ScreenX(Game.MainShip.m_Trans.position.x), 300, ScreenX(p_X), 300, 9);
        }

        // World x on the 720-pixel-wide screen: the play area is 9 units wide.
        static float ScreenX(float p_X) { return (p_X / 4.5f + 1f) * 360f; }

        // The enemy bullets coming down near that x.
        static int Shots(float p_X)
        {
            return Object.FindObjectsOfType<UbhBullet>().Count(b => b._Shooting && b.CompareTag("EnemyBullet") && b.transform.position.y < 2f && Mathf.Abs(b.transform.position.x - p_X) < 1.2f);
        }

        // Under the nearest enemy on screen, out of the way of the enemy bullets.
        static float? Hunt()
        {
            Enemy[] enemies = OnScreen();
            if (enemies.Length == 0) return 0f;
            float x = Game.MainShip.m_Trans.position.x;
            return enemies.Select(e => e.m_Trans.position.x).OrderBy(e => Mathf.Abs(e - x) + 3 * Shots(e)).First();
        }

        static Enemy[] Alive() { return Stages.m_EnemyList.Where(e => e.State != Enemy_State.DEATH).Distinct().ToArray(); }

        static Enemy[] OnScreen() { return Alive().Where(e => e.m_Renderer.isVisible && e.m_Trans.position.y > 0f).ToArray(); }

        [Fact]
        public void StoryModeStartsTheFirstStageWithTheDecksShip()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);

                Assert.Equal(1101, game.User.Game.PlayMode);
                Ship ship = Game.MainShip;
                Assert.IsType<Nor_Canon>(ship);
                Assert.Equal("Helper_UnaOne(Clone)", ship.m_HelperPoint.GetChild(0).name);
                Assert.All(ship.m_Assitant_MachinePoints, p => Assert.IsType<Assistant_Canon>(p.GetComponentInChildren<Assistant_Machine>()));
                Assert.NotNull(ship.m_Shield);
                Assert.Equal(2, PlayerData.m_ShieldCount);
                Assert.Equal("1", Ui("m_StageNumLabel"));
                Assert.Equal(ShipState.Play, ship.ShipState);
            }
        }

        [Fact]
        public void ShipFollowsTheFingerShootsDownEnemiesAndClearsTheStage()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);

                GamePlayer.Drag(360, 300, 90, 300, 30);
                Assert.InRange(Game.MainShip.m_Trans.position.x, -3.5f, -2.5f);
                Assert.Contains(Object.FindObjectsOfType<UbhBullet>(), b => b.CompareTag("PlayerBullet") && b._Shooting);

                Assert.True(PlayUntil(() => Info.m_Score > 0, 600, null), "no enemy shot down");
                Assert.Equal(Info.m_Score.ToString("0,0"), Ui("m_ScoreLabel"));

                Assert.True(PlayUntil(() => Stages.AccumelageStageNumber == 1 && Stages._StageState == StageState.Stage_Play, 3000, Hunt), "the first stage was not cleared");
                Assert.Equal("2", Ui("m_StageNumLabel"));
                Assert.Equal(16, Alive().Length);
            }
        }

        // Away from the Bugkings until one turns to cast its web, then under it; once caught, under the Bugking that holds
        // the ship until it is shot down.
        [Fact]
        public void BugkingsWebCatchesTheShipAndShootingItDownJoinsTheShipAsUnion()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Func<float?> policy = () =>
                {
                    Bugking[] kings = Alive().OfType<Bugking>().Where(k => k.gameObject.activeInHierarchy).ToArray();
                    Bugking target = kings.FirstOrDefault(k => k.m_CatchedShip != null) ?? kings.FirstOrDefault(k => k.m_SpiderAction && k.State == Enemy_State.UNBEATABLE);
                    if (target != null) return target.m_Trans.position.x;
                    return new[] { -3.8f, -2f, 0f, 2f, 3.8f }.OrderByDescending(x => (kings.Length == 0 ? 0f : kings.Min(k => Mathf.Abs(k.m_Trans.position.x - x))) - 3 * Shots(x)).First();
                };

                Assert.True(PlayUntil(() => Stages.m_IsCatched, 3000, policy), "the web caught nothing");
                Bugking holder = null;
                Assert.True(PlayUntil(() => (holder = Alive().OfType<Bugking>().FirstOrDefault(k => k.m_CatchedShip != null)) != null, 300, null));
                Assert.Null(Game.MainShip);

                Assert.True(PlayUntil(() => holder.State == Enemy_State.DEATH, 3000, policy), "the Bugking holding the ship was not shot down");
                Assert.True(PlayUntil(() => Game.MainShip.m_ShipUnionState == ShipUnionState.Union, 300, null));
                Assert.NotNull(Game.MainShip.ShipParts);
                Assert.False(Stages.m_IsCatched);
                Assert.Equal(1, Info.m_ShipUnionAccumulateCount);
                Assert.Equal(0, PlayerData.m_PlayerCount);
            }
        }

        // Under the first item falling until the ship picks it up.
        [Fact]
        public void ShotDownEnemiesDropItemsThatTheShipPicksUp()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Assert.True(PlayUntil(() => Items.IngameItemList.Count > 0, 4000, Hunt), "no item dropped");
                IngameItem item = Items.IngameItemList[0];
                string[] group = ItemTable.get_objects(x => x.GroupType == 1).Select(x => x.PrefabName).ToArray();
                Assert.Contains(item.name, group);

                Assert.True(PlayUntil(() => !item.gameObject.activeSelf, 600, () => item.m_Trans.position.x));
                Assert.Contains(Game.MainShip.m_ItemEffectList, e => e.name == "Fx_GetItem");
                Assert.DoesNotContain(item, Items.IngameItemList);
                Assert.Equal(Info.m_Gold.ToString(), Ui("m_GoldCountLabel"));
                Assert.Equal(Info.m_ItemBox.ToString(), Ui("m_ItemBoxCountLabel"));
            }
        }

        [Fact]
        public void BombButtonAndUpSwipeFireTheEquippedBombUntilNoneIsLeft()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Assert.True(PlayUntil(() => OnScreen().Length >= 3, 600, null));
                Enemy[] targets = OnScreen();
                int[] hp = targets.Select(e => e.m_HP).ToArray();

                Assert.True(GamePlayer.Click("UiIngameController/m_BombButton"));
                Assert.Equal("2", Ui("m_BombCountLabel"));
                Assert.Contains(Object.FindObjectsOfType<ExplosionBomb>(), b => b.gameObject.activeInHierarchy);
                GamePlayer.Frames(60);
                for (int i = 0; i < targets.Length; i++) Assert.True(targets[i].State == Enemy_State.DEATH || targets[i].m_HP <= hp[i] - 50, "the blast missed " + targets[i].name);

                GamePlayer.Frames(200);
                GamePlayer.Drag(360, 200, 360, 1000, 10);
                Assert.Equal("1", Ui("m_BombCountLabel"));

                // The last bomb, once the ship is in play; then the button finds none left and nothing happens.
                GamePlayer.Frames(200);
                Assert.True(PlayUntil(() => Game.MainShip != null, 600, null));
                Assert.True(GamePlayer.Click("UiIngameController/m_BombButton"));
                GamePlayer.Frames(200);
                int bombs = Object.FindObjectsOfType<Bomb>().Length;
                Assert.True(GamePlayer.Click("UiIngameController/m_BombButton"));
                Assert.Equal(0, PlayerData.m_BombCount);
                Assert.Equal("0", Ui("m_BombCountLabel"));
                Assert.Equal(bombs, Object.FindObjectsOfType<Bomb>().Length);
            }
        }

        [Fact]
        public void HelperPowersTheShotsWingsFireBesideTheShipAndTheShieldTakesTheHit()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Ship ship = Game.MainShip;
                UbhBaseShot shot = ship.m_BulletPoint[0].GetComponentInChildren<UbhBaseShot>();
                Assert.Equal(10 + PlayerData.m_HelperInfo.Power, shot.m_Power);
                Assert.All(ship.m_Shield.m_ShieldWingArr, w => Assert.NotNull(w.GetComponentInChildren<UbhNwayShot>()));
                GamePlayer.Frames(30);
                Assert.Contains(Object.FindObjectsOfType<UbhBullet>(), b => b._Shooting && Mathf.Abs(b.transform.position.x - ship.m_Trans.position.x) > 0.8f);

                Assert.True(PlayUntil(() => ship.m_Shield.m_ShieldCollisionArr.Count(c => c.ShieldGO.activeSelf) < 3, 2500, null), "no hit on the shield");
                Assert.Same(ship, Game.MainShip);
                Assert.Equal(1, PlayerData.m_PlayerCount);
                Assert.Equal(2, ship.m_Shield.m_ShieldCollisionArr.Count(c => c.ShieldGO.activeSelf));
            }
        }

        [Fact]
        public void NitroInTheDeckWarpsAheadAndTheStageGoesOn()
        {
            using (GameSession game = new GameSession())
            {
                game.Server.Settings["StartInventory"]["Items"].Single(x => (int)x["ItemType"] == 208)["Deck"] = 1;
                game.StartInLobby();
                StoryButton();
                Assert.True(GamePlayer.Until("IngameScene", 300) >= 0);

                Assert.True(PlayUntil(() => Game.MainShip != null && Game.MainShip.ShipState == ShipState.SuperWarp, 600, null));
                Assert.Equal(StageMode.SUPER_WARP, Stages._StageMode);
                Assert.Contains(Object.FindObjectsOfType<WarpFormation>(), w => w.gameObject.activeInHierarchy);
                Assert.Equal(0, PlayerData.m_NitroCount);

                Assert.True(PlayUntil(() => Stages._StageState == StageState.Stage_Play, 1200, null));
                Assert.Equal(ShipState.Play, Game.MainShip.ShipState);
                Assert.Equal("11", Ui("m_StageNumLabel"));
                Assert.True(Info.m_Score >= PlayerData.m_NitroInfo.Score);
                Assert.Equal(10, ItemTable.get_object<table_IngameItem_Info>(70006).Get);
                Assert.Equal(16, Alive().Length);
            }
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void BulletsTakeHitPointsAndAnEnemyDiesAtZeroForItsScore()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Assert.True(PlayUntil(() => OnScreen().OfType<Bug>().Any(), 900, () => -4f));
                Enemy bug = OnScreen().OfType<Bug>().First();
                int hp = bug.m_HP, score = Info.m_Score;

                bug.gameObject.SendMessage("DamageCheck", new Ingame_Damage_Info(hp - 1, 0));
                Assert.Equal(1, bug.m_HP);
                Assert.Equal(Enemy_State.NORMAL, bug.State);

                bug.gameObject.SendMessage("DamageCheck", new Ingame_Damage_Info(1, 0));
                Assert.Equal(Enemy_State.DEATH, bug.State);
                Assert.Equal(score + 150 + Stages.m_Accumulate_Score, Info.m_Score);
                Assert.Equal(1, Info.m_BugAccumulateCount);
            }
        }

        [Fact]
        public void EnemiesDropItemsAtTheirRateFromTheirGroupByProbability()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Assert.Equal(20, Items.m_ItemDropDic[40001].Count(x => x == 1));
                ILookup<string, table_IngameItem_Info> drops = Items.m_IngameItemDic[40004].ToLookup(x => x.PrefabName);
                Assert.Equal(100, drops.Sum(x => x.Count()));
                Assert.Equal(40, drops["ItemGold"].Count());
                Assert.Equal(2, drops["ItemBooste"].Count());
                Assert.All(drops, x => Assert.Equal(1, x.First().GroupType));
            }
        }

        // Each item does what its class does when it reaches the ship.
        [Theory]
        [InlineData(70006)]
        [InlineData(70007)]
        [InlineData(70004)]
        [InlineData(70005)]
        [InlineData(70003)]
        [InlineData(70002)]
        [InlineData(70001)]
        public void EachItemDoesWhatItsClassDoes(int p_Index)
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Assert.True(PlayUntil(() => OnScreen().Length >= 2, 600, null));
                table_IngameItem_Info row = ItemTable.get_object<table_IngameItem_Info>(p_Index);
                int gold = Info.m_Gold, box = Info.m_ItemBox, score = Info.m_Score;
                IngameItem item = NormalSingleton<IngameItemPoolManager>.instance.Get_pool_object(row.PrefabName);
                item.SetIngameItem(row);
                item.m_Trans.position = Game.MainShip.m_Trans.position + Vector3.up;
                Items.IngameItemList.Add(item);
                GamePlayer.Frames(2);

                Assert.False(item.gameObject.activeSelf);
                switch (row.PrefabName)
                {
                    case "ItemGold": Assert.Equal(gold + row.Get + Stages.m_Accumulate_Gold, Info.m_Gold); Assert.Equal(Info.m_Gold.ToString(), Ui("m_GoldCountLabel")); break;
                    case "ItemRuby": Assert.True(Info.m_Score >= score + row.Get); break;
                    case "ItemBox": Assert.Equal(box + 1, Info.m_ItemBox); Assert.Equal("1", Ui("m_ItemBoxCountLabel")); break;
                    case "ItemBomb": Assert.Empty(OnScreen()); Assert.True(Info.m_Score > score); break;
                    case "ItemTimmer": Assert.True(Stages.m_IsFreeze); Assert.All(Alive(), e => Assert.Equal(0f, e.AnimatorController.GetComponent<Animator>().speed)); break;
                    case "ItemBullet": Assert.Equal(Game.MainShip.m_BulletPoint[0], Object.FindObjectsOfType<UbhLinearShot>().Single(s => s.name == "BulletItem_Canon").transform.parent); break;
                    case "ItemBooste": Assert.Equal(ShipState.SuperWarp, Game.MainShip.ShipState); Assert.Equal(2, Stages.AccumelageStageNumber); break;
                }
            }
        }

        // A second freeze while one lasts holds the enemies its whole time again.
        [Fact]
        public void ASecondFreezeLastsItsWholeTime()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                Assert.True(PlayUntil(() => OnScreen().Length >= 2, 600, null));
                Stages.AllEnemyFreeze(2f);
                GamePlayer.Frames(60);
                Stages.AllEnemyFreeze(2f);
                GamePlayer.Frames(90);
                Assert.True(Stages.m_IsFreeze);
                GamePlayer.Frames(40);
                Assert.False(Stages.m_IsFreeze);
            }
        }

        // A hit costs a life and the next ship comes; the last one ends the game, whose result the server keeps.
        [Fact]
        public void HitsCostLivesAndTheLastEndsTheGameWithItsResult()
        {
            using (GameSession game = new GameSession())
            {
                StartStory(game);
                TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit);
                Assert.Null(Game.MainShip);
                Assert.True(PlayUntil(() => Game.MainShip != null && Game._InGamePlayerState == InGamePlayerState.PlayerPlay, 1200, null));
                Assert.Equal(0, PlayerData.m_PlayerCount);
                Assert.False(GamePlayer.Find("UiIngameController/m_PlayerSprite").GetComponent<UISprite>().enabled);

                Assert.True(PlayUntil(() => Game.MainShip.ShipState == ShipState.Play, 300, null));
                TC_player_message_manager.send_hero_message(e_message_manager.e_message_inside_axf_ingame_player_hit);
                GamePlayer.Frames(2);
                Assert.Equal(InGameState.End, Game._InGameState);
                Assert.Equal(Info.m_Score.ToString("0,0"), GameSession.Label("m_UIIngameOver/m_Label_Score"));

                Assert.True(GamePlayer.Click("m_UIIngameOver/OnExitButtonClick"));
                Assert.True(GamePlayer.Until("LobbyScene", 300) >= 0);
                Assert.Null(game.User.Game);
                Assert.Equal(1, game.User.PlayCount);
                Assert.Equal(3000 + Info.m_Gold, game.User.Gold);
                Assert.Equal(1, game.User.Shields.Single().Count);
                Assert.Equal(Math.Min(30, Info.m_BlowFlyAccumulateCount), game.User.Missions[601].List.Single(t => t.Index == 601001).CurrentValue);
            }
        }
    }
}

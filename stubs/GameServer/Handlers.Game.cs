// Part of the game-server stand-in: not the real server, only as deep as the client's jobs need (see GameServer.cs).
// The game server's answers about play: starting and ending a game, continues, ranks, hall of fame, missions and the
// battle box.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GalaxyAttack.Server
{
    public partial class GameServer
    {
        static readonly int[] s_RankTypes = { 701, 702, 703 };
        static readonly string[] s_PeriodNames = { "Day", "Week", "Month" };

        // POST ingame/gamestart {PlayMode, Deck}
        JObject GameStart(Request p_Request)
        {
            GameUser user = p_Request.User;
            int mode = p_Request.Int("PlayMode");
            int deck = p_Request.Int("Deck");
            if (mode < 1101 || mode > 1103 || deck < 1 || deck > 3) throw new GameError(BAD_REQUEST, "bad PlayMode or Deck");
            if (!user.Ships.Any(x => x.Deck == deck)) throw new GameError(BAD_REQUEST, "no fighter in deck " + deck);
            if (user.DeckItems().Any(x => x.Value.Deck == deck && TrialEnded(x.Key, x.Value))) throw new GameError(EXPERIENCE_ENDED, "free trial ended");
            int spend = 0;
            if (mode == 1103)
            {
                if (user.PlanetStamina < 1) throw new GameError(NOT_ENOUGH_ENERGY, "not enough energy");
                spend = 1;
                SpendStamina(user, spend);
            }
            user.Game = new GamePlay { GameExecCode = NewCode(16), PlayMode = mode, Deck = deck };
            return new JObject
            {
                ["data"] = new JObject
                {
                    ["GameExecCode"] = user.Game.GameExecCode,
                    ["SpendPlanetStamina"] = spend,
                    ["PlanetStaminaCooltime"] = StaminaCooltime(user),
                    ["ContinueCount"] = 0
                }
            };
        }

        // POST ingame/gameresult {GameExecCode, PlayMode, Score, BoxCount, Gold, MissionData, SpendItem, Stage}
        JObject GameResult(Request p_Request)
        {
            GameUser user = p_Request.User;
            GamePlay game = user.Game;
            if (game == null || game.GameExecCode != p_Request.Text("GameExecCode")) throw new GameError(NO_GAME, "no such game");
            int score = p_Request.Int("Score");
            int box = p_Request.Int("BoxCount");
            int gold = p_Request.Int("Gold");
            int stage = p_Request.Int("Stage");
            JArray missions = p_Request.List("MissionData");
            JArray spent = p_Request.List("SpendItem");
            JObject planet = game.PlayMode == 1103 && stage > 0 ? NeedRow("PlanetInfo", stage) : null;

            // A failed planet run reports when it fails and may go on with a continue; its next report carries the totals
            // of the whole run, so what a game reported before is not counted again.
            bool first = game.Reported.Count == 0;
            user.Game = game.PlayMode == 1103 && stage == 0 ? game : null;
            gold = Unreported(game, "Gold", gold);
            box = Unreported(game, "BoxCount", box);
            user.Gold += gold;
            user.BoxCount += box;
            if (first) user.PlayCount++;

            JArray freeItems = new JArray();
            foreach (KeyValuePair<int, IDeckItem> item in user.DeckItems().Where(x => x.Value.Deck == game.Deck && x.Value is UserMachine).ToList())
            {
                UserMachine machine = (UserMachine)item.Value;
                if (machine.FreeType == 0 || !first) continue;
                machine.PlayCount++;
                freeItems.Add(new JObject { ["ItemType"] = item.Key, ["ListSN"] = machine.ListSN, ["PlayCount"] = machine.PlayCount });
            }

            foreach (JObject m in missions)
                AddMission(user, (int)m["PlayType"], (int)m["TargetIndex"], Unreported(game, "Mission" + m["PlayType"] + "/" + m["TargetIndex"], (int)m["Number"]));

            // What is left of the deck's shields, bombs and nitros after the game.
            foreach (JObject s in spent)
            {
                foreach (List<UserItem> list in new[] { user.Shields, user.Bombs, user.Nitros })
                {
                    UserItem stack = list.FirstOrDefault(x => x.Index == (int)s["Index"]);
                    if (stack == null) continue;
                    stack.Count = (int)s["Count"];
                    if (stack.Count <= 0) list.Remove(stack);
                }
            }

            if ((game.PlayMode == 1101 || game.PlayMode == 1102) && score > 0)
            {
                foreach (int rankType in s_RankTypes)
                {
                    string key = game.PlayMode + "/" + PeriodKey(rankType, DateTime.Now);
                    int best;
                    if (!user.Scores.TryGetValue(key, out best) || best < score) user.Scores[key] = score;
                }
            }
            if (game.PlayMode == 1101 && stage > user.Stage) user.Stage = stage;

            JArray rewards = new JArray();
            if (planet != null)
            {
                // The cleared planets, in the table's order: a planet counts when it is the next one to clear.
                JArray planets = Table("PlanetInfo");
                if (user.PlanetPlayList.Count < planets.Count && (int)planets[user.PlanetPlayList.Count]["Index"] == stage) user.PlanetPlayList.Add(stage);
                foreach (JObject reward in planet["Reward"])
                {
                    int type = (int)Settings["PlanetRewardImages"][(string)reward["ItemImage"]];
                    int value = (int)reward["ItemValue"];
                    if (type == ItemType.ENERGY) AddStamina(user, value);
                    else GiveMoney(user, type, value);
                    rewards.Add(new JObject { ["ItemType"] = type, ["ItemValue"] = value, ["ItemInfo"] = EtcInfo(0, 0, 0, 0, string.Empty, 0) });
                }
            }

            return new JObject
            {
                ["data"] = new JObject
                {
                    ["UserAuthCode"] = user.UserAuthCode,
                    ["BoxCount"] = box,
                    ["Gold"] = gold,
                    ["PlayCount"] = user.PlayCount,
                    ["FreeItemInfo"] = freeItems,
                    ["RewardItemInfo"] = rewards
                }
            };
        }

        // The part of a game's total that its earlier reports did not bring.
        static int Unreported(GamePlay p_Game, string p_Key, int p_Total)
        {
            int before;
            p_Game.Reported.TryGetValue(p_Key, out before);
            p_Game.Reported[p_Key] = p_Total;
            return Math.Max(0, p_Total - before);
        }

        // GET ingame/gamecontinue: another life for rubies, dearer with each continue of the game.
        JObject GameContinue(Request p_Request)
        {
            GameUser user = p_Request.User;
            if (user.Game == null) throw new GameError(NO_GAME, "no game in progress");
            int price = Setting("ContinuePrice") + user.Game.ContinueCount * Setting("ContinuePriceIncrease");
            if (user.Cash < price) throw new GameError(NOT_ENOUGH_MONEY, "not enough rubies");
            user.Cash -= price;
            user.Game.ContinueCount++;
            return new JObject
            {
                ["data"] = new JObject { ["ItemType"] = ItemType.CASH, ["ItemValue"] = price, ["ContinueCount"] = user.Game.ContinueCount }
            };
        }

        // ---- ranks ----

        // The players with a score in a mode and period, best first.
        List<KeyValuePair<GameUser, int>> Board(int p_PlayMode, string p_Period)
        {
            string key = p_PlayMode + "/" + p_Period;
            return Users.Values.Where(x => x.Scores.ContainsKey(key)).Select(x => new KeyValuePair<GameUser, int>(x, x.Scores[key]))
                .OrderByDescending(x => x.Value).ThenBy(x => x.Key.UserSN).ToList();
        }

        static int RankOf(List<KeyValuePair<GameUser, int>> p_Board, GameUser p_User)
        {
            return p_Board.FindIndex(x => x.Key == p_User) + 1;
        }

        // Badges: the top three of the month so far wear the badge of their place.
        JArray Badges(GameUser p_User, int p_PlayMode)
        {
            int rank = RankOf(Board(p_PlayMode, PeriodKey(703, DateTime.Now)), p_User);
            return rank > 0 && Row("BadgeInfo", rank) != null ? new JArray(rank) : new JArray();
        }

        // The best player is the first of the day.
        int BestUser(GameUser p_User, int p_PlayMode)
        {
            return RankOf(Board(p_PlayMode, PeriodKey(701, DateTime.Now)), p_User) == 1 ? 1 : 0;
        }

        // The reward row for a place in a period's ranking, or null when the place wins nothing.
        JObject RankRewardRow(int p_RankType, int p_Rank)
        {
            return Table("RewardBoxRank").Cast<JObject>().Where(x => (int)x["RankType"] == p_RankType && (int)x["Ranking"] >= p_Rank)
                .OrderBy(x => (int)x["Ranking"]).FirstOrDefault();
        }

        // POST rank/ranklist {PlayMode}: this period's ranking and the reward for the period before.
        JObject RankList(Request p_Request)
        {
            GameUser user = p_Request.User;
            int mode = p_Request.Int("PlayMode");
            if (mode != 1101 && mode != 1102) throw new GameError(BAD_REQUEST, "bad PlayMode");
            JObject myRank = new JObject();
            JObject rewardRank = new JObject();
            JObject lists = new JObject();
            for (int i = 0; i < s_RankTypes.Length; i++)
            {
                List<KeyValuePair<GameUser, int>> board = Board(mode, PeriodKey(s_RankTypes[i], DateTime.Now));
                int rank = RankOf(board, user);
                myRank[s_PeriodNames[i]] = new JObject { ["Rank"] = rank, ["Score"] = rank > 0 ? board[rank - 1].Value : 0, ["IsReward"] = 0 };
                lists[s_PeriodNames[i]] = new JArray(board.Take(Setting("RankListCount")).Select((x, n) => new JObject
                {
                    ["Rank"] = n + 1,
                    ["NickName"] = x.Key.NickName,
                    ["NationType"] = x.Key.NationType,
                    ["Score"] = x.Value,
                    ["BadgeList"] = Badges(x.Key, mode),
                    ["BestUser"] = BestUser(x.Key, mode)
                }));

                // IsReward: 0 the reward waits, 1 it was taken, 2 there is none.
                string previous = PreviousPeriodKey(s_RankTypes[i], DateTime.Now);
                List<KeyValuePair<GameUser, int>> before = Board(mode, previous);
                int place = RankOf(before, user);
                int isReward = place == 0 || RankRewardRow(s_RankTypes[i], place) == null ? 2 : (user.RankRewards.Contains(mode + "/" + previous) ? 1 : 0);
                rewardRank[s_PeriodNames[i]] = new JObject { ["Rank"] = place, ["Score"] = place > 0 ? before[place - 1].Value : 0, ["IsReward"] = isReward };
            }
            myRank["MyBadgeList"] = Badges(user, mode);
            myRank["MyBestUser"] = BestUser(user, mode);
            rewardRank["MyBadgeList"] = Badges(user, mode);
            rewardRank["MyBestUser"] = BestUser(user, mode);
            return new JObject { ["data"] = new JObject { ["MyRank"] = myRank, ["RewardRank"] = rewardRank, ["List"] = lists } };
        }

        // POST rank/rankreward {PlayMode, RankType}: the reward for the player's place in the period before.
        JObject RankReward(Request p_Request)
        {
            GameUser user = p_Request.User;
            int mode = p_Request.Int("PlayMode");
            int rankType = p_Request.Int("RankType");
            if ((mode != 1101 && mode != 1102) || !s_RankTypes.Contains(rankType)) throw new GameError(BAD_REQUEST, "bad PlayMode or RankType");
            string previous = PreviousPeriodKey(rankType, DateTime.Now);
            int place = RankOf(Board(mode, previous), user);
            JObject row = place > 0 ? RankRewardRow(rankType, place) : null;
            if (row == null || user.RankRewards.Contains(mode + "/" + previous)) throw new GameError(ALREADY_REWARDED, "no rank reward");
            user.RankRewards.Add(mode + "/" + previous);
            return new JObject { ["data"] = BoxRewards(user, row) };
        }

        // GET rank/honorranklist: the hall of fame, last month's best of the story mode.
        JObject HonorRankList(Request p_Request)
        {
            string month = PreviousPeriodKey(703, DateTime.Now);
            JArray list = new JArray(Board(1101, month).Take(Setting("HonorRankCount")).Select((x, n) => new JObject
            {
                ["Rank"] = n + 1,
                ["NickName"] = x.Key.NickName,
                ["Score"] = x.Value,
                ["UserSN"] = x.Key.UserSN,
                ["NationType"] = x.Key.NationType,
                ["BadgeList"] = Row("BadgeInfo", n + 1) != null ? new JArray(n + 1) : new JArray(),
                ["BestUser"] = n == 0 ? 1 : 0,
                ["Message"] = x.Key.HonorMonth == month ? x.Key.HonorMessage : string.Empty,
                ["Cancel"] = x.Key.HonorMonth == month ? x.Key.HonorCancel : 0
            }));
            return new JObject { ["data"] = new JObject { ["List"] = list } };
        }

        // POST rank/honorrankmessage {Cancel, Message}: a hall of fame player leaves a message (or declines with Cancel 1).
        JObject HonorRankMessage(Request p_Request)
        {
            GameUser user = p_Request.User;
            int cancel = p_Request.Int("Cancel");
            string message = cancel > 0 ? string.Empty : p_Request.Text("Message");
            string month = PreviousPeriodKey(703, DateTime.Now);
            if (!Board(1101, month).Take(Setting("HonorRankCount")).Any(x => x.Key == user)) throw new GameError(ALREADY_REWARDED, "not in the hall of fame");
            user.HonorMonth = month;
            user.HonorCancel = cancel;
            user.HonorMessage = message;
            return new JObject { ["data"] = new JObject { ["Cancel"] = cancel, ["Message"] = message } };
        }

        // ---- missions ----

        // Each mission type (601 day, 602 week, 603 month) starts again with its period. A list opens with the box
        // entry (its CurrentValue counts the rewarded missions, CompleteValue how many there are), then the missions.
        void RefreshMissions(GameUser p_User)
        {
            for (int type = 601; type <= 603; type++)
            {
                string key = PeriodKey(type + 100, DateTime.Now);
                MissionPeriod period;
                if (p_User.Missions.TryGetValue(type, out period) && period.Key == key) continue;
                List<JObject> rows = Table("MissionInfo").Cast<JObject>().Where(x => (int)x["MissionType"] == type).ToList();
                JObject box = Table("RewardBoxMission").Cast<JObject>().First(x => (int)x["MissionType"] == type);
                period = new MissionPeriod { Key = key };
                period.List.Add(new MissionTab { Index = (int)box["Index"], CompleteValue = rows.Count });
                period.List.AddRange(rows.Select(x => new MissionTab { Index = (int)x["Index"], CompleteValue = (int)x["Number"] }));
                p_User.Missions[type] = period;
            }
        }

        void AddMission(GameUser p_User, int p_PlayType, int p_TargetIndex, int p_Number)
        {
            RefreshMissions(p_User);
            foreach (MissionPeriod period in p_User.Missions.Values)
            {
                foreach (MissionTab tab in period.List.Skip(1))
                {
                    JObject row = Row("MissionInfo", tab.Index);
                    if ((int)row["PlayType"] == p_PlayType && (int)row["TargetIndex"] == p_TargetIndex)
                        tab.CurrentValue = Math.Min(tab.CompleteValue, tab.CurrentValue + p_Number);
                }
            }
        }

        JObject MissionLists(GameUser p_User)
        {
            return new JObject
            {
                ["Day"] = JArray.FromObject(p_User.Missions[601].List),
                ["Week"] = JArray.FromObject(p_User.Missions[602].List),
                ["Month"] = JArray.FromObject(p_User.Missions[603].List)
            };
        }

        // GET mission/missionlist
        JObject MissionList(Request p_Request)
        {
            RefreshMissions(p_Request.User);
            return new JObject { ["data"] = new JObject { ["UserMissionList"] = MissionLists(p_Request.User) } };
        }

        // POST mission/missionreward {MissionIndex}
        JObject MissionReward(Request p_Request)
        {
            GameUser user = p_Request.User;
            int index = p_Request.Int("MissionIndex");
            RefreshMissions(user);
            MissionPeriod period = user.Missions.Values.FirstOrDefault(x => x.List.Skip(1).Any(y => y.Index == index));
            if (period == null) throw new GameError(BAD_REQUEST, "no mission " + index);
            MissionTab tab = period.List.First(x => x.Index == index);
            if (tab.IsReward > 0 || tab.CurrentValue < tab.CompleteValue) throw new GameError(ALREADY_REWARDED, "mission reward not due");
            JObject row = NeedRow("MissionInfo", index);
            tab.IsReward = 1;
            period.List[0].CurrentValue++;
            GiveMoney(user, (int)row["GiveType"], (int)row["Get"]);
            return new JObject { ["data"] = new JObject { ["ItemType"] = (int)row["GiveType"], ["ItemValue"] = (int)row["Get"] } };
        }

        // POST mission/missiontypereward {MissionType}: the box of a period whose missions were all rewarded.
        JObject MissionTypeReward(Request p_Request)
        {
            GameUser user = p_Request.User;
            int type = p_Request.Int("MissionType");
            if (type < 601 || type > 603) throw new GameError(BAD_REQUEST, "bad MissionType");
            RefreshMissions(user);
            MissionTab box = user.Missions[type].List[0];
            if (box.IsReward > 0 || box.CurrentValue < box.CompleteValue) throw new GameError(ALREADY_REWARDED, "mission box not due");
            box.IsReward = 1;
            return new JObject { ["data"] = BoxRewards(user, NeedRow("RewardBoxMission", box.Index)) };
        }

        // ---- battle box ----

        // GET gameinfo/boxopenreward: opens the battle box when enough boxes were brought back from play.
        JObject BoxOpenReward(Request p_Request)
        {
            GameUser user = p_Request.User;
            BoxUpkeep(user);
            JArray rows = Table("RewardBoxBattle");
            JObject row = (JObject)rows[Math.Min(user.BoxOpenCount, rows.Count - 1)];
            if (user.BoxCount < (int)row["BoxNum"]) throw new GameError(ALREADY_REWARDED, "not enough boxes");
            user.BoxCount -= (int)row["BoxNum"];
            // The client walks the table the same way: after the 100th box it goes on from the 6th.
            if (++user.BoxOpenCount > 99) user.BoxOpenCount = 5;
            return new JObject
            {
                ["data"] = BoxRewards(user, row),
                ["BoxInfo"] = new JObject { ["BoxCount"] = user.BoxCount, ["BoxOpenCount"] = user.BoxOpenCount }
            };
        }
    }
}

// Part of the game-server stand-in: not the real server, only as deep as the client's jobs need (see GameServer.cs).
// A player's state as the game server keeps it. Item fields carry the client's names (User_ShipData, User_HelperData,
// ...), so that a list goes out as it is.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaxyAttack.Server
{
    public class GameUser
    {
        public string UserID;
        public int UserSN;
        public string UserAuthCode;
        public string NickName = string.Empty;
        public int LoginCount;
        public string NationType = string.Empty;
        public string LanguageType = string.Empty;

        public int Gold;
        public int Cash;
        public int BoxCount;
        public int BoxOpenCount;
        public int Stage;
        public int TutorialCompleted;
        public int ExperienceFree;
        public int PlayCount;
        public int PlanetStamina;
        public int IsBilling;

        public List<UserMachine> Ships = new List<UserMachine>();
        public List<UserMachine> Wings = new List<UserMachine>();
        public List<UserHelper> Helpers = new List<UserHelper>();
        public List<UserItem> Shields = new List<UserItem>();
        public List<UserItem> Bombs = new List<UserItem>();
        public List<UserItem> Nitros = new List<UserItem>();
        public List<UserBooster> Boosters = new List<UserBooster>();
        public List<int> PlanetPlayList = new List<int>();

        // Missions of the current day, week and month; each list starts with the period's box entry.
        public Dictionary<int, MissionPeriod> Missions = new Dictionary<int, MissionPeriod>();

        public FacebookRewardInfo FacebookReward = new FacebookRewardInfo();

        public int ShopRefreshCount;
        public DateTime ShopRefreshTime;
        public DateTime BoxResetTime;
        public DateTime StaminaChargeTime;      // when the next energy point comes; MinValue while energy is full

        // Best score per play mode and period, keyed "1101/D2020-03-31" (D day, W week's Monday, M month).
        public Dictionary<string, int> Scores = new Dictionary<string, int>();
        public HashSet<string> RankRewards = new HashSet<string>();
        public string HonorMonth = string.Empty;
        public int HonorCancel;
        public string HonorMessage = string.Empty;

        public GamePlay Game;
        public HashSet<string> UsedCoupons = new HashSet<string>();
        public List<Purchase> Purchases = new List<Purchase>();
        public int LastListSN;

        public int NextListSN()
        {
            return ++LastListSN;
        }

        // The list of a machine type (ship or wing), or null for any other type.
        public List<UserMachine> Machines(int p_ItemType)
        {
            if (p_ItemType == ItemType.SHIP) return Ships;
            if (p_ItemType == ItemType.WING) return Wings;
            return null;
        }

        // The list of a counted item type (shield, bomb or nitro), or null for any other type.
        public List<UserItem> Items(int p_ItemType)
        {
            if (p_ItemType == ItemType.SHIELD) return Shields;
            if (p_ItemType == ItemType.BOMB) return Bombs;
            if (p_ItemType == ItemType.NITRO) return Nitros;
            return null;
        }

        // Every owned piece that can sit in a deck, with its item type.
        public IEnumerable<KeyValuePair<int, IDeckItem>> DeckItems()
        {
            foreach (UserMachine s in Ships) yield return new KeyValuePair<int, IDeckItem>(ItemType.SHIP, s);
            foreach (UserMachine w in Wings) yield return new KeyValuePair<int, IDeckItem>(ItemType.WING, w);
            foreach (UserHelper h in Helpers) yield return new KeyValuePair<int, IDeckItem>(ItemType.HELPER, h);
            foreach (UserItem s in Shields) yield return new KeyValuePair<int, IDeckItem>(ItemType.SHIELD, s);
            foreach (UserItem b in Bombs) yield return new KeyValuePair<int, IDeckItem>(ItemType.BOMB, b);
            foreach (UserItem n in Nitros) yield return new KeyValuePair<int, IDeckItem>(ItemType.NITRO, n);
        }

        public IDeckItem FindDeckItem(int p_ItemType, int p_ListSN)
        {
            return DeckItems().Where(x => x.Key == p_ItemType && x.Value.ListSN == p_ListSN).Select(x => x.Value).FirstOrDefault();
        }
    }

    public interface IDeckItem
    {
        int ListSN { get; }
        int Index { get; }
        int Deck { get; set; }
    }

    public class UserMachine : IDeckItem
    {
        public int ListSN { get; set; }
        public int Index { get; set; }
        public int Level = 1;
        public int Count;
        public int Deck { get; set; }
        public bool DeckSelect { get { return Deck > 0; } }
        public int BuyCount;
        public int RewardMaxLevel;
        public string CreateTime = GameServer.TimeText(DateTime.Now);
        public string ExpireTime = string.Empty;
        public int FreeType;
        public int PlayCount;
        public int DeleteListSN;
    }

    public class UserHelper : IDeckItem
    {
        public int ListSN { get; set; }
        public int Index { get; set; }
        public int Deck { get; set; }
        public bool DeckSelect { get { return Deck > 0; } }
        public string CreateTime = GameServer.TimeText(DateTime.Now);
        public string ExpireTime = string.Empty;
        public int FreeType;
    }

    public class UserItem : IDeckItem
    {
        public int ListSN { get; set; }
        public int Index { get; set; }
        public int Count;
        public int Deck { get; set; }
        public bool DeckSelect { get { return Deck > 0; } }
        public string CreateTime = GameServer.TimeText(DateTime.Now);
        public string ExpireTime = string.Empty;
        public int FreeType;
    }

    public class UserBooster
    {
        public int ListSN;
        public int Index;
        public string ExpireTime;
    }

    public class MissionTab
    {
        public int Index;
        public int CurrentValue;
        public int CompleteValue;
        public int IsReward;
    }

    public class MissionPeriod
    {
        public string Key;
        public List<MissionTab> List = new List<MissionTab>();
    }

    public class FacebookRewardInfo
    {
        public int Login;
        public int Invite;
        public int Post;
    }

    // The game a player has started and not yet ended.
    public class GamePlay
    {
        public string GameExecCode;
        public int PlayMode;
        public int Deck;
        public int ContinueCount;
        // What the game's reports brought so far.
        public Dictionary<string, int> Reported = new Dictionary<string, int>();
    }

    // An in-app purchase the client asked for: its nonce, and whether a store receipt completed it.
    public class Purchase
    {
        public string Nonce;
        public int Index;
        public int StoreType;
        public bool Completed;
    }

    // The client's ItemType values.
    public static class ItemType
    {
        public const int SHIP = 201;
        public const int WING = 202;
        public const int GOLD = 203;
        public const int CASH = 204;
        public const int SHIELD = 205;
        public const int BOMB = 206;
        public const int HELPER = 207;
        public const int NITRO = 208;
        public const int ENERGY = 209;
    }
}

// Part of the game-server stand-in: not the real server, only as deep as the client's jobs need (see GameServer.cs).
// The game server's answers about the inventory: shop, boosters, energy, decks, upgrades, synthesis, in-app purchases,
// coupons and Facebook rewards; and the rewards and payments they share.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalaxyAttack.Server
{
    public partial class GameServer
    {
        // Store receipts already turned into rubies, by any player.
        public HashSet<string> UsedReceipts = new HashSet<string>();

        // ---- payments and rewards ----

        // Takes a price in gold (BuyType 401) or rubies (402) and answers the client's ShopBuyItemPriceInfoData.
        JObject Pay(GameUser p_User, int p_BuyType, int p_Price)
        {
            if (p_BuyType == GOLD)
            {
                if (p_User.Gold < p_Price) throw new GameError(NOT_ENOUGH_MONEY, "not enough gold");
                p_User.Gold -= p_Price;
            }
            else if (p_BuyType == CASH)
            {
                if (p_User.Cash < p_Price) throw new GameError(NOT_ENOUGH_MONEY, "not enough rubies");
                p_User.Cash -= p_Price;
            }
            else
            {
                throw new InvalidOperationException("BuyType " + p_BuyType);
            }
            return new JObject { ["Type"] = p_BuyType, ["Price"] = p_Price };
        }

        static void GiveMoney(GameUser p_User, int p_ItemType, int p_Value)
        {
            if (p_ItemType == ItemType.GOLD) p_User.Gold += p_Value;
            else if (p_ItemType == ItemType.CASH) p_User.Cash += p_Value;
            else throw new InvalidOperationException("not money: " + p_ItemType);
        }

        static JObject MachineInfo(UserMachine p_Machine, int p_RewardCount)
        {
            return new JObject
            {
                ["ListSN"] = p_Machine.ListSN, ["Index"] = p_Machine.Index, ["Level"] = p_Machine.Level, ["Count"] = p_Machine.Count,
                ["Deck"] = p_Machine.Deck, ["BuyCount"] = p_Machine.BuyCount, ["CreateTime"] = p_Machine.CreateTime, ["RewardCount"] = p_RewardCount
            };
        }

        static JObject EtcInfo(int p_ListSN, int p_Index, int p_Count, int p_Deck, string p_CreateTime, int p_RewardCount)
        {
            return new JObject
            {
                ["ListSN"] = p_ListSN, ["Index"] = p_Index, ["Count"] = p_Count, ["Deck"] = p_Deck, ["CreateTime"] = p_CreateTime, ["RewardCount"] = p_RewardCount
            };
        }

        static JObject LevelInfo(UserMachine p_Machine)
        {
            return new JObject
            {
                ["ListSN"] = p_Machine.ListSN, ["Index"] = p_Machine.Index, ["Level"] = p_Machine.Level, ["Equip"] = p_Machine.Deck, ["Count"] = p_Machine.Count
            };
        }

        UserMachine OwnedMachine(GameUser p_User, int p_ItemType, int p_Index)
        {
            return p_User.Machines(p_ItemType).FirstOrDefault(x => x.Index == p_Index && x.FreeType == 0);
        }

        static string MachineTable(int p_ItemType)
        {
            return p_ItemType == ItemType.SHIP ? "ShipInfo" : "WingInfo";
        }

        // The rewards RewardItem01..03 of a reward box row, as the client's BoxRewardData list.
        JArray BoxRewards(GameUser p_User, JObject p_Row)
        {
            JArray rewards = new JArray();
            foreach (string field in new[] { "RewardItem01", "RewardItem02", "RewardItem03" })
            {
                if ((int)p_Row[field] > 0) rewards.Add(Reward(p_User, (int)p_Row[field]));
            }
            return rewards;
        }

        // One reward item, found by its index in the item tables: a fighter or wing card, a helper, one shield, bomb or
        // nitro (up to the item's TotalNum), or a gold pack's gold.
        JObject Reward(GameUser p_User, int p_Index)
        {
            foreach (int type in new[] { ItemType.SHIP, ItemType.WING })
            {
                if (Row(MachineTable(type), p_Index) == null) continue;
                UserMachine machine = OwnedMachine(p_User, type, p_Index);
                if (machine == null) machine = (UserMachine)AddItem(p_User, type, p_Index, 0);
                else machine.Count++;
                return RewardData(type, 1, MachineInfo(machine, 1), null);
            }
            if (Row("HelperInfo", p_Index) != null)
            {
                UserHelper helper = p_User.Helpers.FirstOrDefault(x => x.Index == p_Index && x.FreeType == 0);
                int given = helper == null ? 1 : 0;
                if (helper == null) helper = (UserHelper)AddItem(p_User, ItemType.HELPER, p_Index, 0);
                return RewardData(ItemType.HELPER, given, null, EtcInfo(helper.ListSN, p_Index, 1, helper.Deck, helper.CreateTime, given));
            }
            foreach (KeyValuePair<int, string> table in new Dictionary<int, string> { { ItemType.SHIELD, "ShieldInfo" }, { ItemType.BOMB, "BombInfo" }, { ItemType.NITRO, "NitroInfo" } })
            {
                JObject row = Row(table.Value, p_Index);
                if (row == null) continue;
                UserItem stack = p_User.Items(table.Key).FirstOrDefault(x => x.Index == p_Index) ?? (UserItem)AddItem(p_User, table.Key, p_Index, 0);
                int given = Math.Max(0, Math.Min(1, (int)row["TotalNum"] - stack.Count));
                stack.Count += given;
                return RewardData(table.Key, given, null, EtcInfo(stack.ListSN, p_Index, stack.Count, stack.Deck, stack.CreateTime, given));
            }
            JObject gold = Row("GoldInfo", p_Index);
            if (gold == null) throw new InvalidOperationException("no reward item " + p_Index);
            p_User.Gold += (int)gold["Reward"];
            return RewardData(ItemType.GOLD, (int)gold["Reward"], null, null);
        }

        // The client's BoxRewardData (and FaceBookActionRewarData): the machine fields in ItemInfo01, the others in ItemInfo02.
        static JObject RewardData(int p_ItemType, int p_ItemValue, JObject p_Machine, JObject p_Etc)
        {
            return new JObject
            {
                ["ItemType"] = p_ItemType,
                ["ItemValue"] = p_ItemValue,
                ["ItemInfo01"] = p_Machine ?? new JObject { ["ListSN"] = 0, ["Index"] = 0, ["Level"] = 0, ["Count"] = 0, ["Deck"] = 0, ["BuyCount"] = 0, ["CreateTime"] = string.Empty, ["RewardCount"] = 0 },
                ["ItemInfo02"] = p_Etc ?? EtcInfo(0, 0, 0, 0, string.Empty, 0)
            };
        }

        // ---- the shop ----

        // The catalogue (Server.ShopInfo, rows shaped like the client's table_Shop_Info) gives the shop tabs: fighters
        // (tab 1) and wings (tab 2) show ShopOfferCount offers that move on at each refresh; helpers, items, gold and
        // chips (tabs 3, 4, 5, 7) show everything on sale.
        List<JObject> ShopEntries(GameUser p_User, int p_Tab)
        {
            List<JObject> rows = Settings["ShopInfo"].Cast<JObject>().Where(x => (int)x["TabType"] == p_Tab && (int)x["Sell"] > 0).ToList();
            int count = Setting("ShopOfferCount");
            if ((p_Tab == 1 || p_Tab == 2) && rows.Count > count)
            {
                int start = p_User.ShopRefreshCount * count % rows.Count;
                rows = Enumerable.Range(0, count).Select(i => rows[(start + i) % rows.Count]).ToList();
            }
            return rows;
        }

        JObject ShopData(GameUser p_User)
        {
            JObject data = new JObject();
            foreach (int tab in new[] { 1, 2, 3, 4, 5, 7 })
            {
                data["Tab0" + tab] = new JArray(ShopEntries(p_User, tab).Select(x => new JObject
                {
                    ["Index"] = x["Index"], ["BuyType"] = x["BuyType"], ["ItemIndex"] = x["ItemIndex"], ["Price"] = x["Price"],
                    ["PriceIncrease"] = x["PriceIncrease"], ["IconImage"] = x["Icon"], ["CardTopImage"] = x["CardTop"],
                    ["CardBottomImage"] = x["CardBottom"], ["Event"] = x["Event"]
                }));
            }
            return data;
        }

        JObject ShopEntry(GameUser p_User, int p_Index, params int[] p_Tabs)
        {
            JObject entry = p_Tabs.SelectMany(x => ShopEntries(p_User, x)).FirstOrDefault(x => (int)x["Index"] == p_Index);
            if (entry == null) throw new GameError(BAD_REQUEST, "no shop entry " + p_Index);
            return entry;
        }

        // POST shop/buyshopitem {Index}: one of the shop entries the player sees.
        JObject BuyShopItem(Request p_Request)
        {
            GameUser user = p_Request.User;
            JObject entry = ShopEntry(user, p_Request.Int("Index"), 1, 2, 3, 4, 5);
            int tab = (int)entry["TabType"];
            int index = (int)entry["ItemIndex"];
            int buyType = (int)entry["BuyType"];
            int price = (int)entry["Price"];
            JObject priceInfo;
            JObject itemInfo;
            if (tab == 1 || tab == 2)
            {
                // A fighter or wing card: the first makes the machine, the next ones count toward its upgrades.
                int type = tab == 1 ? ItemType.SHIP : ItemType.WING;
                JObject info = NeedRow(MachineTable(type), index);
                UserMachine machine = OwnedMachine(user, type, index);
                JToken unlock = Settings["ClassUnlockStage"][(string)info["Class"]];
                if (unlock != null && user.Stage < (int)unlock) throw new GameError(UNABLE_BUY, "opens at stage " + unlock);
                if (machine != null)
                {
                    int cardsUsed = CardRows(type, (int)info["Class"]).Where(x => (int)x["Level"] < machine.Level).Sum(x => (int)x["CardNum"]);
                    if (machine.Level >= (int)info["MaxLevel"] || machine.Count + cardsUsed >= (int)info["TotalNum"]) throw new GameError(UNABLE_BUY, "cards full");
                    price += machine.BuyCount * (int)entry["PriceIncrease"];
                }
                priceInfo = Pay(user, buyType, price);
                if (machine == null) machine = (UserMachine)AddItem(user, type, index, 0);
                else machine.Count++;
                machine.BuyCount++;
                itemInfo = BuyItemInfo(type, machine.ListSN, index, machine.Count, machine.BuyCount);
            }
            else if (tab == 3)
            {
                NeedRow("HelperInfo", index);
                if (user.Helpers.Any(x => x.Index == index && x.FreeType == 0)) throw new GameError(UNABLE_BUY, "helper owned");
                priceInfo = Pay(user, buyType, price);
                UserHelper helper = (UserHelper)AddItem(user, ItemType.HELPER, index, 0);
                itemInfo = BuyItemInfo(ItemType.HELPER, helper.ListSN, index, 1, 1);
            }
            else if (tab == 4)
            {
                int type = Row("ShieldInfo", index) != null ? ItemType.SHIELD : (Row("BombInfo", index) != null ? ItemType.BOMB : ItemType.NITRO);
                JObject info = NeedRow(type == ItemType.SHIELD ? "ShieldInfo" : (type == ItemType.BOMB ? "BombInfo" : "NitroInfo"), index);
                UserItem stack = user.Items(type).FirstOrDefault(x => x.Index == index);
                if (stack != null && stack.Count >= (int)info["TotalNum"]) throw new GameError(UNABLE_BUY, "item full");
                if (type == ItemType.NITRO && user.Stage < (int)info["Distance"]) throw new GameError(UNABLE_BUY, "opens at stage " + info["Distance"]);
                priceInfo = Pay(user, buyType, price);
                if (stack == null) stack = (UserItem)AddItem(user, type, index, 0);
                stack.Count++;
                itemInfo = BuyItemInfo(type, stack.ListSN, index, stack.Count, 0);
            }
            else
            {
                // Gold: the client takes Count as the new gold total.
                int reward = (int)NeedRow("GoldInfo", index)["Reward"];
                priceInfo = Pay(user, buyType, price);
                user.Gold += reward;
                itemInfo = BuyItemInfo(ItemType.GOLD, 0, index, user.Gold, 0);
            }
            return new JObject { ["data"] = new JObject { ["ItemInfo"] = itemInfo, ["PriceInfo"] = priceInfo } };
        }

        static JObject BuyItemInfo(int p_ItemType, int p_ListSN, int p_Index, int p_Count, int p_BuyCount)
        {
            return new JObject { ["ItemType"] = p_ItemType, ["ListSN"] = p_ListSN, ["Index"] = p_Index, ["Count"] = p_Count, ["BuyCount"] = p_BuyCount };
        }

        // GET shop/resetusershopdata: new fighter and wing offers now, for ShopResetPrice rubies.
        JObject ShopCashRefresh(Request p_Request)
        {
            GameUser user = p_Request.User;
            int price = Setting("ShopResetPrice");
            if (user.Cash < price) throw new GameError(NOT_ENOUGH_RUBY_RESET, "not enough rubies");
            JObject priceInfo = Pay(user, CASH, price);
            user.ShopRefreshCount++;
            return new JObject { ["data"] = new JObject { ["UserShopData"] = ShopData(user), ["PriceInfo"] = priceInfo } };
        }

        // POST user/usershopdatarefresh {RefreshType}: the free refresh of the offers once ShopRefreshMinutes have passed.
        JObject ShopTimeRefresh(Request p_Request)
        {
            GameUser user = p_Request.User;
            p_Request.Text("RefreshType");
            if (DateTime.Now < user.ShopRefreshTime) throw new GameError(SHOP_NOT_DUE, "offers not due");
            user.ShopRefreshCount++;
            user.ShopRefreshTime = DateTime.Now.AddMinutes(Setting("ShopRefreshMinutes"));
            return new JObject { ["data"] = new JObject { ["ShopDataInitTime"] = MinutesLeft(user.ShopRefreshTime), ["UserShopData"] = ShopData(user) } };
        }

        // POST shop/upgradebychip {Index, ItemType, UpgradeListSN}: a chip from the shop's tab 7 raises a machine of its
        // class one level.
        JObject UpgradeByChip(Request p_Request)
        {
            GameUser user = p_Request.User;
            JObject entry = ShopEntry(user, p_Request.Int("Index"), 7);
            JObject chip = NeedRow("ChipInfo", (int)entry["ItemIndex"]);
            int type = p_Request.Int("ItemType");
            if (user.Machines(type) == null || (int)chip["Type"] != (type == ItemType.SHIP ? 101 : 102)) throw new GameError(BAD_REQUEST, "chip for another machine type");
            int listSN = p_Request.Int("UpgradeListSN");
            UserMachine machine = user.Machines(type).FirstOrDefault(x => x.ListSN == listSN);
            if (machine == null) throw new GameError(BAD_REQUEST, "no machine");
            JObject info = NeedRow(MachineTable(type), machine.Index);
            if ((int)info["Class"] != (int)chip["Class"] || machine.Level >= (int)info["MaxLevel"]) throw new GameError(UNABLE_BUY, "chip cannot upgrade it");
            JObject priceInfo = Pay(user, (int)entry["BuyType"], (int)entry["Price"]);
            machine.Level++;
            return new JObject { ["data"] = new JObject { ["ItemType"] = type, ["UpgradeInfo"] = LevelInfo(machine), ["PriceInfo"] = priceInfo } };
        }

        // POST shop/buyfreeitem {ItemType, ListSN}: keeps a free-trial machine or helper for its BuyValue in rubies.
        JObject BuyFreeItem(Request p_Request)
        {
            GameUser user = p_Request.User;
            int type = p_Request.Int("ItemType");
            int listSN = p_Request.Int("ListSN");
            IDeckItem item = type == ItemType.SHIP || type == ItemType.WING || type == ItemType.HELPER ? user.FindDeckItem(type, listSN) : null;
            UserMachine machine = item as UserMachine;
            UserHelper helper = item as UserHelper;
            if (item == null || (machine != null ? machine.FreeType : helper.FreeType) == 0) throw new GameError(BAD_REQUEST, "no free-trial item");
            JObject priceInfo = Pay(user, CASH, (int)NeedRow("FreeExperienceInfo", item.Index)["BuyValue"]);
            if (machine != null)
            {
                machine.FreeType = 0;
                machine.ExpireTime = string.Empty;
                machine.PlayCount = 0;
            }
            else
            {
                helper.FreeType = 0;
                helper.ExpireTime = string.Empty;
            }
            return new JObject
            {
                ["data"] = new JObject
                {
                    ["ItemInfo"] = new JObject { ["ItemType"] = type, ["ListSN"] = listSN, ["ExpireTime"] = string.Empty, ["FreeType"] = 0 },
                    ["PriceInfo"] = priceInfo
                }
            };
        }

        // POST shop/buybooster {Index}: a booster for ExpireTime days.
        JObject BuyBooster(Request p_Request)
        {
            GameUser user = p_Request.User;
            JObject row = NeedRow("BoosterShopInfo", p_Request.Int("Index"));
            user.Boosters.RemoveAll(x => ParseTime(x.ExpireTime) <= DateTime.Now);
            if (user.Boosters.Any(x => x.Index == (int)row["Index"])) throw new GameError(BOOSTER_OWNED, "booster running");
            JObject priceInfo = Pay(user, (int)row["BuyType"], (int)row["Price"]);
            UserBooster booster = new UserBooster { ListSN = user.NextListSN(), Index = (int)row["Index"], ExpireTime = TimeText(DateTime.Now.AddDays((int)row["ExpireTime"])) };
            user.Boosters.Add(booster);
            return new JObject { ["data"] = new JObject { ["PriceInfo"] = priceInfo, ["BuyItemInfo"] = JObject.FromObject(booster) } };
        }

        // POST shop/buyplanetstamina {Index}
        JObject BuyPlanetStamina(Request p_Request)
        {
            GameUser user = p_Request.User;
            JObject row = NeedRow("PlanetShopInfo", p_Request.Int("Index"));
            JObject priceInfo = Pay(user, (int)row["BuyType"], (int)row["Price"]);
            AddStamina(user, (int)row["Reward"]);
            return new JObject { ["data"] = new JObject { ["PlanetStamina"] = (int)row["Reward"], ["PriceInfo"] = priceInfo } };
        }

        // ---- decks and upgrades ----

        // POST deck/equip {ItemType, ListSN, Deck}: the piece takes its type's place in the deck.
        JObject DeckEquip(Request p_Request)
        {
            GameUser user = p_Request.User;
            int type = p_Request.Int("ItemType");
            int deck = p_Request.Int("Deck");
            IDeckItem item = user.FindDeckItem(type, p_Request.Int("ListSN"));
            if (item == null || deck < 1 || deck > 3) throw new GameError(BAD_REQUEST, "no such item or deck");
            if (TrialEnded(type, item)) throw new GameError(EXPERIENCE_ENDED, "free trial ended");
            foreach (KeyValuePair<int, IDeckItem> other in user.DeckItems().Where(x => x.Key == type && x.Value.Deck == deck)) other.Value.Deck = 0;
            item.Deck = deck;
            return new JObject { ["data"] = new JObject { ["ItemType"] = type, ["ListSN"] = item.ListSN, ["Deck"] = deck } };
        }

        // POST deck/clear {ItemType, ListSN}
        JObject DeckClear(Request p_Request)
        {
            int type = p_Request.Int("ItemType");
            IDeckItem item = p_Request.User.FindDeckItem(type, p_Request.Int("ListSN"));
            if (item == null) throw new GameError(BAD_REQUEST, "no such item");
            item.Deck = 0;
            return new JObject { ["data"] = new JObject { ["ItemType"] = type, ["ListSN"] = item.ListSN, ["Deck"] = 0 } };
        }

        // The card upgrade rows of a machine: CardType 101 fighters, 102 wings, 103 and 104 their hero class.
        IEnumerable<JObject> CardRows(int p_ItemType, int p_Class)
        {
            int cardType = (p_ItemType == ItemType.SHIP ? 101 : 102) + (p_Class == 305 ? 2 : 0);
            return Table("CardUpgradeInfo").Cast<JObject>().Where(x => (int)x["CardType"] == cardType);
        }

        // POST gameinfo/levelupbycard {LevelUpItemListSN, ItemType}: the machine's cards and price raise it one level.
        JObject LevelUpByCard(Request p_Request)
        {
            GameUser user = p_Request.User;
            int type = p_Request.Int("ItemType");
            int listSN = p_Request.Int("LevelUpItemListSN");
            UserMachine machine = user.Machines(type) == null ? null : user.Machines(type).FirstOrDefault(x => x.ListSN == listSN);
            if (machine == null) throw new GameError(BAD_REQUEST, "no such machine");
            JObject info = NeedRow(MachineTable(type), machine.Index);
            if (machine.FreeType != 0 || machine.Level >= (int)info["MaxLevel"]) throw new GameError(UNABLE_BUY, "cannot level up");
            JObject card = CardRows(type, (int)info["Class"]).FirstOrDefault(x => (int)x["Level"] == machine.Level);
            if (card == null) throw new InvalidOperationException("no card upgrade row for level " + machine.Level);
            if (machine.Count < (int)card["CardNum"]) throw new GameError(NOT_ENOUGH_CARDS, "not enough cards");
            JObject priceInfo = Pay(user, (int)card["BuyType"], (int)card["UpgradePrice"]);
            machine.Count -= (int)card["CardNum"];
            machine.Level++;
            if (type == ItemType.SHIP) AddMission(user, 804, 10000, 1);
            else AddMission(user, 805, 30000, 1);
            return new JObject { ["data"] = new JObject { ["ItemType"] = type, ["LevelUpInfo"] = LevelInfo(machine), ["PriceInfo"] = priceInfo } };
        }

        // POST gameinfo/rewardmaxlevel {ItemListSN, ItemType}: the rubies (RewardRuby) for a machine at its top level, once.
        JObject RewardMaxLevel(Request p_Request)
        {
            GameUser user = p_Request.User;
            int type = p_Request.Int("ItemType");
            int listSN = p_Request.Int("ItemListSN");
            UserMachine machine = user.Machines(type) == null ? null : user.Machines(type).FirstOrDefault(x => x.ListSN == listSN);
            if (machine == null) throw new GameError(BAD_REQUEST, "no such machine");
            JObject info = NeedRow(MachineTable(type), machine.Index);
            if (machine.Level < (int)info["MaxLevel"] || machine.RewardMaxLevel > 0) throw new GameError(ALREADY_REWARDED, "no max level reward");
            machine.RewardMaxLevel = 1;
            user.Cash += (int)info["RewardRuby"];
            return new JObject { ["data"] = new JObject { ["RewardItemType"] = ItemType.CASH, ["RewardItemValue"] = (int)info["RewardRuby"] } };
        }

        // POST gameinfo/compose {ItemType, NormalListSN, RareListSN, UniqueListSN, LegendListSN}: four machines of one
        // type, one of each class from Normal to Legend, make the hero machine (class 305) of that type.
        JObject Compose(Request p_Request)
        {
            GameUser user = p_Request.User;
            int type = p_Request.Int("ItemType");
            if (user.Machines(type) == null) throw new GameError(BAD_REQUEST, "bad ItemType");
            int[] listSNs = new[] { "NormalListSN", "RareListSN", "UniqueListSN", "LegendListSN" }.Select(x => p_Request.Int(x)).ToArray();
            List<UserMachine> parts = listSNs.Select(x => user.Machines(type).FirstOrDefault(y => y.ListSN == x && y.FreeType == 0)).ToList();
            if (parts.Contains(null) || listSNs.Distinct().Count() != 4) throw new GameError(BAD_REQUEST, "no such machines");
            List<JObject> infos = parts.Select(x => NeedRow(MachineTable(type), x.Index)).ToList();
            int machineType = (int)infos[0]["Type"];
            for (int i = 0; i < 4; i++)
            {
                if ((int)infos[i]["Class"] != 301 + i || (int)infos[i]["Type"] != machineType) throw new GameError(BAD_REQUEST, "machines do not compose");
            }
            JObject hero = Table(MachineTable(type)).Cast<JObject>().FirstOrDefault(x => (int)x["Class"] == 305 && (int)x["Type"] == machineType);
            if (hero == null) throw new GameError(BAD_REQUEST, "no hero machine of type " + machineType);
            JObject priceInfo = Pay(user, CASH, (int)GameData[type == ItemType.SHIP ? "ComposeShipPrice" : "ComposeWingPrice"]);
            int deck = parts.Select(x => x.Deck).FirstOrDefault(x => x > 0);
            user.Machines(type).RemoveAll(x => parts.Contains(x));
            UserMachine made = OwnedMachine(user, type, (int)hero["Index"]);
            if (made == null) made = (UserMachine)AddItem(user, type, (int)hero["Index"], 0);
            else made.Count++;
            if (deck > 0) made.Deck = deck;
            return new JObject
            {
                ["data"] = new JObject { ["ItemType"] = type, ["ComposeItemInfo"] = JObject.FromObject(made), ["PriceInfo"] = priceInfo, ["DeleteList"] = new JArray(listSNs) }
            };
        }

        // ---- in-app purchases ----

        // POST billing/inappbillingrequest {StoreType, Index}: the purchase is recorded and gets a nonce.
        JObject InappBillingRequest(Request p_Request)
        {
            int store = p_Request.Int("StoreType");
            int index = p_Request.Int("Index");
            if (store != 101 && store != 102) throw new GameError(BAD_REQUEST, "bad StoreType");
            NeedRow("InAppItemInfo", index);
            Purchase purchase = new Purchase { Nonce = NewCode(32), Index = index, StoreType = store };
            p_Request.User.Purchases.Add(purchase);
            return new JObject { ["data"] = new JObject { ["Nonce"] = purchase.Nonce } };
        }

        // POST billing/playgooglecomplete {UserSN, UserAuthCode, Nonce, Index, PurchaseData, Signature}: rubies only for a
        // signed Google Play purchase of the recorded item (its productId), whose token was never used before.
        JObject PlayGoogleComplete(Request p_Request)
        {
            Purchase purchase = OpenPurchase(p_Request, 101);
            JObject item = NeedRow("InAppItemInfo", purchase.Index);
            JObject receipt;
            try
            {
                receipt = JObject.Parse(p_Request.Text("PurchaseData"));
            }
            catch (JsonException)
            {
                throw new GameError(PURCHASE_NOT_VERIFIED, "purchase data is not a store receipt");
            }
            string token = (string)receipt["purchaseToken"] ?? (string)receipt["orderId"];
            if ((string)receipt["productId"] != (string)item["GoogleID"] || string.IsNullOrEmpty(token) || p_Request.Text("Signature").Length == 0 || UsedReceipts.Contains(token))
                throw new GameError(PURCHASE_NOT_VERIFIED, "receipt not accepted");
            return CompletePurchase(p_Request.User, purchase, item, token);
        }

        // POST billing/appstorecomplete {UserSN, UserAuthCode, Nonce, Index, ReceiptData}
        JObject AppStoreComplete(Request p_Request)
        {
            Purchase purchase = OpenPurchase(p_Request, 102);
            JObject item = NeedRow("InAppItemInfo", purchase.Index);
            string receipt = p_Request.Text("ReceiptData");
            if (receipt.Length == 0 || UsedReceipts.Contains(receipt)) throw new GameError(PURCHASE_NOT_VERIFIED, "receipt not accepted");
            return CompletePurchase(p_Request.User, purchase, item, receipt);
        }

        // The recorded, not yet completed purchase that the form's nonce and index name, for the player of the URL.
        Purchase OpenPurchase(Request p_Request, int p_Store)
        {
            GameUser user = p_Request.User;
            if (p_Request.Int("UserSN") != user.UserSN || p_Request.Text("UserAuthCode") != user.UserAuthCode) throw new GameError(WRONG_AUTH, "wrong auth code");
            string nonce = p_Request.Text("Nonce");
            int index = p_Request.Int("Index");
            Purchase purchase = user.Purchases.FirstOrDefault(x => x.Nonce == nonce && x.Index == index && x.StoreType == p_Store && !x.Completed);
            if (purchase == null) throw new GameError(PURCHASE_NOT_VERIFIED, "no such purchase");
            return purchase;
        }

        JObject CompletePurchase(GameUser p_User, Purchase p_Purchase, JObject p_Item, string p_Receipt)
        {
            p_Purchase.Completed = true;
            UsedReceipts.Add(p_Receipt);
            p_User.Cash += (int)p_Item["GetRuby"];
            p_User.IsBilling = 1;
            return new JObject { ["data"] = new JObject { ["Cash"] = (int)p_Item["GetRuby"] } };
        }

        // ---- coupons and Facebook ----

        // POST coupon/reward {CouponCode}: each coupon of Server.Coupons once per player, until its EndTime.
        JObject CouponReward(Request p_Request)
        {
            GameUser user = p_Request.User;
            string code = p_Request.Text("CouponCode").Trim();
            JObject coupon = Settings["Coupons"].Cast<JObject>().FirstOrDefault(x => string.Equals((string)x["CouponCode"], code, StringComparison.OrdinalIgnoreCase));
            if (coupon == null) throw new GameError(COUPON_UNKNOWN, "unknown coupon");
            if (user.UsedCoupons.Contains((string)coupon["CouponCode"])) throw new GameError(COUPON_USED, "coupon used");
            if (ParseTime((string)coupon["EndTime"]) < DateTime.Now) throw new GameError(COUPON_EXPIRED, "coupon expired");
            user.UsedCoupons.Add((string)coupon["CouponCode"]);
            JArray rewards = new JArray();
            foreach (JObject reward in coupon["Rewards"])
            {
                int type = (int)reward["ItemType"];
                JObject info = new JObject { ["ListSN"] = 0, ["Index"] = 0, ["Level"] = 0, ["Equip"] = 0, ["Count"] = 0 };
                if (user.Machines(type) != null)
                {
                    for (int i = 0; i < (int)reward["ItemValue"]; i++) Reward(user, (int)reward["Index"]);
                    info = LevelInfo(OwnedMachine(user, type, (int)reward["Index"]));
                }
                else
                {
                    GiveMoney(user, type, (int)reward["ItemValue"]);
                }
                rewards.Add(new JObject { ["RewardItemType"] = type, ["RewardItemValue"] = (int)reward["ItemValue"], ["RewardItemInfo"] = info });
            }
            return new JObject { ["data"] = rewards };
        }

        // POST facebook/friendlist {id, accesstoken}: the server knows no Facebook friendships, so the list holds the
        // player alone, with the best story score of the week and the Facebook picture of that id.
        JObject FacebookFriendList(Request p_Request)
        {
            GameUser user = p_Request.User;
            string id = p_Request.Text("id");
            int score;
            user.Scores.TryGetValue("1101/" + PeriodKey(702, DateTime.Now), out score);
            JObject me = new JObject { ["rank"] = 1, ["score"] = score, ["id"] = id, ["name"] = user.NickName, ["picture"] = "https://graph.facebook.com/" + id + "/picture" };
            return new JObject { ["data"] = new JArray(me) };
        }

        // POST facebook/facebookaction {ActionType, ActionValue}: the one-time reward for the Facebook login (101),
        // invite (102) and post (103).
        JObject FacebookAction(Request p_Request)
        {
            GameUser user = p_Request.User;
            int action = p_Request.Int("ActionType");
            JObject reward = Settings["FacebookReward"].Cast<JObject>().FirstOrDefault(x => (int)x["ActionType"] == action);
            if (reward == null) throw new GameError(BAD_REQUEST, "bad ActionType");
            FacebookRewardInfo info = user.FacebookReward;
            int done = action == 101 ? info.Login : (action == 102 ? info.Invite : info.Post);
            if (done > 0) throw new GameError(ALREADY_REWARDED, "reward already taken");
            if (action == 101) info.Login = 1;
            else if (action == 102) info.Invite = 1;
            else info.Post = 1;
            GiveMoney(user, (int)reward["ItemType"], (int)reward["ItemValue"]);
            return new JObject
            {
                ["data"] = new JArray(RewardData((int)reward["ItemType"], (int)reward["ItemValue"], null, null)),
                ["UserFacebookRewardInfo"] = JObject.FromObject(info)
            };
        }
    }
}

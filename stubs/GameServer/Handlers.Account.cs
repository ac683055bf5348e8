// Part of the game-server stand-in: not the real server, only as deep as the client's jobs need (see GameServer.cs).
// The game server's answers about the player: server state, login, name, the user data, energy, free trials.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GalaxyAttack.Server
{
    public partial class GameServer
    {
        // GET serverinfo/serverstatus/{deviceId}/{appVersion}
        JObject ServerStatus(Request p_Request)
        {
            return new JObject
            {
                ["server_info"] = new JObject
                {
                    ["ServerStatus"] = Setting("ServerStatus"),
                    ["iOSLimitVersion"] = (string)Settings["iOSLimitVersion"],
                    ["AndroidLimitVersion"] = (string)Settings["AndroidLimitVersion"]
                }
            };
        }

        // POST user/login {UserID, OsType, TokenValue, UserType, NationType, LanguageType, AppVersion}
        JObject Login(Request p_Request)
        {
            string id = p_Request.Text("UserID");
            if (id.Length == 0) throw new GameError(BAD_REQUEST, "empty UserID");
            GameUser user;
            if (!Users.TryGetValue(id, out user))
            {
                user = NewUser(id);
                Users[id] = user;
            }
            string text;
            if (p_Request.Form.TryGetValue("NationType", out text)) user.NationType = text;
            if (p_Request.Form.TryGetValue("LanguageType", out text)) user.LanguageType = text;
            user.UserAuthCode = NewCode(16);
            int isMember = user.LoginCount > 0 ? 1 : 0;
            user.LoginCount++;
            return new JObject
            {
                ["data"] = new JObject { ["UserSN"] = user.UserSN, ["UserAuthCode"] = user.UserAuthCode, ["NickName"] = user.NickName, ["IsMember"] = isMember }
            };
        }

        GameUser NewUser(string p_UserID)
        {
            JObject start = (JObject)Settings["StartInventory"];
            GameUser user = new GameUser
            {
                UserID = p_UserID,
                UserSN = ++m_LastUserSN,
                Gold = (int)start["Gold"],
                Cash = (int)start["Cash"],
                PlanetStamina = (int)GameData["PlanetDefaultStamina"],
                ShopRefreshTime = DateTime.Now.AddMinutes(Setting("ShopRefreshMinutes")),
                BoxResetTime = NextBoxReset(DateTime.Now),
                StaminaChargeTime = DateTime.MinValue
            };
            foreach (JObject item in start["Items"])
            {
                IDeckItem added = AddItem(user, (int)item["ItemType"], (int)item["Index"], (int)item["Count"]);
                added.Deck = (int)item["Deck"];
            }
            RefreshMissions(user);
            return user;
        }

        // A new piece in the player's inventory: a machine at level 1, a helper, or a stack of shields, bombs or nitros.
        // A machine or helper held as a free trial becomes the player's own instead, as shop/buyfreeitem makes it: the
        // client keeps one entry for each piece.
        IDeckItem AddItem(GameUser p_User, int p_ItemType, int p_Index, int p_Count)
        {
            if (p_User.Machines(p_ItemType) != null)
            {
                UserMachine machine = p_User.Machines(p_ItemType).FirstOrDefault(x => x.Index == p_Index && x.FreeType != 0);
                if (machine != null)
                {
                    machine.FreeType = machine.PlayCount = 0;
                    machine.ExpireTime = string.Empty;
                    return machine;
                }
                machine = new UserMachine { ListSN = p_User.NextListSN(), Index = p_Index, Count = p_Count };
                p_User.Machines(p_ItemType).Add(machine);
                return machine;
            }
            if (p_ItemType == ItemType.HELPER)
            {
                UserHelper helper = p_User.Helpers.FirstOrDefault(x => x.Index == p_Index && x.FreeType != 0);
                if (helper != null)
                {
                    helper.FreeType = 0;
                    helper.ExpireTime = string.Empty;
                    return helper;
                }
                helper = new UserHelper { ListSN = p_User.NextListSN(), Index = p_Index };
                p_User.Helpers.Add(helper);
                return helper;
            }
            UserItem stack = new UserItem { ListSN = p_User.NextListSN(), Index = p_Index, Count = p_Count };
            p_User.Items(p_ItemType).Add(stack);
            return stack;
        }

        // POST user/nickname {NickName}
        JObject NickName(Request p_Request)
        {
            string name = p_Request.Text("NickName").Trim();
            int bytes = System.Text.Encoding.UTF8.GetByteCount(name);
            if (bytes < 3 || bytes > 24) throw new GameError(NICKNAME_INVALID, "a name is 3 to 24 bytes long");
            if (Users.Values.Any(x => x != p_Request.User && x.NickName == name)) throw new GameError(NICKNAME_USED, "name in use");
            p_Request.User.NickName = name;
            return new JObject { ["data"] = new JObject { ["NickName"] = name } };
        }

        // GET user/userdata
        JObject UserDataAnswer(Request p_Request)
        {
            GameUser user = p_Request.User;
            ChargeStamina(user);
            BoxUpkeep(user);
            user.Boosters.RemoveAll(x => ParseTime(x.ExpireTime) <= DateTime.Now);
            RefreshMissions(user);
            return new JObject
            {
                ["data"] = new JObject
                {
                    ["UserGameData"] = new JObject
                    {
                        ["Gold"] = user.Gold,
                        ["Cash"] = user.Cash,
                        ["BoxCount"] = user.BoxCount,
                        ["BoxOpenCount"] = user.BoxOpenCount,
                        ["ShopDataInitTime"] = MinutesLeft(user.ShopRefreshTime),
                        ["Stage"] = user.Stage,
                        ["BoxInitTime"] = MinutesLeft(user.BoxResetTime),
                        ["TutorialCompleted"] = user.TutorialCompleted,
                        ["ExperienceFree"] = user.ExperienceFree,
                        ["PlayCount"] = user.PlayCount,
                        ["PlanetStamina"] = user.PlanetStamina,
                        ["PlanetStaminaCooltime"] = StaminaCooltime(user),
                        ["IsBilling"] = user.IsBilling
                    },
                    ["UserBombList"] = JArray.FromObject(user.Bombs),
                    ["UserBoosterList"] = JArray.FromObject(user.Boosters),
                    ["UserHelperList"] = JArray.FromObject(user.Helpers),
                    ["UserMissionList"] = MissionLists(user),
                    ["UserNitroList"] = JArray.FromObject(user.Nitros),
                    ["UserPlanetPlayList"] = JArray.FromObject(user.PlanetPlayList),
                    ["UserShieldList"] = JArray.FromObject(user.Shields),
                    ["UserShipList"] = JArray.FromObject(user.Ships),
                    ["UserShopData"] = ShopData(user),
                    ["UserWingList"] = JArray.FromObject(user.Wings),
                    ["UserFacebookRewardInfo"] = JObject.FromObject(user.FacebookReward),
                    ["UserExperienceFreeInfo"] = ExperienceEndInfo(user)
                }
            };
        }

        // GET gameinfo/gamedata: the texts in the player's language (LanguageType of the login) where the data has them.
        JObject GameDataAnswer(Request p_Request)
        {
            JObject data = (JObject)GameData.DeepClone();
            JToken texts = Settings["LocalizedTexts"][p_Request.User.LanguageType];
            if (texts != null)
            {
                foreach (JObject row in data["TextLocalizeInfo"])
                {
                    JToken text = texts[(string)row["TextKey"]];
                    if (text != null) row["Text"] = text;
                }
            }
            return new JObject { ["data"] = data };
        }

        // GET gameinfo/noticestatus
        JObject NoticeStatus(Request p_Request)
        {
            return new JObject { ["data"] = new JObject { ["NoticeStatus"] = Setting("NoticeStatus"), ["HelpStatus"] = Setting("HelpStatus") } };
        }

        // POST user/tutorial {TutorialCompleted}
        JObject Tutorial(Request p_Request)
        {
            p_Request.User.TutorialCompleted = p_Request.Int("TutorialCompleted");
            return new JObject();
        }

        // POST user/sociallogin {UserID, TokenValue}: the account is found by this UserID from now on.
        JObject SocialLogin(Request p_Request)
        {
            string id = p_Request.Text("UserID");
            GameUser other;
            if (id.Length == 0 || (Users.TryGetValue(id, out other) && other != p_Request.User))
                throw new GameError(BAD_REQUEST, "UserID belongs to another player");
            Users.Remove(p_Request.User.UserID);
            p_Request.User.UserID = id;
            Users[id] = p_Request.User;
            return new JObject();
        }

        // GET user/experiencefree: the free trial of the first three FreeExperience rows (fighter, wing, helper), put in deck 1.
        JObject ExperienceFree(Request p_Request)
        {
            GameUser user = p_Request.User;
            if (user.ExperienceFree > 0) throw new GameError(ALREADY_REWARDED, "free trial already given");
            JArray free = Table("FreeExperienceInfo");
            UserMachine ship = TrialMachine(user, ItemType.SHIP, (int)free[0]["Index"]);
            UserMachine wing = TrialMachine(user, ItemType.WING, (int)free[1]["Index"]);
            foreach (UserHelper h in user.Helpers) h.Deck = 0;
            UserHelper helper = user.Helpers.FirstOrDefault(x => x.Index == (int)free[2]["Index"]);
            if (helper == null)
            {
                // A helper's trial lasts its PlayCount in hours.
                helper = (UserHelper)AddItem(user, ItemType.HELPER, (int)free[2]["Index"], 0);
                helper.FreeType = 1;
                helper.ExpireTime = TimeText(DateTime.Now.AddHours((int)free[2]["PlayCount"]));
            }
            helper.Deck = 1;
            user.ExperienceFree = 1;
            return new JObject
            {
                ["data"] = new JObject { ["UserHelperInfo"] = JObject.FromObject(helper), ["UserShipInfo"] = JObject.FromObject(ship), ["UserWingInfo"] = JObject.FromObject(wing) }
            };
        }

        // The machine of a free trial, in deck 1 (the client takes every other machine of the type out of its deck).
        UserMachine TrialMachine(GameUser p_User, int p_ItemType, int p_Index)
        {
            foreach (UserMachine m in p_User.Machines(p_ItemType)) m.Deck = 0;
            UserMachine machine = p_User.Machines(p_ItemType).FirstOrDefault(x => x.Index == p_Index);
            if (machine == null)
            {
                machine = (UserMachine)AddItem(p_User, p_ItemType, p_Index, 0);
                machine.FreeType = 1;
            }
            machine.Deck = 1;
            return machine;
        }

        // GET user/experiencefreeconfirm: the player saw that a trial ended; the ended trial pieces leave the inventory.
        JObject ExperienceFreeConfirm(Request p_Request)
        {
            GameUser user = p_Request.User;
            user.Ships.RemoveAll(x => TrialEnded(ItemType.SHIP, x));
            user.Wings.RemoveAll(x => TrialEnded(ItemType.WING, x));
            user.Helpers.RemoveAll(x => TrialEnded(ItemType.HELPER, x));
            return NoticeStatus(p_Request);
        }

        // The client's UserExperienceFreeInfo: 0 for a kind whose free trial has ended and waits for the player's
        // confirmation (the lobby then tells the player), 1 when there is nothing to tell.
        JObject ExperienceEndInfo(GameUser p_User)
        {
            return new JObject
            {
                ["Ship"] = p_User.Ships.Any(x => TrialEnded(ItemType.SHIP, x)) ? 0 : 1,
                ["Wing"] = p_User.Wings.Any(x => TrialEnded(ItemType.WING, x)) ? 0 : 1,
                ["Helper"] = p_User.Helpers.Any(x => TrialEnded(ItemType.HELPER, x)) ? 0 : 1
            };
        }

        bool TrialEnded(int p_ItemType, IDeckItem p_Item)
        {
            UserMachine machine = p_Item as UserMachine;
            if (machine != null)
                return machine.FreeType != 0 && machine.PlayCount >= (int)NeedRow("FreeExperienceInfo", machine.Index)["PlayCount"];
            UserHelper helper = p_Item as UserHelper;
            if (helper != null)
                return helper.FreeType != 0 && ParseTime(helper.ExpireTime) <= DateTime.Now;
            return false;
        }

        // GET user/planetstaminacharge: the energy points that came back since the client last heard.
        JObject PlanetStaminaCharge(Request p_Request)
        {
            int charged = ChargeStamina(p_Request.User);
            return new JObject
            {
                ["data"] = new JObject { ["ChargePlanetStamina"] = charged, ["PlanetStaminaCooltime"] = StaminaCooltime(p_Request.User) }
            };
        }

        // Planet energy comes back one point every PlanetDefaultStaminaCooltime seconds up to PlanetDefaultStamina.
        int ChargeStamina(GameUser p_User)
        {
            int charged = 0;
            while (p_User.StaminaChargeTime != DateTime.MinValue && p_User.StaminaChargeTime <= DateTime.Now)
            {
                p_User.PlanetStamina++;
                charged++;
                p_User.StaminaChargeTime = p_User.PlanetStamina >= (int)GameData["PlanetDefaultStamina"]
                    ? DateTime.MinValue : p_User.StaminaChargeTime.AddSeconds((int)GameData["PlanetDefaultStaminaCooltime"]);
            }
            return charged;
        }

        void SpendStamina(GameUser p_User, int p_Count)
        {
            p_User.PlanetStamina -= p_Count;
            if (p_User.PlanetStamina < (int)GameData["PlanetDefaultStamina"] && p_User.StaminaChargeTime == DateTime.MinValue)
                p_User.StaminaChargeTime = DateTime.Now.AddSeconds((int)GameData["PlanetDefaultStaminaCooltime"]);
        }

        void AddStamina(GameUser p_User, int p_Count)
        {
            p_User.PlanetStamina += p_Count;
            if (p_User.PlanetStamina >= (int)GameData["PlanetDefaultStamina"]) p_User.StaminaChargeTime = DateTime.MinValue;
        }

        static int StaminaCooltime(GameUser p_User)
        {
            if (p_User.StaminaChargeTime == DateTime.MinValue) return 0;
            return Math.Max(1, (int)Math.Ceiling((p_User.StaminaChargeTime - DateTime.Now).TotalSeconds));
        }

        // The battle box count starts again each day at BoxResetHour.
        void BoxUpkeep(GameUser p_User)
        {
            if (DateTime.Now < p_User.BoxResetTime) return;
            p_User.BoxOpenCount = 0;
            p_User.BoxResetTime = NextBoxReset(DateTime.Now);
        }

        DateTime NextBoxReset(DateTime p_Now)
        {
            DateTime reset = p_Now.Date.AddHours(Setting("BoxResetHour"));
            return reset > p_Now ? reset : reset.AddDays(1);
        }
    }
}

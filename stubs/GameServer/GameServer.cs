// Plain stand-in for Galaxy Attack's game server, only as deep as the client's jobs need: an HTTP server on 127.0.0.1
// that serves every path ServerManager builds under /GaluxyBug/, keeps its players in memory and answers with the JSON
// shapes of the client's packets (ServerPacket.cs, Type.cs). The game data and the server's own settings (starting
// inventory, shop catalogue, coupons, ...) are the JSON file gamedata.json beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalaxyAttack.Server
{
    public partial class GameServer
    {
        // Result codes: 1 success; the others are the errors the client's ServerManager_Result.cs handles, plus a few
        // of the server's own for checks the client has no message for.
        public const int OK = 1;
        public const int UNKNOWN_USER = 101;
        public const int WRONG_AUTH = 102;
        public const int NICKNAME_USED = 104;
        public const int NICKNAME_INVALID = 105;
        public const int ALREADY_REWARDED = 301;
        public const int NOT_ENOUGH_MONEY = 303;
        public const int BOOSTER_OWNED = 304;
        public const int UNABLE_BUY = 305;
        public const int NOT_ENOUGH_CARDS = 306;
        public const int NOT_ENOUGH_RUBY_RESET = 307;
        public const int BAD_REQUEST = 309;
        public const int PURCHASE_NOT_VERIFIED = 310;
        public const int NO_GAME = 311;
        public const int COUPON_UNKNOWN = 317;
        public const int COUPON_USED = 318;
        public const int COUPON_EXPIRED = 319;
        public const int SHOP_NOT_DUE = 320;
        public const int EXPERIENCE_ENDED = 322;
        public const int NOT_ENOUGH_ENERGY = 323;
        public const int SERVER_ERROR = 999;

        const int GOLD = 401;   // the client's BuyType
        const int CASH = 402;

        readonly object m_Lock = new object();
        readonly Random m_Random = new Random();
        readonly Dictionary<string, Func<Request, JObject>> m_Routes = new Dictionary<string, Func<Request, JObject>>();
        HttpListener m_Listener;
        int m_LastUserSN = 1000000;

        public int Port { get; private set; }
        public string UrlHead { get { return "http://127.0.0.1:" + Port + "/GaluxyBug/"; } }

        public JObject Data { get; private set; }
        public JObject GameData { get { return (JObject)Data["GameData"]; } }
        public JObject Settings { get { return (JObject)Data["Server"]; } }

        // The players, keyed by the UserID they log in with.
        public Dictionary<string, GameUser> Users { get; private set; }

        // Port 0 picks a free port.
        public GameServer(int p_Port)
        {
            if (p_Port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                p_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = p_Port;
            Data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gamedata.json")));
            Users = new Dictionary<string, GameUser>();
            AddRoutes();
        }

        public void Start()
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(UrlHead);
            m_Listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public void Stop()
        {
            if (m_Listener == null) return;
            m_Listener.Close();
            m_Listener = null;
        }

        void Listen()
        {
            HttpListener listener = m_Listener;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext p_Context)
        {
            int status = 200;
            JObject answer;
            // The path after the head: "user/nickname//1000001/ab12" gives route "user/nickname", args [1000001, ab12].
            List<string> parts = p_Context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
            string route = string.Join("/", parts.Take(2));
            Func<Request, JObject> handler;
            if (route.Length == 0)
            {
                // The head itself: the client's connection check.
                answer = Error(OK, "OK");
            }
            else if (!m_Routes.TryGetValue(route, out handler))
            {
                status = 404;
                answer = Error(SERVER_ERROR, "unknown path " + route);
            }
            else
            {
                Request request = new Request { Args = parts.Skip(2).ToList(), Form = ReadForm(p_Context.Request) };
                lock (m_Lock)
                {
                    try
                    {
                        if (route != "serverinfo/serverstatus" && route != "user/login")
                            request.User = Authenticate(request.Args);
                        answer = handler(request);
                        answer.AddFirst(new JProperty("message", "OK"));
                        answer.AddFirst(new JProperty("result", OK));
                    }
                    catch (GameError e)
                    {
                        answer = Error(e.Code, e.Message);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(route + ": " + e);
                        answer = Error(SERVER_ERROR, e.Message);
                    }
                }
            }
            byte[] body = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            try
            {
                p_Context.Response.StatusCode = status;
                p_Context.Response.ContentType = "application/json; charset=utf-8";
                p_Context.Response.ContentLength64 = body.Length;
                p_Context.Response.OutputStream.Write(body, 0, body.Length);
                p_Context.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        static JObject Error(int p_Code, string p_Message)
        {
            return new JObject { ["result"] = p_Code, ["message"] = p_Message };
        }

        GameUser Authenticate(List<string> p_Args)
        {
            int sn;
            GameUser user = p_Args.Count > 0 && int.TryParse(p_Args[0], out sn) ? Users.Values.FirstOrDefault(x => x.UserSN == sn) : null;
            if (user == null) throw new GameError(UNKNOWN_USER, "unknown user");
            if (p_Args.Count < 2 || p_Args[1] != user.UserAuthCode) throw new GameError(WRONG_AUTH, "wrong auth code");
            return user;
        }

        // Form fields of a POST: application/x-www-form-urlencoded or multipart/form-data (files are skipped).
        static Dictionary<string, string> ReadForm(HttpListenerRequest p_Request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            if (!p_Request.HasEntityBody) return form;
            string body;
            using (StreamReader reader = new StreamReader(p_Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            string type = p_Request.ContentType ?? string.Empty;
            if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                string boundary = Regex.Match(type, "boundary=\"?([^\";]+)\"?").Groups[1].Value;
                foreach (string part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
                {
                    int end = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                    if (end < 0) continue;
                    string head = part.Substring(0, end);
                    Match name = Regex.Match(head, "name=\"?([^\";\r\n]+)\"?");
                    if (!name.Success || head.Contains("filename")) continue;
                    string value = part.Substring(end + 4);
                    form[name.Groups[1].Value] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
            }
            else
            {
                var fields = HttpUtility.ParseQueryString(body);
                foreach (string key in fields.AllKeys)
                {
                    if (key != null) form[key] = fields[key];
                }
            }
            return form;
        }

        void AddRoutes()
        {
            m_Routes["serverinfo/serverstatus"] = ServerStatus;
            m_Routes["user/login"] = Login;
            m_Routes["user/nickname"] = NickName;
            m_Routes["user/userdata"] = UserDataAnswer;
            m_Routes["user/tutorial"] = Tutorial;
            m_Routes["user/sociallogin"] = SocialLogin;
            m_Routes["user/experiencefree"] = ExperienceFree;
            m_Routes["user/experiencefreeconfirm"] = ExperienceFreeConfirm;
            m_Routes["user/planetstaminacharge"] = PlanetStaminaCharge;
            m_Routes["user/usershopdatarefresh"] = ShopTimeRefresh;
            m_Routes["gameinfo/gamedata"] = GameDataAnswer;
            m_Routes["gameinfo/noticestatus"] = NoticeStatus;
            m_Routes["gameinfo/boxopenreward"] = BoxOpenReward;
            m_Routes["gameinfo/levelupbycard"] = LevelUpByCard;
            m_Routes["gameinfo/rewardmaxlevel"] = RewardMaxLevel;
            m_Routes["gameinfo/compose"] = Compose;
            m_Routes["ingame/gamestart"] = GameStart;
            m_Routes["ingame/gameresult"] = GameResult;
            m_Routes["ingame/gamecontinue"] = GameContinue;
            m_Routes["rank/ranklist"] = RankList;
            m_Routes["rank/rankreward"] = RankReward;
            m_Routes["rank/honorranklist"] = HonorRankList;
            m_Routes["rank/honorrankmessage"] = HonorRankMessage;
            m_Routes["mission/missionlist"] = MissionList;
            m_Routes["mission/missionreward"] = MissionReward;
            m_Routes["mission/missiontypereward"] = MissionTypeReward;
            m_Routes["deck/equip"] = DeckEquip;
            m_Routes["deck/clear"] = DeckClear;
            m_Routes["shop/buyshopitem"] = BuyShopItem;
            m_Routes["shop/resetusershopdata"] = ShopCashRefresh;
            m_Routes["shop/upgradebychip"] = UpgradeByChip;
            m_Routes["shop/buyfreeitem"] = BuyFreeItem;
            m_Routes["shop/buybooster"] = BuyBooster;
            m_Routes["shop/buyplanetstamina"] = BuyPlanetStamina;
            m_Routes["billing/inappbillingrequest"] = InappBillingRequest;
            m_Routes["billing/playgooglecomplete"] = PlayGoogleComplete;
            m_Routes["billing/appstorecomplete"] = AppStoreComplete;
            m_Routes["coupon/reward"] = CouponReward;
            m_Routes["facebook/friendlist"] = FacebookFriendList;
            m_Routes["facebook/facebookaction"] = FacebookAction;
        }

        class Request
        {
            public List<string> Args;
            public Dictionary<string, string> Form;
            public GameUser User;

            public string Text(string p_Name)
            {
                string value;
                if (!Form.TryGetValue(p_Name, out value)) throw new GameError(BAD_REQUEST, "missing " + p_Name);
                return value;
            }

            public int Int(string p_Name)
            {
                int value;
                if (!int.TryParse(Text(p_Name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) throw new GameError(BAD_REQUEST, "bad " + p_Name);
                return value;
            }

            // A field holding a JSON list as the client's JsonHelper writes it: {"data":[...]}.
            public JArray List(string p_Name)
            {
                try
                {
                    return JObject.Parse(Text(p_Name))["data"] as JArray ?? new JArray();
                }
                catch (JsonException)
                {
                    throw new GameError(BAD_REQUEST, "bad " + p_Name);
                }
            }
        }

        class GameError : Exception
        {
            public readonly int Code;

            public GameError(int p_Code, string p_Message) : base(p_Message)
            {
                Code = p_Code;
            }
        }

        // ---- the data ----

        JArray Table(string p_Name)
        {
            return (JArray)GameData[p_Name];
        }

        JObject Row(string p_Table, int p_Index)
        {
            return Table(p_Table).Cast<JObject>().FirstOrDefault(x => (int)x["Index"] == p_Index);
        }

        JObject NeedRow(string p_Table, int p_Index)
        {
            JObject row = Row(p_Table, p_Index);
            if (row == null) throw new GameError(BAD_REQUEST, "no " + p_Table + " " + p_Index);
            return row;
        }

        int Setting(string p_Name)
        {
            return (int)Settings[p_Name];
        }

        public static string TimeText(DateTime p_Time)
        {
            return p_Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static DateTime ParseTime(string p_Text)
        {
            return DateTime.ParseExact(p_Text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        // Whole minutes left until a time, as the client's timers read them ("0" once it has passed).
        static string MinutesLeft(DateTime p_Time)
        {
            double minutes = Math.Ceiling((p_Time - DateTime.Now).TotalMinutes);
            return Math.Max(0, minutes).ToString(CultureInfo.InvariantCulture);
        }

        // Ranking periods: the day, the week (from its Monday) and the month, with the one before each.
        public static string PeriodKey(int p_RankType, DateTime p_Day)
        {
            switch (p_RankType)
            {
                case 701: return "D" + p_Day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case 702: return "W" + p_Day.Date.AddDays(-(((int)p_Day.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                default: return "M" + p_Day.ToString("yyyy-MM", CultureInfo.InvariantCulture);
            }
        }

        public static string PreviousPeriodKey(int p_RankType, DateTime p_Day)
        {
            switch (p_RankType)
            {
                case 701: return PeriodKey(701, p_Day.AddDays(-1));
                case 702: return PeriodKey(702, p_Day.AddDays(-7));
                default: return PeriodKey(703, new DateTime(p_Day.Year, p_Day.Month, 1).AddMonths(-1));
            }
        }

        string NewCode(int p_Length)
        {
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < p_Length; i++) code.Append("0123456789abcdef"[m_Random.Next(16)]);
            return code.ToString();
        }
    }
}

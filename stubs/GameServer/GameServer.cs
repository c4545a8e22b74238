// Stand-in for the game's server and the market-price server (not their code): an HTTP server on
// 127.0.0.1 (port: GAME_SERVER_PORT, default 5080; its version: SERVER_VERSION, default 1.23) that
// keeps its state in memory, per device, and answers in the formats that the scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
    public class Message
    {
        public int Id;
        public string Title, Body, Date;
        public bool Viewed;
    }

    public class Device
    {
        public int Balance = 5000;
        public bool Eula, Privacy;
        public Dictionary<string, string> Wallets = new Dictionary<string, string>();
        public List<Message> Messages = new List<Message>();
        public List<string> Hand = new List<string>(), Deck = new List<string>();
        public DateTime LastReward;
        public string Referral = string.Empty;
        public List<string> HeatMaps = new List<string>();
    }

    public class Coin
    {
        public string Name, Ticker, Pair;
        public double Price, MinWithdraw;
        public Coin(string name, string ticker, string pair, double price, double minWithdraw)
        {
            Name = name; Ticker = ticker; Pair = pair; Price = price; MinWithdraw = minWithdraw;
        }
    }

    const string Stamp = "yyyy-MM-dd HH:mm:ss";
    static readonly string[] Values = { "A", "K", "Q", "J", "10", "9", "8", "7", "6", "5", "4", "3", "2" };
    static readonly string[] Suits = { "C", "S", "D", "H" };

    public readonly Dictionary<string, Device> Devices = new Dictionary<string, Device>();
    // Jacks or better first, royal flush last.
    public readonly int[] Pots = { 25, 50, 75, 100, 150, 250, 500, 1000, 5000 };
    public readonly List<string> Withdrawals = new List<string>
    {
        "12000%Dogecoin%DQkwDpRk3xxbA5qd1VVSvQkVxjyTTEYbvd%2026-11-28 18:02:11",
        "8000%DigiByte%DHuQ7zB6h4q2WZ3M9aVM6cBBk3ZRXkfKrE%2026-11-25 09:41:37",
        "15000%Bitsend%iPGLhQ6T7zCrBM2z2P3dnbvDkrN8nsW3Zq%2026-11-21 22:15:04",
        "6000%Bitcore%2K1U1RKgkh1SWMQwwR4Q6KTXdLPSYHrqDR%2026-11-17 13:30:50",
        "9000%PAC%PMQzqp2vqCnYf3fKH1PZfGxuFYyafrPjuU%2026-11-12 07:05:29",
    };
    // Chips are worth ChipValue US dollars; 5000 chips reach Dogecoin's minimum, not Bitcoin's.
    public double ChipValue = 0.001;
    public readonly List<Coin> Coins = new List<Coin>
    {
        new Coin("Bitcoin", "BTC", "BTC_USDT", 50000, 0.001),
        new Coin("Ethereum", "ETH", "ETH_BTC", 0.05, 0.01),
        new Coin("Bitsend", "BSD", "BSD_BTC", 0.000002, 1),
        new Coin("ReddCoin", "RDD", "RDD_BTC", 0.00000005, 100),
        new Coin("Bitcore", "BTX", "BTX_BTC", 0.00002, 0.1),
        new Coin("DigiByte", "DGB", "DGB_BTC", 0.0000003, 10),
        new Coin("Dogecoin", "DOGE", "DOGE_BTC", 0.000002, 20),
        new Coin("InvestFeed", "IFT", "IFT_BTC", 0.0000005, 50),
        new Coin("Verge", "XVG", "XVG_BTC", 0.0000002, 50),
        new Coin("PAC", "PAC", "PAC_DOGE", 0.01, 1000),
    };
    public string PatchNotes = "New in this version: a sponsor's referral code can be added from its icon.";
    public int PatchNumber = 7;
    public string Version = Environment.GetEnvironmentVariable("SERVER_VERSION") ?? "1.23";

    readonly HttpListener listener = new HttpListener();
    readonly System.Random random = new System.Random();
    int nextMessageId = 1;

    public void Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Answer(HttpListenerContext context)
    {
        var form = HttpUtility.ParseQueryString(context.Request.Url.Query);
        if (context.Request.HasEntityBody)
            using (StreamReader r = new StreamReader(context.Request.InputStream))
                form.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
        string reply;
        int status = 200;
        try
        {
            lock (this) reply = Reply(context.Request.Url.AbsolutePath, form);
            if (reply == null) { status = 404; reply = "not found"; }
        }
        catch (FormatException e) { status = 400; reply = e.Message; }
        catch (ArgumentNullException e) { status = 400; reply = e.Message; }
        context.Response.StatusCode = status;
        byte[] body = Encoding.UTF8.GetBytes(reply);
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    public Device DeviceOf(string id)
    {
        Device d;
        if (!Devices.TryGetValue(id ?? string.Empty, out d))
        {
            d = new Device { LastReward = DateTime.Now.AddDays(-1) };
            AddMessage(d, "Welcome", "Welcome to the table. Play free hands, win chips and withdraw them to a wallet.", true);
            AddMessage(d, "Free chips", "Watch a reward video every 15 minutes for 25 free chips.", false);
            Devices[id ?? string.Empty] = d;
        }
        return d;
    }

    void AddMessage(Device d, string title, string body, bool viewed)
    {
        d.Messages.Add(new Message { Id = nextMessageId++, Title = title, Body = body, Date = DateTime.Now.ToString(Stamp), Viewed = viewed });
    }

    static string Number(double d) { return d.ToString("0.0###########", CultureInfo.InvariantCulture); }

    // The reply to a request, or null for an unknown path.
    string Reply(string path, System.Collections.Specialized.NameValueCollection form)
    {
        string id = form["deviceID"];
        if (path.StartsWith("/api/GetMarket/"))
        {
            Coin c = Coins.FirstOrDefault(x => x.Pair == path.Substring("/api/GetMarket/".Length));
            if (c == null) return null;
            return "{\"Success\":true,\"Message\":null,\"Data\":{\"TradePairId\":" + (Coins.IndexOf(c) + 1) + ",\"Label\":\""
                + c.Pair.Replace('_', '/') + "\",\"AskPrice\":" + Number(c.Price) + ",\"BidPrice\":" + Number(c.Price) + "}}";
        }
        Device d;
        switch (path)
        {
            case "/getPlayerInfo.php":
                d = DeviceOf(id);
                return d.Balance + "|" + Version + "|" + Number(ChipValue) + "|0|" + (d.Eula ? 1 : 0) + "|" + (d.Privacy ? 1 : 0);
            case "/updatePlayerEULA.php":
                DeviceOf(id).Eula = true;
                return "EULA accepted";
            case "/UpdatePlayerPrivacyPolicy.php":
                DeviceOf(id).Privacy = true;
                return "Privacy policy accepted";
            case "/getFirstHand.php":
                d = DeviceOf(id);
                d.Deck = Suits.SelectMany(s => Values.Select(v => v + ":" + s)).OrderBy(x => random.Next()).ToList();
                d.Hand = d.Deck.Take(5).ToList();
                d.Deck.RemoveRange(0, 5);
                return string.Concat(d.Hand.Select(c => c + "|"));
            case "/GetSecondHand2.php":
                return Draw(DeviceOf(id), (form["discards"] ?? string.Empty).Split(':'));
            case "/GetPots.php":
                return string.Join("|", Pots);
            case "/GetRecentWithdraws.php":
                return string.Join("|", Withdrawals.Take(5));
            case "/getCoinValues.php":
                return string.Concat(Coins.Select(c => c.Ticker + ":" + Number(c.Price) + ":" + Number(c.MinWithdraw) + "|"));
            case "/GetMessages.php":
                return string.Concat(DeviceOf(id).Messages.Select(m => m.Body + "|" + m.Date + "|" + (m.Viewed ? 1 : 0) + "|" + m.Title + "|" + m.Id + "#"));
            case "/readMessage.php":
                foreach (Message m in DeviceOf(id).Messages.Where(m => m.Id.ToString() == form["messageID"])) m.Viewed = true;
                return "read";
            case "/updateWallet.php":
                d = DeviceOf(id);
                if (form["action"] == "2")
                {
                    d.Wallets[form["walletType"]] = form["walletAddr"];
                    return "Wallet saved";
                }
                return string.Concat(d.Wallets.Select(w => w.Key + ":" + w.Value + "|")) + "free:" + Number(ChipValue) + "|";
            case "/withdraw.php":
                d = DeviceOf(id);
                Withdrawals.Insert(0, d.Balance + "%" + form["walletType"] + "%" + form["walletAddr"] + "%" + DateTime.Now.ToString(Stamp));
                AddMessage(d, "Withdrawal requested", d.Balance + " chips are on their way to your " + form["walletType"] + " wallet " + form["walletAddr"] + ".", false);
                d.Balance = 0;
                return "Withdrawal requested";
            case "/getNewPatchNotes.php":
                return PatchNotes + "~" + PatchNumber;
            case "/GetRewardAdWatched.php":
                d = DeviceOf(id);
                if (form["chips_awarded"] == "-1") return d.LastReward.ToString(Stamp) + "|" + DateTime.Now.ToString(Stamp);
                d.LastReward = DateTime.Now;
                d.Balance += int.Parse(form["chips_awarded"]);
                return "Reward recorded";
            case "/watchedAd.php":
                DeviceOf(id).Balance += int.Parse(form["payAmount"]);
                return "Paid";
            case "/addHeatMap.php":
                DeviceOf(id).HeatMaps.Add(form["heatMap"]);
                return "Heat map stored";
            case "/getKucoinReferral.php":
                return DeviceOf(id).Referral;
            case "/getRandomKucoinReferral.php":
                string[] codes = Devices.Values.Select(x => x.Referral).Where(c => c != string.Empty).ToArray();
                return codes.Length == 0 ? string.Empty : codes[random.Next(codes.Length)];
            case "/addKucoinReferral.php":
                DeviceOf(id).Referral = form["referralCode"] ?? string.Empty;
                return "Referral stored";
        }
        return null;
    }

    // Keeps the H cards of the dealt hand, replaces the D cards from its deck, and pays the pot of
    // the final hand's rank.
    string Draw(Device d, string[] discards)
    {
        for (int i = 0; i < d.Hand.Count && d.Deck.Count > 0; i++)
            if (i < discards.Length && discards[i] == "D")
            {
                d.Hand[i] = d.Deck[0];
                d.Deck.RemoveAt(0);
            }
        string reply = string.Concat(d.Hand.Select(c => c + "|"));
        int rank = Rank(d.Hand);
        if (rank >= 0)
        {
            d.Balance += Pots[rank];
            reply += "$" + Pots[rank] + "|";
        }
        d.Hand = new List<string>();
        return reply;
    }

    // 0 jacks or better .. 8 royal flush; -1 pays nothing.
    public static int Rank(List<string> hand)
    {
        if (hand.Count != 5) return -1;
        int[] values = hand.Select(c => 14 - Array.IndexOf(Values, c.Split(':')[0])).OrderBy(v => v).ToArray();
        bool flush = hand.Select(c => c.Split(':')[1]).Distinct().Count() == 1;
        bool wheel = values.SequenceEqual(new[] { 2, 3, 4, 5, 14 });
        bool straight = values.Distinct().Count() == 5 && (values[4] - values[0] == 4 || wheel);
        int[] counts = values.GroupBy(v => v).Select(g => g.Count()).OrderByDescending(n => n).ToArray();
        if (straight && flush) return values[0] == 10 ? 8 : 7;
        if (counts[0] == 4) return 6;
        if (counts[0] == 3 && counts[1] == 2) return 5;
        if (flush) return 4;
        if (straight) return 3;
        if (counts[0] == 3) return 2;
        if (counts[0] == 2 && counts[1] == 2) return 1;
        if (counts[0] == 2 && values.GroupBy(v => v).Any(g => g.Count() == 2 && g.Key >= 11)) return 0;
        return -1;
    }

    static void Main()
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "5080");
        GameServer server = new GameServer();
        server.Start(port);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (version " + server.Version + ")");
        Thread.Sleep(Timeout.Infinite);
    }
}

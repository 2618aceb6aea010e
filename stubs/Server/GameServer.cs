// Stand-in for the game server: accounts in memory and the answer to each protobuf message, by the game's own tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Google.Protobuf;
using Protobuf;

namespace Server
{
    public sealed class Account
    {
        public string Id, User, Name, Token, Inviter;
        public long Gold = 300, Diamond;
        public int Exhibition = 1, Shovels, Digs, GuideId, Day, AdDailyWatchCount, DigAdLeft, UndrawnBonus;
        public bool Unlock = true, DigAdThisRound;
        public List<int> Items = new List<int>();
        public double Ground;
        public long GroundTime, DigAdCd, FieldAdCd;
        public Dictionary<int, int> Tiers = new Dictionary<int, int>();
        public List<(long Time, int Id)> History = new List<(long, int)>();
        // 其他玩法：跑酷1、接宝2的次数与看广告次数（按玩法号），飞镖，体力，挖宝任务，鉴钞下注
        public int[] Plays, PlayAds;
        public int Dart, Vitality, Bet = -1;
        public long DartCd, BetTime;
        internal Dictionary<int, DigTask> Tasks = new Dictionary<int, DigTask>();
        internal LotteryResult Lottery;
    }

    sealed class ExhibitionRow
    {
        public int id, goldBase, gatherTogetherProceeds, unlockExhibitionGold;
        public int[] fragmentId;
        public float excavationCost;
    }

    sealed class ExchangeRow
    {
        public int id, typeStage, index, needMoney, getMoney;
    }

    sealed class ConfigRow
    {
        public int id;
        public string configure;
    }

    sealed class ItemRow
    {
        public int id, type;
        public float coefficient;
    }

    sealed class GameServer
    {
        const int ShovelsPerRound = 10, AdShovels = 5, DigAdsPerDay = 5, AdCdMs = 60000, AdDiamonds = 10, DayMs = 86400000;
        const int MaxVitality = 100, DartCdMs = 600000, DigMs = 600000, DigRestMs = 300000, HourMs = 3600000, IdentifyPool = 100000;

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public string Avatar = "";
        readonly ServerSettings settings;
        readonly ExhibitionRow[] exhibitions = Table<ExhibitionRow>("ExhibitionData");
        readonly ExchangeRow[] exchanges = Table<ExchangeRow>("ExchangeData");
        readonly ConfigRow[] configs = Table<ConfigRow>("ConfigureData");
        readonly ItemRow coin, diamond;
        int nextId = 100001;
        string nextInviter;

        public GameServer(ServerSettings settings)
        {
            this.settings = settings;
            var items = Table<ItemRow>("ItemData"); // type as ItemTypeEnum: 1 coin, 2 diamond
            coin = items.First(i => i.type == 1);
            diamond = items.First(i => i.type == 2);
        }

        static T[] Table<T>(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name + ".json")))
            .AsObject().First().Value.Deserialize<T[]>(new JsonSerializerOptions { IncludeFields = true });

        public Account WebLogin(string username)
        {
            lock (Accounts)
            {
                var a = Accounts.Values.FirstOrDefault(x => x.User == username || x.Id == username);
                if (a == null)
                {
                    var id = (nextId++).ToString();
                    a = Accounts[id] = new Account { Id = id, User = username, Name = "游客" + id, Token = Guid.NewGuid().ToString("N"), GroundTime = Now, Inviter = nextInviter };
                    nextInviter = null;
                }
                return a;
            }
        }

        // A friend opening the shared link makes its owner the inviter of the next new account.
        public bool Invite(string id)
        {
            lock (Accounts)
            {
                if (!Accounts.ContainsKey(id)) return false;
                nextInviter = id;
                return true;
            }
        }

        public (int, byte[]) Handle(int cmd, string uuid, string token, byte[] body)
        {
            lock (Accounts)
            {
                Account a;
                if (cmd == (int)MsgId.ReqLogin)
                {
                    var r = ReqPlayerLogin.Parser.ParseFrom(body);
                    if (new Version(r.ClientVersion) < new Version(settings.MinClientVersion)) return (3, null);
                    if (settings.Maintenance) return (1, null);
                    if (!Accounts.TryGetValue(r.Account, out a) || a.Token != r.Password) return (2, null);
                }
                else if (!Accounts.TryGetValue(uuid ?? "", out a) || a.Token != token) return (999, null);

                var now = Now;
                var day = (int)((now + 8 * 3600000L) / DayMs);
                if (a.Day != day)
                {
                    a.Day = day;
                    a.AdDailyWatchCount = 0;
                    a.DigAdLeft = DigAdsPerDay;
                    a.Plays = new[] { 0, Config(36), Config(36) };
                    a.PlayAds = new[] { 0, Config(37), Config(37) };
                    a.Dart = Config(11);
                    a.Vitality = MaxVitality;
                }
                var e = exhibitions.First(x => x.id == a.Exhibition);
                switch (cmd)
                {
                    case (int)MsgId.ReqLogin:
                    case 531:
                    case 613:
                        return Ok(Human(a));
                    case 525:
                        return Ok(new ResExchangeInfo { TypeStages = { exchanges.Select(x => x.typeStage).Distinct().Select(s => new ItemInfo { ItemId = s, Count = Tier(a, s) }) } });
                    case 527:
                        return Exchange(a, ReqExchangeOperate.Parser.ParseFrom(body).TypeStage);
                    case 529:
                        return Ok(new ResExchangeHis { ExchangeHis = { a.History.Select(h => new ExchangeHisInfo { ExchangeTime = h.Time, TemplateId = h.Id }) } });
                    case 537:
                        a.GuideId = ReqFinishGuide.Parser.ParseFrom(body).GuideId;
                        return (0, null);
                    case 601:
                        return Ok(Info(a));
                    case 603:
                        var cost = (int)(e.goldBase * e.excavationCost);
                        if (!a.Unlock) return (1, null);
                        if (a.Gold < cost) return (2, null);
                        a.Gold -= cost;
                        a.Shovels += ShovelsPerRound;
                        a.DigAdThisRound = false;
                        return Ok(new ResCreateRep { Currency = Money(a), ShovelVolume = a.Shovels });
                    case 605:
                        return Dig(a, e);
                    case 607:
                        if (a.DigAdCd >= now) return (1, null);
                        if (a.DigAdLeft <= 0) return (2, null);
                        if (a.DigAdThisRound) return (3, null);
                        a.DigAdThisRound = true;
                        a.DigAdLeft--;
                        a.DigAdCd = now + AdCdMs;
                        a.AdDailyWatchCount++;
                        a.Shovels += AdShovels;
                        return Ok(new ResAddShovel { ShovelVolume = a.Shovels, Ad = new AdStatus { Count = a.DigAdLeft, Cd = a.DigAdCd } });
                    case 609:
                        if (a.Unlock) return (1, null);
                        if (a.Gold < e.unlockExhibitionGold) return (2, null);
                        a.Gold -= e.unlockExhibitionGold;
                        a.Unlock = true;
                        return Ok(new ResExhibitionUnlock { Info = Info(a), Currency = Money(a) });
                    case 611:
                        a.Gold += e.goldBase * 10;
                        a.Diamond += AdDiamonds;
                        a.AdDailyWatchCount++;
                        return Ok(Human(a));
                    case 615:
                        Accrue(a);
                        var n = Math.Clamp(ReqGetMoneyFromGround.Parser.ParseFrom(body).Amount, 0, (long)a.Ground);
                        a.Ground -= n;
                        a.Gold += n;
                        return Ok(Human(a));
                    case 617:
                        if (a.FieldAdCd >= now) return (1, null);
                        a.FieldAdCd = now + AdCdMs;
                        a.AdDailyWatchCount++;
                        return Ok(Human(a));
                    case 701:
                        return Ok(Invitation(a));
                    case 703:
                        var amount = ReqInvitationWithdraw.Parser.ParseFrom(body).Amount;
                        if (amount <= 0 || amount > a.UndrawnBonus) return (2, null);
                        a.UndrawnBonus -= amount;
                        return (0, null);
                    case 801:
                        var g = ReqGameAdTicket.Parser.ParseFrom(body).GameType;
                        if (a.PlayAds[g] <= 0) return (1, null);
                        a.PlayAds[g]--;
                        a.Plays[g]++;
                        return Ok(new ResGameTimes { GameType = g, Num = a.Plays[g], AdNum = a.PlayAds[g] });
                    case 803:
                        // 金币按客户端的总数，不超过本玩法上限；看视频领取乘配置43
                        var calc = ReqGameCalc.Parser.ParseFrom(body);
                        if (a.Plays[calc.GameType] <= 0) return (1, null);
                        a.Plays[calc.GameType]--;
                        a.Gold += Math.Clamp(calc.TotalCoin, 0, Config(calc.GameType == 1 ? 48 : 49)) * (calc.CalcType == 2 ? Config(43) : 1);
                        return Ok(new ResGameCalc { GameType = calc.GameType, CalcType = calc.CalcType, Currency = Money(a) });
                    case 805:
                        if (a.DartCd > now) return (1, null);
                        if (a.Dart <= 0) return (2, null);
                        a.Dart--;
                        a.DartCd = now + DartCdMs;
                        a.Gold += e.goldBase * 10;
                        return Ok(new ResDart { Dart = a.Dart, CoolDown = a.DartCd, Currency = Money(a) });
                    case 807:
                        return Ok(new ResDigTask { Task = Task(a, ReqDigInfo.Parser.ParseFrom(body).TaskNo), Vitality = a.Vitality });
                    case 809:
                        return DigStart(a, e, ReqDigStart.Parser.ParseFrom(body));
                    case 811:
                        var done = Task(a, ReqDigInfo.Parser.ParseFrom(body).TaskNo);
                        if (done.Status != 4) return (1, null);
                        foreach (var i in done.Items)
                            if (i.ItemId == coin.id) a.Gold += i.Count;
                            else a.Diamond += i.Count;
                        done.Items.Clear();
                        done.Status = 1;
                        done.FinishTimeStamp = now + DigRestMs;
                        return Ok(new ResDigTask { Task = done, Vitality = a.Vitality, Currency = Money(a) });
                    case 813:
                        return Ok(Identify(a));
                    case 815:
                        var draw = Identify(a).Stamp;
                        if (a.Bet >= 0) return (1, null);
                        a.Bet = ReqIdentifyBet.Parser.ParseFrom(body).Number;
                        a.BetTime = draw;
                        return Ok(Identify(a));
                    case 817:
                        if (a.Lottery?.YourResult != 1) return (1, null);
                        a.Gold += a.Lottery.WinnerBonus;
                        a.Lottery = null;
                        var info = Identify(a);
                        info.Currency = Money(a);
                        return Ok(info);
                }
                Console.WriteLine("Server stand-in: no answer for cmd " + cmd);
                return (500, null);
            }
        }

        static (int, byte[]) Ok(IMessage m) => (0, m.ToByteArray());

        int Config(int id) => int.Parse(configs.First(c => c.id == id).configure);

        // 任务号即卡片序号：双数是挖宝人(1)，单数是盗宝人(2)；挖宝中的任务到时就算挖完(4)
        static DigTask Task(Account a, int no)
        {
            if (!a.Tasks.TryGetValue(no, out var t)) a.Tasks[no] = t = new DigTask { TaskNo = no, DigRole = no % 2 + 1, Status = 2 };
            if (t.Status == 3 && t.FinishTimeStamp <= Now) t.Status = 4;
            return t;
        }

        // 空闲或休息完的任务花配置5/6的体力开挖：挖宝人挖金币，盗宝人夺钻石；看视频的宝图挖宝立即挖完
        (int, byte[]) DigStart(Account a, ExhibitionRow e, ReqDigStart r)
        {
            var t = Task(a, r.TaskNo);
            var cost = Config(t.DigRole == 1 ? 5 : 6);
            if (t.Status != 2 && (t.Status != 1 || t.FinishTimeStamp > Now)) return (1, null);
            if (a.Vitality < cost) return (2, null);
            a.Vitality -= cost;
            t.Status = 3;
            t.FinishTimeStamp = r.DigType == 2 ? Now : Now + DigMs;
            t.Items.Add(t.DigRole == 1 ? new ItemInfo { ItemId = coin.id, Count = e.goldBase * 10 } : new ItemInfo { ItemId = diamond.id, Count = (int)diamond.coefficient });
            return Ok(new ResDigTask { Task = t, Vitality = a.Vitality });
        }

        // 鉴钞整点开奖，离整点不到15分钟的下注算下一个整点；开奖号由开奖时刻定，猜中四位得奖池
        ResIdentifyInfo Identify(Account a)
        {
            if (a.Bet >= 0 && a.BetTime <= Now)
            {
                var win = new Random((int)(a.BetTime / 1000)).Next(10000);
                var won = a.Bet == win ? 1 : 0;
                a.Lottery = new LotteryResult { WinTime = a.BetTime, WinNumber = win, WinnerCount = won, WinnerBonus = won * IdentifyPool, YourNumber = a.Bet, YourResult = won };
                a.Bet = -1;
            }
            return new ResIdentifyInfo { Status = 1, Stamp = a.Bet >= 0 ? a.BetTime : (Now + 900000) / HourMs * HourMs + HourMs, Number = a.Bet, PoolAmount = IdentifyPool, Result = a.Lottery };
        }

        // Configs 19 and 20: the friend's total cash-out and the inviter's bonus per reward slot, in yuan; here in fen.
        int[] Slots(int id) => configs.First(c => c.id == id).configure.Split(';')[0].Split(',').Select(y => (int)(decimal.Parse(y, CultureInfo.InvariantCulture) * 100)).ToArray();

        int CashedOut(Account a) => a.History.Sum(h => exchanges.First(x => x.id == h.Id).getMoney);

        HumanSimpleInfo Simple(Account a) => new HumanSimpleInfo { Name = a.Name, Avatar = Avatar };

        // Stage 0 is the invitation itself; stage k counts 2 once the friend's cash-out reached slot k, else 1.
        ResInvitationInfo Invitation(Account a)
        {
            var r = new ResInvitationInfo { Inviter = a.Inviter == null ? null : Simple(Accounts[a.Inviter]), UndrawnBonus = a.UndrawnBonus };
            var need = Slots(19);
            foreach (var f in Accounts.Values.Where(x => x.Inviter == a.Id))
                r.Invitees.Add(new InviteeInfo { HumanSimpleInfo = Simple(f), Stages = { Enumerable.Range(0, need.Length + 1).Select(k => new ItemInfo { ItemId = k, Count = k > 0 && CashedOut(f) >= need[k - 1] ? 2 : 1 }) } });
            return r;
        }

        static Currency Money(Account a) => new Currency { Gold = a.Gold, Diamond = a.Diamond };

        static ResExhibitionInfo Info(Account a) => new ResExhibitionInfo { ExhibitionId = a.Exhibition, Items = { a.Items }, Unlock = a.Unlock };

        // Ground money comes from the finished booths, and from the current one once it shows a fragment; a day's worth fills the pool.
        long Pool(Account a) => exhibitions.Where(x => x.id < a.Exhibition || x.id == a.Exhibition && a.Items.Count > 0).Sum(x => x.goldBase * 1440L);

        void Accrue(Account a)
        {
            var now = Now;
            a.Ground = Math.Min(Pool(a), a.Ground + (double)Pool(a) * (now - a.GroundTime) / DayMs);
            a.GroundTime = now;
        }

        ResHumanInfo Human(Account a)
        {
            Accrue(a);
            return new ResHumanInfo
            {
                Uuid = a.Id,
                Name = a.Name,
                Avatar = Avatar,
                GuideId = a.GuideId,
                AdDailyWatchCount = a.AdDailyWatchCount,
                Currency = Money(a),
                FieldAd = new AdStatus { AdType = 1, Cd = a.FieldAdCd },
                DigAd = new AdStatus { Count = a.DigAdLeft, Cd = a.DigAdCd },
                Mp = new MoneyProducer { Ground = (long)a.Ground, Pool = Pool(a), EndTimestamp = Now + 600000 },
                GameTimes = { new[] { 1, 2 }.Select(g => new ResGameTimes { GameType = g, Num = a.Plays[g], AdNum = a.PlayAds[g] }) },
                Dart = new ResDart { Dart = a.Dart, CoolDown = a.DartCd }
            };
        }

        int Tier(Account a, int stage) => a.Tiers.TryGetValue(stage, out var n) ? n : exchanges.Where(x => x.typeStage == stage).Min(x => x.index);

        (int, byte[]) Exchange(Account a, int stage)
        {
            if (!exchanges.Any(x => x.typeStage == stage)) return (4, null);
            var tier = Tier(a, stage);
            var row = exchanges.FirstOrDefault(x => x.typeStage == stage && x.index == tier);
            if (row == null) return (13, null);
            if (a.Diamond < row.needMoney) return (2, null);
            a.Diamond -= row.needMoney;
            a.Tiers[stage] = tier + 1;
            var before = CashedOut(a);
            if (a.Inviter != null) Accounts[a.Inviter].UndrawnBonus += Slots(19).Zip(Slots(20)).Where(s => before < s.First && before + row.getMoney >= s.First).Sum(s => s.Second);
            a.History.Add((Now, row.id));
            return Ok(new ResExchangeOperate { TypeStage = new ItemInfo { ItemId = stage, Count = tier + 1 }, Currency = Money(a) });
        }

        // Digs go fragment, coin, fragment, diamond (amounts by the item table); a fragment is one the booth lacks, else a coin.
        (int, byte[]) Dig(Account a, ExhibitionRow e)
        {
            if (!a.Unlock) return (1, null);
            if (a.Shovels <= 0) return (2, null);
            a.Shovels--;
            Accrue(a);
            var left = e.fragmentId.Except(a.Items).ToList();
            var turn = a.Digs++ % 4;
            int item = coin.id, count = (int)(e.goldBase * coin.coefficient);
            if (turn == 3)
            {
                item = diamond.id;
                count = (int)diamond.coefficient;
                a.Diamond += count;
            }
            else if (turn % 2 == 0 && left.Count > 0)
            {
                item = left[0];
                count = 1;
                a.Items.Add(item);
                if (left.Count == 1) Finish(a, e);
            }
            else
            {
                a.Gold += count;
            }
            return Ok(new ResDigTreasure { Currency = Money(a), ShovelVolume = a.Shovels, ItemId = item, ItemCount = count });
        }

        // A finished booth pays its diamonds and the next booth becomes current, locked until its price is paid.
        void Finish(Account a, ExhibitionRow e)
        {
            a.Diamond += e.gatherTogetherProceeds;
            if (exhibitions.Any(x => x.id == e.id + 1))
            {
                a.Exhibition = e.id + 1;
                a.Items.Clear();
                a.Unlock = false;
            }
        }
    }
}

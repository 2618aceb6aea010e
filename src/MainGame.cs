/*
 * Holds the logged-in player's client state as a lazily created singleton and wraps the numbered
 * request/response exchanges with the game server shown here. Each request sends a message through
 * MessageSender along with a handler. Each handler checks for status 0, parses the protobuf reply
 * and writes fields through property setters, and those setters raise the change events the UI
 * listens to. Init must run first: it creates PlayerData, which Gold, UserName, UUID and Avatar
 * read. It then requests exhibition info, and only a successful reply runs EnterScene, which
 * starts the day-change timer, loads the Museum scene and fetches invitation and exchange data.
 * Many replies carry a full ResHumanInfo and are applied through HumanInfoChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Protobuf;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = System.Object;

public class MainGame
{
    /// <summary>
    /// Stays null until Instance is first read. Dispose clears it, so the next read builds a fresh
    /// MainGame whose fields are back at their defaults.
    /// </summary>
    private static MainGame _instance;

    public static MainGame Instance
    {
        get
        {
            // Creating the instance runs every field initializer, including the ConfigInt reads
            // below, so config data must already be loaded at this point.
            if (_instance == null)
            {
                _instance = new MainGame();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Only the static reference is cleared. The old object keeps its fields and its timer, and
    /// event subscribers stay attached to it.
    /// </summary>
    public void Dispose()
    {
        _instance = null;
    }

    /// <summary>
    /// Raised with no arguments by the PlayerGuide setter.
    /// </summary>
    public System.Action PlayerGuideNumChanged;


    /// <summary>
    /// A private constructor means the only way to get an object is the Instance property.
    /// </summary>
    private MainGame()
    {
    }


    #region 邀请信息

    /// <summary>
    /// Null until a successful 702 reply stores it. ResponseGuideIdHandler reads it to decide on
    /// the inviter analytics mark.
    /// </summary>
    private ResInvitationInfo resInvitationInfo;

    #endregion

    #region 新手指引

    private int playerGuide;

    public int PlayerGuide
    {
        get => playerGuide;

        // Set by Init from humanInfo.GuideId and by a successful guide reply. It raises the event
        // even when the value does not change.
        private set
        {
            playerGuide = value;
            PlayerGuideNumChanged?.Invoke();
        }
    }

    #endregion


    #region 玩家信息

    /// <summary>
    /// Day of the month seen at the last timer check. The value 0 means no check has run yet, and
    /// it suppresses the refresh on the first tick.
    /// </summary>
    private int day;

    /// <summary>
    /// Null until Init. UserName, UUID, Avatar, Gold and CurrentHelpCount dereference it, so
    /// reading them before Init throws NullReferenceException.
    /// </summary>
    PlayerData _playerData;

    private PlayerData PlayerData
    {
        get => _playerData;

        set => _playerData = value;
    }

    #endregion

    #region 普通广告

    /// <summary>
    /// 栏位广告冷却结束时间
    /// </summary>
    private long universalAdCd;

    /// <summary>
    /// 栏位广告类型
    /// </summary>
    private int universalAdType;

    /// <summary>
    /// A plain store with no event. HumanInfoChanged writes it from FieldAd.Cd when that
    /// sub-message is present.
    /// </summary>
    public long UniversalAdCd
    {
        get => universalAdCd;
        set => universalAdCd = value;
    }

    public int UniversalAdType
    {
        get => universalAdType;
        set => universalAdType = value;
    }

    /// <summary>
    /// Compares the cooldown end time with TimeManager's current milliseconds using a strict
    /// less-than. With Cd 1000, the result is false at 1000 and true at 1001.
    /// </summary>
    public bool IsUniversalAdCdEnd => UniversalAdCd < TimeManager.Instance.CurMillisecond;

    #endregion

    #region 鉴钞

    /// <summary>
    /// Written only by ResponseIdentifyInfo, which handles the 814, 816 and 818 replies.
    /// </summary>
    private int identifyStatus;

    public int IdentifyStatus
    {
        get => identifyStatus;

        private set
        {
            identifyStatus = value;
            identifyStatusChanged?.Invoke();
        }
    }

    public System.Action identifyStatusChanged;

    #endregion

    #region 钱罐

    /// <summary>
    /// Replaced as a whole object whenever a ResHumanInfo reply carries Mp.
    /// </summary>
    private MoneyProducer moneyProducer;

    private long identifyStamp;

    public System.Action moneyProducerChanged;

    public MoneyProducer MoneyProducer
    {
        get => moneyProducer;

        set
        {
            moneyProducer = value;
            moneyProducerChanged?.Invoke();
        }
    }

    /// <summary>
    /// Reads and writes Ground on the current MoneyProducer object in place. Writing it does not
    /// raise moneyProducerChanged, and it throws while MoneyProducer is still null.
    /// </summary>
    public long GroundMoney
    {
        get => MoneyProducer.Ground;
        set => MoneyProducer.Ground = value;
    }

    public long IdentifyStamp
    {
        get => identifyStamp;
        private set
        {
            identifyStamp = value;
            identifyStampChanged?.Invoke();
        }
    }

    public System.Action identifyStampChanged;

    /// <summary>
    /// Created in EnterScene, where its Elapsed event is wired to OnTimeUpdate.
    /// </summary>
    private Timer coutDown;

    #endregion

    #region 鉴钞每日可鉴钞次数

    /// <summary>
    /// Written from res.Number in ResponseIdentifyInfo.
    /// </summary>
    private int identifyNumber;

    /// <summary>
    /// 剩余鉴钞次数
    /// </summary>
    public int IdentifyNumber
    {
        get => identifyNumber;

        private set
        {
            identifyNumber = value;
            identifyNumberChanged?.Invoke();
        }
    }

    public System.Action identifyNumberChanged;

    #endregion

    /// <summary>
    /// Written from res.PoolAmount in ResponseIdentifyInfo.
    /// </summary>
    private long identifyPoolAmount;

    /// <summary>
    /// 鉴钞池金额
    /// </summary>
    public long IdentifyPoolAmount
    {
        get => identifyPoolAmount;

        private set
        {
            identifyPoolAmount = value;

            identifyPoolAmountChanged?.Invoke();
        }
    }

    /// <summary>
    /// Raised per field, before the combined IdentifyInfoChange event.
    /// </summary>
    public System.Action identifyPoolAmountChanged;

    /// <summary>
    /// 鉴钞状态、开奖时间、下注号、奖池一起更新后通知一次
    /// </summary>
    public System.Action IdentifyInfoChange;

    #region 兑换信息

    /// <summary>
    /// Null until the first successful 526 reply, and rebuilt from scratch on each one. The
    /// exchange-operate handler updates its entries in place by matching id.
    /// </summary>
    public List<ExchangeInfo> exchangeTimes;

    public System.Action onExchangeInfoChanged;

    public System.Action onExchangeHisChange;

    /// <summary>
    /// Null until a history reply arrives, and replaced as a whole on each successful reply.
    /// </summary>
    public List<ExchangeHis> exchangeHis;

    #endregion


    public string UserName => PlayerData.name;

    public LoginInfo loginInfo { get; set; }

    public string ServerId { get; set; }

    public string UUID => PlayerData.uuid;

    #region 展柜信息
/// <summary>
/// 展柜信息
/// </summary>
    private ExhibitionInfo exhibitionInfo;

    /// <summary>
    /// The setter raises OnExhibitionInfoChanged with the new object on every assignment.
    /// Assignments come from the 602 and 610 replies.
    /// </summary>
    public ExhibitionInfo ExhibitionInfo
    {
        get => exhibitionInfo;

        set
        {
            exhibitionInfo = value;
            OnExhibitionInfoChanged?.Invoke(exhibitionInfo);
        }
    }

    public System.Action<ExhibitionInfo> OnExhibitionInfoChanged;

    #endregion
    #region 铲子数量
/// <summary>
/// 铲子数量
/// </summary>
    private int shovelVolume;

    public System.Action<int> onShovelVolumeChanged;

    /// <summary>
    /// Raises onShovelVolumeChanged with the new value on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public int ShovelVolume
    {
        get => shovelVolume;
        set
        {
            shovelVolume = value;
            onShovelVolumeChanged?.Invoke(shovelVolume);
        }
    }

    #endregion


    #region 广告

    /// <summary>
    /// 挖宝获取铲子广告次数
    /// </summary>
    private int digShovelAdCount;

    /// <summary>
    /// 挖宝获取铲子广告Cd
    /// </summary>
    private long digShovelAdCd;

    /// <summary>
    /// 当前广告看了几次
    /// </summary>
    public int DigShovelAdCount
    {
        get => digShovelAdCount;
        // Has no change event. It is written from DigAd in HumanInfoChanged and from Ad in the
        // add-shovel reply.
        set => digShovelAdCount = value;
    }

    /// <summary>
    /// 获取铲子广告结束时间
    /// </summary>
    public long DigShovelAdCd
    {
        get => digShovelAdCd;
        set => digShovelAdCd = value;
    }

    /// <summary>
    /// 挖宝铲子广告cd是否结束
    /// </summary>
    public bool IsDigShovelAdCdEnd => DigShovelAdCd < TimeManager.Instance.CurMillisecond;

    /// <summary>
    /// 第三方平台修改广告次数
    /// </summary>
    public System.Action onAdCountChanged;

    private int adCount;

    /// <summary>
    /// Only an actual change raises onAdCountChanged. Because of that, the AdCount++ calls in the
    /// ad handlers always raise it, while resyncing to an equal server value does not.
    /// </summary>
    public int AdCount
    {
        get => adCount;
        set
        {
            if (adCount == value)
            {
                
                adCount = value;
            }
            else
            {
                adCount = value;
                onAdCountChanged?.Invoke();
            }
        }
    }

    #endregion

    #region 金币

public System.Action OnGoldChange;

    public System.Action OnGoldAdd;
    public System.Action OnDiamondAdd;

    /// <summary>
    /// Stays at -1 until the first withdrawal request. It holds that request's amount converted
    /// from fen, so 150 becomes 1.5f, and the withdrawal reply reports it to analytics. A later
    /// request overwrites it.
    /// </summary>
    private float amountCache = -1f;

    /// <summary>
    /// Stored in PlayerData rather than in a field of this class. An equal value does nothing. A
    /// rise from 100 to 150 raises OnGoldAdd and then OnGoldChange, and a drop from 150 to 120
    /// raises only OnGoldChange.
    /// </summary>
    public long Gold
    {
        get => PlayerData.gold;
        set
        {
            if (PlayerData.gold != value)
            {
                if (value > PlayerData.gold)
                {
                   
                    PlayerData.gold = value;
                    OnGoldAdd?.Invoke();
                }
                else
                {
                    PlayerData.gold = value;

                }

                OnGoldChange?.Invoke();

            }
        }
    }
#endregion

    #region 钻石

    public System.Action OnDiamondChanged;

    private long diamond;
    

    /// <summary>
    /// Unlike Gold, every assignment raises OnDiamondChanged, even an unchanged value. OnDiamondAdd
    /// is added only on a strict increase, for example 5 to 8.
    /// </summary>
    public long Diamond
    {
        get => diamond;

        set
        {
            if (diamond < value)
            {
                diamond = value;
                OnDiamondAdd?.Invoke();
            }
            else
            {
                diamond = value;
            }

            OnDiamondChanged?.Invoke();
        }
    }

    #endregion

    /// <summary>
    /// Order matters here. PlayerData must exist before HumanInfoChanged, because the Gold setter
    /// and the avatar write both go through it. The scene switch waits for the exhibition reply
    /// because EnterScene is passed in as its callback.
    /// </summary>
    public void Init(Protobuf.ResHumanInfo humanInfo, VersionInfo versionInfo)
    {
        PlayerData = new PlayerData(humanInfo);

        PlayerGuide = humanInfo.GuideId;

        HumanInfoChanged(humanInfo);

        AdCount = humanInfo.AdDailyWatchCount;

        RequestExhibitionInfo(EnterScene);
    }

    /// <summary>
    /// Assigned outside this class. IsOpenBtn is true for every value except "2", and that includes
    /// null.
    /// </summary>
    public string serverState;
    /// <summary>
    /// 人物信息变化
    /// </summary>
    /// <param name="humanInfo"></param>
    public void HumanInfoChanged(ResHumanInfo humanInfo)
    {
        //货币
        if (humanInfo.Currency != null)
        {
            // Each block runs only when its sub-message is present, so a partial reply leaves the
            // other state untouched. Currency goes through the Gold and Diamond setters and raises
            // their events.
            Gold = humanInfo.Currency.Gold;
            Diamond = humanInfo.Currency.Diamond;
        }


        if (humanInfo.FieldAd != null)
        {
            //栏位广告
            UniversalAdCd = humanInfo.FieldAd.Cd;
            UniversalAdType = humanInfo.FieldAd.AdType;
        }


        if (humanInfo.DigAd != null)
        {
            //挖宝广告
            DigShovelAdCount = humanInfo.DigAd.Count;
            DigShovelAdCd = humanInfo.DigAd.Cd;
        }


        // Assigning through the property raises moneyProducerChanged.
        if (humanInfo.Mp != null)
        {
            //钱罐
            MoneyProducer = humanInfo.Mp;
        }

        // GameTimes is a repeated field. Each entry is routed by its GameType, and an empty list
        // changes nothing.
        foreach (var times in humanInfo.GameTimes)
        {
            //跑酷、接宝次数
            GameTimesChanged(times);
        }

        // DartCoolDown is set before Dart, so OnDartsChange listeners already see the new
        // cooldown.
        if (humanInfo.Dart != null)
        {
            //飞镖
            DartCoolDown = humanInfo.Dart.CoolDown;
            Dart = humanInfo.Dart.Dart;
        }

        if (humanInfo.Avatar != null)
        {
            // Written straight into PlayerData, with no change event.
            PlayerData.avatar = humanInfo.Avatar;
        }
    }

    /// <summary>
    /// Runs once the first exhibition reply succeeds. The immediate OnTimeUpdate call seeds day,
    /// and since day is still 0 it sends no refresh. Each call creates and subscribes a new Timer
    /// and overwrites coutDown.
    /// </summary>
    private void EnterScene()
    {
        coutDown = new Timer(1);
        coutDown.Elapsed += OnTimeUpdate;
        OnTimeUpdate(coutDown);
        SceneManager.LoadScene("Museum");
        RequireSomeData();
    }

    public List<AdInfoVO> AdCodeIds;

    private void RequireSomeData()
    {
        // Goes through Instance, which refers to this same object unless Dispose has run.
        Instance.RequestInvitationInfo(RequestInfoSuccess);
        Instance.RequestExchangeInfo();
    }

    public bool BeInvited { get; set; }

    /// <summary>
    /// Sets BeInvited when an inviter is present and never clears it. The exchange reply reads the
    /// flag for its analytics.
    /// </summary>
    private void RequestInfoSuccess(Protobuf.ResInvitationInfo info)
    {
        if (info.Inviter != null)
        {
            DebugUtil.LogError("邀请人（上级）：" + info.Inviter.Name);
            BeInvited = true;
        }
    }

    public string Avatar => PlayerData.avatar;

    /// <summary>
    /// Waits at most one second, in a single iteration, for the SDK to report it is loaded. After
    /// that it loads the Museum scene whether or not loading finished.
    /// </summary>
    private IEnumerator EnterGame()
    {
        var numCount = 0;
        while (!UnionPlatformSDK.Instance.IsLoaded && numCount < 1)
        {
            numCount++;
            yield return new WaitForSeconds(1);
        }

        SceneManager.LoadScene("Museum");
    }


    AdInfoVO adInfo;

    public bool IsOpenBtn => serverState != "2";
    /// <summary>
    /// Caches only a non-null lookup result. While AdCodeIds is null or has no Android entry, each
    /// read scans the list again.
    /// </summary>
    public AdInfoVO AdInfo
    {
        get
        {
            if (adInfo == null)
            {
                adInfo = GetAdInfoVO();
            }

            return adInfo;
        }
    }

    /// <summary>
    /// 设置界面火箭队
    /// </summary>
    private int currentCount;

    /// <summary>
    /// Keeps a per-player high-water mark in PlayerPrefs under "invite" plus uuid and reports each
    /// unit of increase once. With 3 stored, setting 5 saves 5 and sends two marks. Setting 4
    /// afterwards sends nothing but still updates currentCount and raises helpCountChanged.
    /// </summary>
    public int CurrentHelpCount
    {
        get => currentCount;
        set
        {
            var count = PlayerPrefs.GetInt("invite" + PlayerData.uuid, 0);
            if (value > count)
            {
                PlayerPrefs.SetInt("invite" + PlayerData.uuid, value);
                var offset = value - count;
                for (var i = 0; i < offset; i++)
                {
                    TalkingDataGameAnalyticsSDK.HelpMark();
                }
            }

            currentCount = value;
            helpCountChanged?.Invoke();
        }
    }
    public System.Action helpCountChanged;


    /// <summary>
    /// Returns the first entry whose _platform is "androidCodeIds", or null if there is none.
    /// </summary>
    private AdInfoVO GetAdInfoVO()
    {
        if (AdCodeIds == null)
        {
            return null;
        }

        for (int i = 0; i < AdCodeIds.Count; i++)
        {
            if (AdCodeIds[i]._platform == "androidCodeIds")
            {
                return AdCodeIds[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Derives the day of the month from TimeManager's Unix time and compares it with the stored
    /// day. Any change, such as 31 to 1, triggers a player-info refresh, except when day is still
    /// 0. The stored day is updated after the request is sent.
    /// </summary>
    private void OnTimeUpdate(Timer timer)
    {
        if (TimeManager.ConvertUnix2DateTime(TimeManager.Instance.CurUnixTime).Day != day)
        {
            if (day != 0)
            {
                //每天更新数据
                Instance.RequestHumanInfo();
            }

            day = TimeManager.ConvertUnix2DateTime(TimeManager.Instance.CurUnixTime).Day;
        }
    }

    #region 兑换信息

    public void RequestExchangeInfo()// 525请求
    {
        DebugUtil.LogError("请求兑换档位消息");
        // The request has no body, and GetExchangeInfoHandler handles the reply.
        MessageSender.SendMessageToServer(525, null, GetExchangeInfoHandler, true);
    }

    /// <summary>
    /// Rebuilds the list from the reply. A stage id with no local exchange config is logged and
    /// skipped, so the list can be shorter than TypeStages. The index field holds the server's
    /// count for that stage.
    /// </summary>
    private void GetExchangeInfoHandler(ResponseMessage msg)// 526请求
    {
        if (msg.status == 0)
        {

            ResExchangeInfo resExchangeInfo = ResExchangeInfo.Parser.ParseFrom(msg.data);
            exchangeTimes = new List<ExchangeInfo>();

            for (int i = 0; i < resExchangeInfo.TypeStages.Count; i++)
            {
                if (DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.GetExchangeDataByStageId(resExchangeInfo.TypeStages[i].ItemId) == null)
                {
                    DebugUtil.LogError("MainGame:兑换档位不存在:" + resExchangeInfo.TypeStages[i].ItemId);
                    continue;
                }
                exchangeTimes.Add(new ExchangeInfo()
                {

                    id = resExchangeInfo.TypeStages[i].ItemId,
                    index = resExchangeInfo.TypeStages[i].Count

                });
            }

            onExchangeInfoChanged?.Invoke();
        }
        else
        {
            DebugUtil.LogError("获取兑换信息失败：" + msg.status);
        }
    }

    public void RequestExchangeOperate(int typeStage) // 527 请求
    {
        MessageSender.SendMessageToServer(527, new ReqExchangeOperate()
        {

            TypeStage = typeStage

        }, GetExchangeOperateHandler, false);
    }

    /// <summary>
    /// Updates the count of the matching exchangeTimes entry and then applies currency. The
    /// analytics mark reads ExhibitionInfo.exhibitionId. Invited players get an extra mark, except
    /// for ItemId 1. The shown amount is the config getMoney times 0.01, so 30 displays as 0.3.
    /// </summary>
    private void GetExchangeOperateHandler(ResponseMessage msg)// 528 请求
    {
        if (msg.status == 0)
        {
            ResExchangeOperate data = ResExchangeOperate.Descriptor.Parser.ParseFrom(msg.data) as ResExchangeOperate;
            DebugUtil.Log("兑换成功：" + msg.status);

            for (int i = 0; i < exchangeTimes.Count; i++)
            {
                if (exchangeTimes[i].id == data.TypeStage.ItemId)
                {
                    exchangeTimes[i].index = data.TypeStage.Count;
                }
            }

            Gold = data.Currency.Gold;
            Diamond = data.Currency.Diamond;
            TalkingDataGameAnalyticsSDK.CashMark(data.TypeStage.ItemId);
            TalkingDataGameAnalyticsSDK.CashTreasureMark(data.TypeStage.ItemId, ExhibitionInfo.exhibitionId);

            if (BeInvited)
            {
                if (data.TypeStage.ItemId != 1)
                {
                    TalkingDataGameAnalyticsSDK.BeInvitedCashMark(data.TypeStage.ItemId);
                }
            }

            SingleTonBase<MessageShow>.Instance.ShowMessage(string.Format(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(72),
                DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.GetExchangeDataByStageId(data.TypeStage.ItemId).getMoney * 0.01f));
        }
        else if (msg.status == 2)
        {
            DebugUtil.LogError("兑换失败：" + msg.status);
            SingleTonBase<MessageShow>.Instance.ShowMessage(77);
        }
        else if (msg.status == 3)
        {
            DebugUtil.LogError("兑换失败：" + msg.status);
            // Status 3 and status 13 both show message 78.
            SingleTonBase<MessageShow>.Instance.ShowMessage(78);
        }
        else if (msg.status == 4)
        {
            DebugUtil.LogError("兑换失败：" + msg.status);
            SingleTonBase<MessageShow>.Instance.ShowMessage(79);
        }
        else if (msg.status == 13) // 兑换档位次数已经兑换到最大值
        {
            DebugUtil.LogError("兑换失败：" + msg.status);
            SingleTonBase<MessageShow>.Instance.ShowMessage(78);
        }
        else
        {
            DebugUtil.LogError("兑换失败：" + msg.status);
        }
        // Runs after every outcome, failures included, so listeners refresh whatever the status.
        onExchangeInfoChanged?.Invoke();
    }

    public void RequestExchangeHis() // 529 请求
    {
        // Has no request body. The reply replaces exchangeHis.
        MessageSender.SendMessageToServer(529, null, GetExchangeHisHandler, false);
    }

    private void GetExchangeHisHandler(ResponseMessage msg)// 530 请求
    {
        if (msg.status == 0)
        {
            ResExchangeHis resExchangeHis = ResExchangeHis.Parser.ParseFrom(msg.data);

            exchangeHis = new List<ExchangeHis>();
            for (int i = 0; i < resExchangeHis.ExchangeHis.Count; i++)
            {
                exchangeHis.Add(new ExchangeHis()
                {
                    exchangeTime = resExchangeHis.ExchangeHis[i].ExchangeTime,
                    exchangeId = resExchangeHis.ExchangeHis[i].TemplateId
                });
            }
            onExchangeHisChange?.Invoke();
        }
        else
        {
            DebugUtil.LogError("获取兑换记录失败：" + msg.status);
        }
    }

    #endregion


    #region 更新人物信息

    /// <summary>
    /// The callback is captured in the lambda and runs only after a successful reply has been
    /// applied.
    /// </summary>
    public void RequestHumanInfo(Action callBack = null)// 531 请求
    {
        MessageSender.SendMessageToServer(531, null, (ResponseMessage msg) => { ResHumanInfoHandler(msg, callBack); }, true);
    }

    private void ResHumanInfoHandler(ResponseMessage msg, Action callBack)// 532响应
    {
        if (msg.status == 0)
        {
            ResHumanInfo data = ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as ResHumanInfo;
            HumanInfoChanged(data);
            // Applied after HumanInfoChanged. An unchanged daily count raises no event.
            AdCount = data.AdDailyWatchCount;

            if (callBack != null)
                callBack();
        }
        else
        {
            DebugUtil.LogError("错误：" + msg.status);
        }
    }

    #endregion

    #region 新手指引

    /// <summary>
    /// The reply does not carry the guide id, so the id sent is captured and becomes PlayerGuide on
    /// success.
    /// </summary>
    public void RequestAddGuideNum(int guidId, Action callback = null)// 537 请求
    {
        MessageSender.SendMessageToServer(537, new ReqFinishGuide { GuideId = guidId },
            (ResponseMessage msg) => { ResponseGuideIdHandler(msg, guidId, callback); }, false);
    }

    private void ResponseGuideIdHandler(ResponseMessage msg, int id, Action callback)//538 响应
    {
        if (msg.status == 0)
        {
            // Sends the inviter analytics mark on every successful guide step, but only once the
            // 702 reply has been stored with an inviter.
            if (resInvitationInfo != null)
            {
                if (resInvitationInfo.Inviter != null)
                {
                    TalkingDataGameAnalyticsSDK.InvitCountMark();
                }
            }

            PlayerGuide = id;

            if (callback != null)
                callback();
        }
        else
        {
            DebugUtil.LogError("请求获取新手指引id错误：" + msg.status);
        }
    }

    #endregion


    #region 展柜

    public void RequestExhibitionInfo(System.Action callback)//601 请求
    {
        MessageSender.SendMessageToServer(601, new ReqExhibitionInfo(),
            (ResponseMessage msg) => { ResponseExhibitionInfo(msg, callback); }, false);
    }

    private void ResponseExhibitionInfo(ResponseMessage msg, System.Action callback)// 602 响应
    {
        if (msg.status == 0)
        {
            var res = ResExhibitionInfo.Descriptor.Parser.ParseFrom(msg.data) as ResExhibitionInfo;

            // Assigning the property raises OnExhibitionInfoChanged before the callback runs.
            ExhibitionInfo = new ExhibitionInfo(res);

            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            DebugUtil.LogError("请求展柜数据：" + msg.status);
        }
    }

    #endregion

    #region 展柜升级
/// <summary>
/// 展柜升级请求
/// </summary>
/// <param name="callback"></param>
    public void RequestCreateRep(System.Action callback)// 603 请求
    {
        MessageSender.SendMessageToServer(603, new ReqCreateRep(),
            (ResponseMessage msg) => { ResponseCreateRep(msg, callback); }, false);
    }

    /// <summary>
    /// On success, only currency and shovel count are applied. ExhibitionInfo is not reloaded here.
    /// </summary>
    private void ResponseCreateRep(ResponseMessage msg, System.Action callback)// 604 响应
    {
        if (msg.status == 0)
        {
            var res = ResCreateRep.Descriptor.Parser.ParseFrom(msg.data) as ResCreateRep;
            Gold = res.Currency.Gold;
            Diamond = res.Currency.Diamond;


            ShovelVolume = res.ShovelVolume;


            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            if (msg.status == 1)
            {
                DebugUtil.LogError("请求解锁关卡错误：未解锁！");
            }
            else if (msg.status == 2)
            {
                DebugUtil.LogError("请求解锁关卡错误：金币不足！");
            }
            else
            {
                DebugUtil.LogError("请求解锁关卡：" + msg.status);
            }
        }
    }

    #endregion

    #region 挖宝

    public void RequestDigTreasure(System.Action<int, int> callback)// 605 请求
    {
        MessageSender.SendMessageToServer(605, new ReqDigTreasure(),
            (ResponseMessage msg) => { ResponseDigTreasure(msg, callback); }, false);
    }

    /// <summary>
    /// The callback receives the dug item's id and count. The analytics count is sent after the
    /// callback. Failure statuses only log, and the callback is not called.
    /// </summary>
    private void ResponseDigTreasure(ResponseMessage msg, System.Action<int, int> callback)// 606 响应
    {
        if (msg.status == 0)
        {
            var res = ResDigTreasure.Descriptor.Parser.ParseFrom(msg.data) as ResDigTreasure;
            Gold = res.Currency.Gold;
            Diamond = res.Currency.Diamond;

            ShovelVolume = res.ShovelVolume;
			
            if (callback != null)
            {
                callback(res.ItemId, res.ItemCount);
            }
			
            TalkingDataGameAnalyticsSDK.DigAllCount(1);

        }
        else if (msg.status == 1)
        {
            DebugUtil.LogError("请求挖宝错误：展柜未解锁！");
            return;
        }
        else if (msg.status == 2)
        {
            DebugUtil.LogError("请求挖宝错误：铲子不足！");
            return;
        }
        else
        {
            DebugUtil.LogError("请求挖宝：" + msg.status);
            return;
        }
    }

    #endregion

    #region 挖宝增加铲子

    public void RequestAddShovel(System.Action<bool> callback)// 607 请求
    {
        MessageSender.SendMessageToServer(607, new ReqAddShovel(),
            (ResponseMessage msg) => { ResponseAddShovel(msg, callback); }, false);
    }

    /// <summary>
    /// AdCount is incremented locally, which raises onAdCountChanged. Both the success and failure
    /// branches call the callback, with true or false, so the caller always gets an answer.
    /// </summary>
    private void ResponseAddShovel(ResponseMessage msg, System.Action<bool> callback)// 608 响应
    {
        if (msg.status == 0)
        {
            var res = ResAddShovel.Descriptor.Parser.ParseFrom(msg.data) as ResAddShovel;
            ShovelVolume = res.ShovelVolume;
            DigShovelAdCount = res.Ad.Count;

            DigShovelAdCd = res.Ad.Cd;
            AdCount++;
            if (callback != null)
            {
                callback(true);
            }
        }
        else
        {
            if (msg.status == 1)
            {
                DebugUtil.LogError("请求看广告得铲子：广告cd中！");
            }
            else if (msg.status == 2)
            {
                DebugUtil.LogError("请求看广告得铲子：广告次数不足！");
            }
            else if (msg.status == 3)
            {
                DebugUtil.LogError("请求看广告得铲子：本局已经看过广告了！");
            }
            else
            {
                DebugUtil.LogError("请求看广告得铲子：" + msg.status);
            }

            if (callback != null)
            {
                callback(false);
            }
        }
    }

    #endregion

    #region 展柜解锁

    public void RequestExhibitionUnlock(System.Action callback)// 609 请求
    {
        MessageSender.SendMessageToServer(609, new ReqExhibitionUnlock(),
            (ResponseMessage msg) => { ResponseExhibitionUnlock(msg, callback); }, false);
    }

    /// <summary>
    /// Rebuilds ExhibitionInfo from res.Info, which raises its event, then applies currency, then
    /// runs the callback, and finally sends the analytics mark.
    /// </summary>
    private void ResponseExhibitionUnlock(ResponseMessage msg, System.Action callback)// 610 响应
    {
        if (msg.status == 0)
        {
            var res = ResExhibitionUnlock.Descriptor.Parser.ParseFrom(msg.data) as ResExhibitionUnlock;
            ExhibitionInfo = new ExhibitionInfo(res.Info);
            Gold = res.Currency.Gold;
            Diamond = res.Currency.Diamond;

            if (callback != null)
            {
                callback();
            }

            TalkingDataGameAnalyticsSDK.FinishBoothPoint(res.Info.ExhibitionId);
        }
        else
        {
            if (msg.status == 1)
            {
                DebugUtil.LogError("请求解锁展柜：已经解锁过了！");
            }
            else
            {
                DebugUtil.LogError("请求解锁展柜：" + msg.status);
            }
        }
    }

    #endregion


    #region 广告增加

    // 金币广告
    public void RequestAdAddGold(System.Action callback)// 611 请求
    {
        // This and RequestAdAddDiamond both send message 611 with no body and use the same
        // handler.
        MessageSender.SendMessageToServer(611, null,
            (ResponseMessage msg) => { ResponseAdAddCurrency(msg, callback); }, false);
    }

    // 钻石广告
    public void RequestAdAddDiamond(System.Action callback)// 611 请求
    {
        MessageSender.SendMessageToServer(611, null,
            (ResponseMessage msg) => { ResponseAdAddCurrency(msg, callback); }, false);
    }

    /// <summary>
    /// The reply is a full ResHumanInfo. AdCount is incremented locally, and the callback runs only
    /// on success.
    /// </summary>
    private void ResponseAdAddCurrency(ResponseMessage msg, System.Action callback)// 612 响应
    {
        if (msg.status == 0)
        {
            var res = ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as ResHumanInfo;
            HumanInfoChanged(res);
            AdCount++;
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            DebugUtil.LogError("看广告加金币或钻石：" + msg.status);
        }
    }

    #endregion

    #region  钱罐

    public void RequestMoneyFroducerInfo()// 613 请求
    {
        MessageSender.SendMessageToServer(613, null, ResponseMoneyFroducerInfo, false);
    }

    /// <summary>
    /// This reply also carries a full ResHumanInfo, so MoneyProducer and currency are refreshed
    /// through HumanInfoChanged.
    /// </summary>
    private void ResponseMoneyFroducerInfo(ResponseMessage msg)// 614 响应
    {
        if (msg.status == 0)
        {
            var res = ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as ResHumanInfo;
            HumanInfoChanged(res);
        }
        else
        {
            DebugUtil.LogError("收金币：" + msg.status);
        }
    }

    #endregion

    #region 收集金币

    public void RequestCollectGold(long num, System.Action callback)// 615 请求
    {
        MessageSender.SendMessageToServer(615, new ReqGetMoneyFromGround { Amount = num },
            (ResponseMessage msg) => { ResponseCollectGold(msg, callback); }, true);
    }

    /// <summary>
    /// The callback runs on both branches and is not null-checked, so callers must pass one. On
    /// success it runs before the reply is applied, which means its code still sees the old Gold
    /// and MoneyProducer.
    /// </summary>
    private void ResponseCollectGold(ResponseMessage msg, System.Action callback)// 616 请求
    {
        if (msg.status == 0)
        {
            callback();

            var res = ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as ResHumanInfo;
            HumanInfoChanged(res);
        }
        else
        {
            DebugUtil.LogError("收金币：" + msg.status);
            callback();
        }
    }

    #endregion

    #region 广告接口

    /// <summary>
    /// 栏位广告
    /// </summary>
    /// <param name="callback"></param>
    public void RequestCallBus(System.Action callback)// 617 请求
    {
        MessageSender.SendMessageToServer(617, null,
            (ResponseMessage msg) => { ResponseAdHandler(msg, callback); }, false);
    }

    /// <summary>
    /// Follows the same pattern as the currency-ad reply: apply the full player info, increment
    /// AdCount locally, then run the callback only on success.
    /// </summary>
    private void ResponseAdHandler(ResponseMessage msg, System.Action callback)// 618 响应
    {
        if (msg.status == 0)
        {
            var data = ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as ResHumanInfo;
            HumanInfoChanged(data);
            AdCount++;
            if (callback != null)
            {
                callback();
            }
        }
        else
        {
            DebugUtil.LogError("栏位广告返回结果：" + msg.status);
        }
    }

    #endregion




    #region 邀请信息

    /// <summary>
    /// 请求邀请分享信息
    /// </summary>
    /// <param name="callback"></param>
    public void RequestInvitationInfo(Action<ResInvitationInfo> callback)// 701 请求
    {
        MessageSender.SendMessageToServer(701, null,
            (ResponseMessage msg) => { ResponseInvitationInfo(msg, callback); }, true);
    }

    /// <summary>
    /// The reply is stored before the callback runs, so RequestInfoSuccess and later guide replies
    /// can both read it.
    /// </summary>
    private void ResponseInvitationInfo(ResponseMessage msg, Action<ResInvitationInfo> callback)// 702 响应
    {
        if (msg.status == 0)
        {
            var res = ResInvitationInfo.Descriptor.Parser.ParseFrom(msg.data) as ResInvitationInfo;
            resInvitationInfo = res;
            if (callback != null)
                callback(res);
        }
        else
        {
            DebugUtil.LogError("请求邀请数据：" + msg.status);
        }
    }

    /// <summary>
    /// 领取提现奖励
    /// </summary>
    /// <param name="amount">领取金额:分</param>
    /// <param name="callback"></param>
    public void RequestInvitationWithdraw(int amount, Action<bool> callback)// 703 请求
    {
        // The amount is converted from fen, so 250 becomes 2.5f, and cached for the reply's
        // analytics mark.
        amountCache = amount * 0.01f;
        MessageSender.SendMessageToServer(703,
            new ReqInvitationWithdraw { Amount = amount },
            (ResponseMessage msg) => { ResponseInvitationWithdraw(msg, callback); }, false);
    }

    /// <summary>
    /// Status 2 shows message 77 and calls the callback with false. Any other failure only logs,
    /// and the callback is not called.
    /// </summary>
    private void ResponseInvitationWithdraw(ResponseMessage msg, Action<bool> callback)// 704 响应
    {
        if (msg.status == 0)
        {
            if (callback != null)
                callback(true);
            SingleTonBase<MessageShow>.Instance.ShowMessage(57);
            TalkingDataGameAnalyticsSDK.InvitCashMark(amountCache);
        }
        else if (msg.status == 2)
        {
            SingleTonBase<MessageShow>.Instance.ShowMessage(77);
            if (callback != null)
                callback(false);
        }
        else
        {
            DebugUtil.LogError("提现失败：" + msg.status);
        }
    }
    #endregion

    #region 跑酷、接宝

    /// <summary>
    /// 回复到来前按每日上限算：配置36为次数，37为看广告加次数
    /// </summary>
    private int paoKuNum = ConfigInt(36), jieBaoNum = ConfigInt(36);

    public System.Action OnPaoKuNumChanged;

    public System.Action OnJieBaoNumChanged;

    public int PaoKuNum
    {
        get => paoKuNum;
        private set
        {
            paoKuNum = value;
            OnPaoKuNumChanged?.Invoke();
        }
    }

    public int JieBaoNum
    {
        get => jieBaoNum;
        private set
        {
            jieBaoNum = value;
            OnJieBaoNumChanged?.Invoke();
        }
    }

    /// <summary>
    /// Starts at the config 37 default until a game-times reply overwrites it. It has no change
    /// event.
    /// </summary>
    public int PaokuAdNum { get; private set; } = ConfigInt(37);

    public int JieBaoAdNum { get; private set; } = ConfigInt(37);

    /// <summary>
    /// Parses the configure string of the given config id with int.Parse, which throws if the
    /// string is not an integer. The field initializers call this during construction.
    /// </summary>
    private static int ConfigInt(int id)
    {
        return int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(id).configure);
    }

    public void RequestPaoKuAdTicket()
    {
        // Game type 1 means PaoKu and 2 means JieBao. GameTimesChanged treats every type other
        // than 1 as JieBao.
        RequestGameAdTicket(1);
    }

    public void RequestJiebaoAdTicket()
    {
        RequestGameAdTicket(2);
    }

    public void RequestPaokuCalc(int calcType, int gold, int yuanbao, int hongbao, int baoxiang, int relife, int totalCoin, Action onDone)
    {
        // Forwards the run's totals unchanged, with game type 1.
        RequestGameCalc(1, calcType, gold, yuanbao, hongbao, baoxiang, relife, totalCoin, onDone);
    }

    public void RequestJiebaoCalc(int calcType, int gold, int yuanbao, int hongbao, int baoxiang, int relife, int totalCoin, Action onDone)
    {
        RequestGameCalc(2, calcType, gold, yuanbao, hongbao, baoxiang, relife, totalCoin, onDone);
    }

    private void RequestGameAdTicket(int gameType)// 801 请求
    {
        MessageSender.SendMessageToServer(801, new ReqGameAdTicket { GameType = gameType }, ResponseGameAdTicket, false);
    }

    private void ResponseGameAdTicket(ResponseMessage msg)// 802 响应
    {
        if (msg.status == 0)
        {
            // The reply is a single ResGameTimes entry, applied the same way as each entry in the
            // player info.
            GameTimesChanged(ResGameTimes.Descriptor.Parser.ParseFrom(msg.data) as ResGameTimes);
        }
        else
        {
            DebugUtil.LogError("看广告加游戏次数：" + msg.status);
        }
    }

    /// <summary>
    /// Sets the ad count before the play count, so the Num change events already see the new ad
    /// count.
    /// </summary>
    private void GameTimesChanged(ResGameTimes res)
    {
        if (res.GameType == 1)
        {
            PaokuAdNum = res.AdNum;
            PaoKuNum = res.Num;
        }
        else
        {
            JieBaoAdNum = res.AdNum;
            JieBaoNum = res.Num;
        }
    }

    private void RequestGameCalc(int gameType, int calcType, int gold, int yuanbao, int hongbao, int baoxiang, int relife, int totalCoin, Action onDone)// 803 请求
    {
        var req = new ReqGameCalc { GameType = gameType, CalcType = calcType, Gold = gold, Yuanbao = yuanbao, Hongbao = hongbao, Baoxiang = baoxiang, Relife = relife, TotalCoin = totalCoin };
        // onDone is captured in the lambda so the reply handler can call it.
        MessageSender.SendMessageToServer(803, req, (ResponseMessage msg) => { ResponseGameCalc(msg, onDone); }, false);
    }

    /// <summary>
    /// The reply carries no play count, so the play is taken off locally. A refused result still runs onDone, so the
    /// window ends the run as on success.
    /// </summary>
    private void ResponseGameCalc(ResponseMessage msg, Action onDone)// 804 响应
    {
        if (msg.status == 0)
        {
            var res = ResGameCalc.Descriptor.Parser.ParseFrom(msg.data) as ResGameCalc;
            Gold = res.Currency.Gold;
            Diamond = res.Currency.Diamond;
            // Uses the same type mapping as GameTimesChanged. A PaoKu count of 3 becomes 2 through
            // the setter, which raises OnPaoKuNumChanged.
            if (res.GameType == 1)
            {
                PaoKuNum--;
            }
            else
            {
                JieBaoNum--;
            }

            if (onDone != null)
                onDone();
        }
        else
        {
            DebugUtil.LogError("小游戏结算：" + msg.status);
            if (onDone != null)
                onDone();
        }
    }

    #endregion

    #region 飞镖

    /// <summary>
    /// Starts at the config 11 default until a player-info or dart reply arrives.
    /// </summary>
    private int dart = ConfigInt(11);

    public System.Action OnDartsChange;

    /// <summary>
    /// 剩余飞镖，回复到来前按配置11的每日上限算
    /// </summary>
    public int Dart
    {
        get => dart;
        private set
        {
            dart = value;
            OnDartsChange?.Invoke();
        }
    }

    /// <summary>
    /// 飞镖冷却结束时间(ms)
    /// </summary>
    public long DartCoolDown { get; private set; }

    public void DartAward()// 805 请求
    {
        // Has no request body. The reply sets currency, cooldown and the dart count.
        MessageSender.SendMessageToServer(805, null, ResponseDartAward, false);
    }

    private void ResponseDartAward(ResponseMessage msg)// 806 响应
    {
        if (msg.status == 0)
        {
            var res = ResDart.Descriptor.Parser.ParseFrom(msg.data) as ResDart;
            Gold = res.Currency.Gold;
            Diamond = res.Currency.Diamond;
            // Set before Dart, so OnDartsChange listeners read the new cooldown.
            DartCoolDown = res.CoolDown;
            Dart = res.Dart;
        }
        else
        {
            DebugUtil.LogError("飞镖：" + msg.status);
        }
    }

    #endregion

    #region 挖宝任务

    /// <summary>
    /// Keyed by task number. Each 808, 810 or 812 reply replaces the whole entry with a new
    /// DigTaskEntity.
    /// </summary>
    private Dictionary<int, DigTaskEntity> digTasks = new Dictionary<int, DigTaskEntity>();

    /// <summary>
    /// 参数为任务号（即卡片序号）
    /// </summary>
    public System.Action<int> OnWorkerStatusChange;

    /// <summary>
    /// Has no event of its own. It is updated before OnWorkerStatusChange, so those handlers read
    /// the fresh value.
    /// </summary>
    public int Vitality { get; private set; }

    /// <summary>
    /// A task not yet known is returned empty (status 0) and asked of the server; its reply raises
    /// OnWorkerStatusChange.
    /// </summary>
    public DigTaskEntity GetRole(int index)
    {
        // The placeholder is stored before the request goes out. Calling GetRole(2) twice before
        // the reply sends only one 807 request, and both calls get the same empty entry.
        if (!digTasks.TryGetValue(index, out var role))
        {
            digTasks[index] = role = new DigTaskEntity(new DigTask { TaskNo = index });
            TaskTimesUp(index);
        }

        return role;
    }

    public void TaskTimesUp(int index)// 807 请求
    {
        // Uses the same ReqDigInfo body as TaskReward, and all three task requests share
        // ResponseDigTask.
        MessageSender.SendMessageToServer(807, new ReqDigInfo { TaskNo = index }, ResponseDigTask, false);
    }

    public void TaskBegain(int taskNo, DigTaskEntity.DigType digType)// 809 请求
    {
        // Sends the DigType enum as its int value.
        MessageSender.SendMessageToServer(809, new ReqDigStart { TaskNo = taskNo, DigType = (int)digType }, ResponseDigTask, false);
    }

    public void TaskReward(int taskNo)// 811 请求
    {
        MessageSender.SendMessageToServer(811, new ReqDigInfo { TaskNo = taskNo }, ResponseDigTask, false);
    }

    /// <summary>
    /// The cache key comes from res.Task.TaskNo, so a reply can fill a task that GetRole never
    /// created. Currency is applied only when present.
    /// </summary>
    private void ResponseDigTask(ResponseMessage msg)// 808、810、812 响应
    {
        if (msg.status == 0)
        {
            var res = ResDigTask.Descriptor.Parser.ParseFrom(msg.data) as ResDigTask;
            Vitality = res.Vitality;
            if (res.Currency != null)
            {
                Gold = res.Currency.Gold;
                Diamond = res.Currency.Diamond;
            }

            digTasks[res.Task.TaskNo] = new DigTaskEntity(res.Task);
            OnWorkerStatusChange?.Invoke(res.Task.TaskNo);
        }
        else
        {
            DebugUtil.LogError("挖宝任务：" + msg.status);
        }
    }

    #endregion

    #region 鉴钞下注

    /// <summary>
    /// 最近一期的开奖结果，没有时为 null
    /// </summary>
    public LotteryResult LotteryResultInfo { get; private set; }

    public void RequestIdentifyInfo()// 813 请求
    {
        // Info, bet and bonus requests all share ResponseIdentifyInfo.
        MessageSender.SendMessageToServer(813, null, ResponseIdentifyInfo, true);
    }

    public void IdentifyBet(int number)// 815 请求
    {
        MessageSender.SendMessageToServer(815, new ReqIdentifyBet { Number = number }, ResponseIdentifyInfo, false);
    }

    public void GetIdentifyBonus()// 817 请求
    {
        MessageSender.SendMessageToServer(817, null, ResponseIdentifyInfo, false);
    }

    /// <summary>
    /// Each field setter raises its own event in this order: status, stamp, number, pool. Next, a
    /// null Result clears the previous lottery result, and currency is applied only when present.
    /// IdentifyInfoChange is raised last, once every value is in place.
    /// </summary>
    private void ResponseIdentifyInfo(ResponseMessage msg)// 814、816、818 响应
    {
        if (msg.status == 0)
        {
            var res = ResIdentifyInfo.Descriptor.Parser.ParseFrom(msg.data) as ResIdentifyInfo;
            IdentifyStatus = res.Status;
            IdentifyStamp = res.Stamp;
            IdentifyNumber = res.Number;
            IdentifyPoolAmount = res.PoolAmount;
            LotteryResultInfo = res.Result == null ? null : new LotteryResult(res.Result);
            if (res.Currency != null)
            {
                Gold = res.Currency.Gold;
                Diamond = res.Currency.Diamond;
            }

            IdentifyInfoChange?.Invoke();
        }
        else
        {
            DebugUtil.LogError("鉴钞：" + msg.status);
        }
    }

    #endregion
}

/*
 * Runs SDK-based login for a Unity game as a persistent singleton, and adds JSON data holders for
 * WeChat and Apple payment data plus a static TalkingData ad-tracking wrapper. On Awake the
 * manager loads the cached uid, token, agent and login type from PlayerPrefs and asks the Android
 * bridge to initialise. The result comes back through InitCallBack as a string; on failure it
 * retries, and on success it waits until SetGameStart has supplied a GameStart before calling
 * Login. Login picks the guest, WeChat authorization or cached-token path, and every path that
 * succeeds ends in WaitForLoadingShowLogin, which passes uid and token to GameStart.Login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most methods use the static _instance rather than this, so they act on whichever SDKManager
/// Awake registered last.
/// </summary>
public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Global switch: when false, InitSdk, Login, InitCallBack and WXAuthorizeLogin return early,
    /// and ISWXAppInstalled reports false.
    /// </summary>
    public static bool LoginWithSdk = true;
    private GameStart gameStartManager;
    /// <summary>
    /// Set true only by SetGameStart, and reset to false by Awake and after credentials are handed
    /// over; WaitForLoadingEnd polls it each frame.
    /// </summary>
    private bool isGameCanLogin;
    public LoginInfo loginInfo;
    public Action onLoginSuccess;
    private static string weChatSdkTag = "wechat_sdk：--SDKManager-- ";
    protected static SDKManager _instance;
    public SDKAndroid sdkAndroid;
    public SDKios jalvanoSDKIOS;
    private bool isGameInitsuccee = false;
    private bool isSDKInitsuccee = false;
    private bool isLogin = false;
    private bool isEnterScene = false;
    private WXApplyData wxApplyData;
    private WXAccessToken wxToken;
    /// <summary>
    /// Only WXAuthorizeSDKSuccess changes this, setting it to Authorize after a successful
    /// authorization.
    /// </summary>
    private WXSDKState wxState = WXSDKState.Normal;

    public static SDKManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public bool IsFocus { get; set; }

    public bool InitSdkSuccess { get; private set; }

    public string uid { get; set; }

    public string token { get; set; }

    public string agent { get; set; }

    public string payType { get; private set; }

    public bool isPaying { get; set; }

    public GameLoginType LoginType { get; private set; }

    protected void Awake()
    {
        // Unity defers Destroy to the end of the frame, so by the time the old object's OnDestroy
        // runs, _instance already points at this one.
        if (_instance != null)
        {
            Destroy(_instance.gameObject);
            _instance = null;
        }
        _instance = this;
        isGameCanLogin = false;
        // These are defaults only; InitSdk, which runs right after, overwrites agent from
        // PlayerPrefs and the stored login type.
        agent = "wechat";
        payType = "wechat";
        DontDestroyOnLoad(gameObject);
        // The bridge must exist before InitSdk, because InitSdk calls sdkAndroid.InitSdk and later
        // static calls go through it.
        sdkAndroid = new SDKAndroid();
        InitSdk();

        // Keeps the screen awake while the manager lives; OnDestroy sets it back to the system
        // setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {

    }

    protected void OnDestroy()
    {
        // An earlier instance replaced by a newer one's Awake leaves the newer one's settings alone.
        if (_instance != this)
        {
            return;
        }
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        // Passing NONE with true is how this shutdown path asks the union platform to release its
        // reward ads.
        SingleTonBase<UnionPlatformSDK>.Instance.DisposeRewardAds(UnionAdType.NONE, true);
    }

    public void SetGameStart(GameStart manager)
    {
        gameStartManager = manager;
        DebugUtil.Log(" SetGameStart ===== !!!!!!!!");
        // Opening this gate lets a pending WaitForLoadingEnd go on to Login; before it, a
        // successful SDK init only waits.
        isGameCanLogin = true;
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public void InitSdk()
    {
        if (LoginWithSdk == false)
        {
            return;
        }
        //初始化Sdk化时读取数据是否有缓存的sdk数据，如果已有缓存信息则直接读取uid
        string needCacheString = PlayerPrefs.GetString("localWebInfo", "");
        // uid and token are copied only when the cache parses into an object; otherwise they keep
        // their current values.
        loginInfo = JsonUtility.FromJson<LoginInfo>(needCacheString);
        if (loginInfo != null)
        {
            uid = loginInfo.id;
            token = loginInfo.token;
        }
        // The stored agent is used as is only when LoginType is neither Guest nor Wechat; for
        // those two types the switch below overwrites it.
        this.agent = PlayerPrefs.GetString("agent", "");
        LoginType = (GameLoginType)PlayerPrefs.GetInt("LoginType", 0);
        switch (LoginType)
        {
            case GameLoginType.Guest:
                agent = "guest";
                break;
            case GameLoginType.Wechat:
                agent = "wechat";
                break;
            default:
                break;
        }
        IsFocus = true;
        DebugUtil.Log("sdk開始初始化", weChatSdkTag);
        // The outcome arrives later through InitCallBack, not as a return value.
        sdkAndroid.InitSdk();
    }

    /// <summary>
    /// 登陆
    /// </summary>
    public void Login()
    {
        if (_instance != null)
        {
            if (LoginWithSdk == false)
            {
                return;
            }
            DebugUtil.Log(weChatSdkTag + "  开始登陆   " + _instance.LoginType);
            _instance.IsFocus = true;
            string tmpPlayerId = "";
            long tmpTokenExpired = 0;
            // With no cached loginInfo the id stays empty, which forces a fresh guest or WeChat
            // login below.
            if (loginInfo != null)
            {
                tmpPlayerId = this.uid;
                // tokenExpired must be a numeric string; it is divided by 1000 before it is
                // compared with TimeManager.Instance.CurTime.
                tmpTokenExpired = long.Parse(loginInfo.tokenExpired);
            }
            switch (_instance.LoginType)
            {
                case GameLoginType.Guest:
                    bool needLoginGuest = false;
                    // Example: with tokenExpired "5000" the value compared is 5, so once CurTime
                    // reaches 5 a fresh guest login runs instead of reusing the token.
                    if (tmpPlayerId == "" || tmpTokenExpired / 1000 <= TimeManager.Instance.CurTime)
                    {
                        needLoginGuest = true;
                    }
                    if (needLoginGuest == true)
                    {
                        LoginGuest();
                    }
                    else
                    {
                        LoginToken();
                    }
                    break;
                case GameLoginType.Wechat:
                    bool needLoginWeChat = false;
                    // Same expiry rule as the guest branch, but a fresh login here means WeChat
                    // authorization, whose result arrives in WXAuthorizeSDKSuccess.
                    if (tmpPlayerId == "" || tmpTokenExpired / 1000 <= TimeManager.Instance.CurTime)
                    {
                        needLoginWeChat = true;

                    }
                    else
                    {
                        needLoginWeChat = false;
                    }
                    if (needLoginWeChat == true)
                    {
                        WXAuthorizeLogin();
                    }
                    else
                    {
                        LoginToken();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 直接登陆
    /// </summary>
    public static void LoginToken()
    {
        if (_instance != null)
        {
            DebugUtil.Log(weChatSdkTag + "  Token开始登陆");
            // Reuses the cached uid and token; the coroutine hands them to GameStart one frame
            // later.
            _instance.StartCoroutine(_instance.WaitForLoadingShowLogin());
        }
    }

    /// <summary>
    /// 游客登陆
    /// </summary>
    public static void LoginGuest()
    {
        string msg = "";
        if (_instance != null)
        {
            DebugUtil.Log(weChatSdkTag + "  guest开始登陆");
            // An empty phone UID starts no login and gives no callback, so the caller gets no
            // signal.
            msg = _instance.sdkAndroid.GetPhoneUID();
            if (msg != "")
            {
                DebugUtil.Log("phoneUID ==== " + msg, weChatSdkTag);
                _instance.uid = msg;
                _instance.token = "guest";
                _instance.agent = "guest";
                _instance.StartCoroutine(_instance.WaitForLoadingShowLogin());
            }
        }
    }

    public static string GetGoogleAdid()
    {
        if (_instance != null)
        {
            return _instance.sdkAndroid.GetGoogleAdid();
        }
        return "";
    }

    /// <summary>
    /// 得到UDID
    /// </summary>
    /// <returns></returns>
    public static string GetUDID()
    {
        if (_instance != null)
        {
            return _instance.sdkAndroid.GetUDID();
        }
        return "";
    }

    /// <summary>
    /// 分享链接到微信
    /// </summary>
    public void ShareUrl()
    {
        if (LoginType == GameLoginType.Wechat)
        {
            string title = "";
            string desc = "";
            string url = "";
            // Takes the first entry whose _event is "invite"; if none matches, empty title, desc
            // and url are still sent to WeChat.
            List<LanmerixShareInfo> lanmerixShareList = gameStartManager.serverList._lanmerixShare;
            for (int i = 0; i < lanmerixShareList.Count; i++)
            {
                if (lanmerixShareList[i]._event == "invite")
                {
                    title = lanmerixShareList[i]._title;
                    desc = lanmerixShareList[i]._desc;
                    url = gameStartManager.serverList._lanmerixShareUrl;
                    // The share URL is a format string whose {0} slot gets MainGame.Instance.UUID.
                    url = string.Format(url, MainGame.Instance.UUID);
                    break;
                }
            }
            DebugUtil.Log(" url ===== " + url);
            _instance.sdkAndroid.ShareURLToWX(title, desc, url);
        }
    }

    private void GameInItComplete()
    {
        isGameInitsuccee = true;
    }

    /// <summary>
    /// 判断是否可登陆
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitForLoadingShowLogin()
    {
        // Waits one frame so that agent, uid and token set by the caller in the same frame are in
        // place.
        yield return null;
        // Persisting agent here is what lets the next InitSdk restore it.
        PlayerPrefs.SetString("agent", this.agent);
        if (gameStartManager == null)
        {
            DebugUtil.Log(" gameStartManager ===== null");
        }
        else
        {
            DebugUtil.Log("Login uid =====" + this.uid);
        }
        gameStartManager.Login(this.uid, this.token);
        // Closes the gate again so another WaitForLoadingEnd must wait for a new SetGameStart.
        isGameCanLogin = false;
    }

    /// <summary>
    /// 判断是否加载完成
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitForLoadingEnd()
    {
        // Yields once per frame until SetGameStart runs, so a successful SDK init can happen
        // before the scene's GameStart exists.
        while (isGameCanLogin == false)
        {
            yield return null;
        }
        DebugUtil.Log("Login=1", weChatSdkTag);
        yield return null;
        // Login then chooses guest, WeChat or token login from the stored LoginType.
        isLogin = true;
        Login();
    }

    /// <summary>
    /// 重新初始化
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitRetryInit()
    {
        // Retries every 2 seconds with no limit for as long as InitCallBack keeps reporting
        // failure.
        yield return new WaitForSeconds(2);
        InitSdk();
    }

    private void InitCallBack(string hadInit)
    {
        if (LoginWithSdk == false)
        {
            return;
        }
        bool isSuccess = false;
        // Only the exact string "true" counts as success; any other value, including "True",
        // starts a retry.
        InitSdkSuccess = hadInit == "true";
        if (InitSdkSuccess)
        {
            isSuccess = true;
        }
        if (isSuccess == false)
        {
            isSDKInitsuccee = false;
            StartCoroutine(WaitRetryInit());
            return;
        }
        DebugUtil.Log(weChatSdkTag + "  初始化成功");
        isSDKInitsuccee = true;
        StartCoroutine(WaitForLoadingEnd());
    }

    /// <summary>
    /// 支付操作
    /// </summary>
    /// <param name="orderId"></param>
    /// <param name="productOrder"></param>
    void OnProcessPurchase(string orderId, ProductOrder productOrder)
    {
    }


    /// <summary>
    /// 充值返回信息
    /// </summary>
    /// <param name="msg"></param>
    void RechargeBuyUseRmbHandler(byte[] msg)
    {

    }

    //接受进入场景
    void EnterSceneSuccess(byte[] msg)
    {
        isEnterScene = true;
    }
    /// <summary>
    /// 支付完成
    /// </summary>
    /// <param name="msg"></param>
    private void RechargeBuyNotice(byte[] msg)
    {
    }

    /// <summary>
    /// true为已安装
    /// </summary>
    /// <returns></returns>
    private static bool ISWXAppInstalled()
    {
        if (LoginWithSdk == false)
        {
            return false;
        }
        // Goes through Instance, so it needs a registered manager when LoginWithSdk is true.
        return Instance.sdkAndroid.ISWXAppInstalled();
    }

    /// <summary>
    /// 登陆
    /// </summary>
    public static void WXAuthorizeLogin()
    {
        // If WeChat is missing, message 21 is shown and no authorization starts.
        if (ISWXAppInstalled() == false)
        {
            SingleTonBase<MessageShow>.Instance.ShowMessage(21);
            return;
        }
        if (_instance != null)
        {
            if (LoginWithSdk == false)
            {
                return;
            }
            DebugUtil.Log("开始授权", weChatSdkTag);
            _instance.IsFocus = true;
            _instance.sdkAndroid.WXAuthorizeLogin();
        }
    }

    /// <summary>
    /// 微信登陆返回微信授权码
    /// </summary>
    /// <param name="json"></param>
    private void WXAuthorizeSDKSuccess(string json)
    {
        wxApplyData = JsonUtility.FromJson<WXApplyData>(json);
        // errCode must be a numeric string; only 0 acts, while -1 to -4 and all other codes are
        // ignored with no callback.
        int errcode = int.Parse(wxApplyData.errCode);
        DebugUtil.Log(weChatSdkTag + "Login返回成功  json：" + json);
        DebugUtil.Log(weChatSdkTag + "Login返回成功  errCode：" + errcode);
        switch (errcode)
        {
            case -4:
            case -3:
                break;
            case -2:
                break;
            case -1:
                break;
            case 0://成功
                if (wxApplyData != null)
                {
                    wxState = WXSDKState.Authorize;
                    // On this path uid holds the WeChat authorization code and token is empty;
                    // GameStart.Login receives them that way.
                    uid = wxApplyData.code;
                    token = "";
                    agent = "wechat";
                    StartCoroutine(WaitForLoadingShowLogin());
                    // The coroutine runs on a later frame, so the agent and LoginType set here are
                    // in place before credentials are handed over.
                    SetLoginType(GameLoginType.Wechat);
                }
                // The listener fires at most once per registration, because it is cleared right
                // after it is called.
                onLoginSuccess?.Invoke();
                onLoginSuccess = null;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 游客登陆
    /// </summary>
    public void JieWeiXin()
    {
        // The phone UID result is discarded; only the stored login type changes, so the next Login
        // call takes the guest path.
        this.sdkAndroid.GetPhoneUID();
        SetLoginType(GameLoginType.Guest);
    }


    /// <summary>
    /// 成功返回值
    /// </summary>
    /// <param name="data"></param>
    private void GuestloginSuccess(string data)
    {
        DebugUtil.Log("VisitorloginSuccess === " + data, weChatSdkTag);
    }

    private void GuestloginFail(string data)
    {
        DebugUtil.Log("VisitorloginFail === " + data, weChatSdkTag);
    }


    public static void SetLoginType(GameLoginType type)
    {
        // Needs a live _instance; the type is persisted so InitSdk restores it on the next launch.
        _instance.LoginType = type;
        PlayerPrefs.SetInt("LoginType", (int)type);
        switch (type)
        {
            case GameLoginType.Guest:
                _instance.agent = "guest";
                break;
            case GameLoginType.Wechat:
                _instance.agent = "wechat";
                break;
            default:
                break;
        }
    }

    private void PaySuccess(string noParam)
    {
        DebugUtil.Log("Android回调： 支付成功 == " + noParam, weChatSdkTag);
    }

    private void PayFailed(string json)
    {
        // Only the failure callback clears isPaying; PaySuccess just logs.
        isPaying = false;
    }

    /// <summary>
    /// Login stages; the manager only ever sets Normal and Authorize.
    /// </summary>
    public enum WXSDKState
    {
        Normal,//普通
        Authorize,//授权
        AccessToken,//token
        RefreshToken,//刷新token
        AutoLogin//自动登入
    }
}

public class FailedInfo
{
    public string code;
    public string message;
}

/// <summary>
/// WXAuthorizeSDKSuccess parses this with JsonUtility, so field names must match the JSON keys, and
/// errCode is kept as a string and parsed there.
/// </summary>
public class WXApplyData
{
    public string errCode;
    public string code;
    public string state;
    public string lang;
    public string country;
}

public class WXAccessToken
{
    public string access_token;
    public int expires_in;
    public string refresh_token;
    public string openid;
    public string scope;
    public string unionid;
}

public class WXRefreshToken
{
    public string access_token;
    public int expires_in;
    public string refresh_token;
    public string openid;
    public string scope;
}

public class WXErr
{
    public string errcode;
    public string errmsg;
}

/// <summary>
/// Order data for an Apple purchase; orderTime is already converted, unlike SaveApplePayData, which
/// stores it as a string.
/// </summary>
public class ApplePayData
{
    //游戏轮数id
    public string callbackInfo;
    //签名
    public string sign;
    //日期（已经转好格式）
    public long orderTime;
    //苹果订单id
    public string transactionId;
    //订单数据(CommonJson)
    public string receiptEncoded;
    //购买产品使用的货币代码
    public string currency;
    //支付金额
    public string price;
}

public class SaveApplePayData
{
    public string gameOrderId;
    public string callbackInfo;
    public string sign;
    public string orderTime;
}

/// <summary>
/// Static pass-throughs to TalkingDataAdTracking with no checks of their own.
/// </summary>
public class TalkingDataAdTrackingSDk
{
    static TalkingDataAdTrackingSDk()
    {
    }

    public static void AdTrackingInit()
    {
        string channel = "";
        string appId = "YOUR_TALKINGDATA_APP_ID";
        channel = "wechat";
        // Background sessions and SFSafariViewController tracking are turned on before Init, and
        // every event uses the fixed "wechat" channel.
        TalkingDataAdTracking.BackgroundSessionEnabled();
        TalkingDataAdTracking.EnableSFSafariViewControllerTracking();
        TalkingDataAdTracking.Init(appId, channel);
    }
    /// <summary>
    /// 接收深度链接
    /// </summary>
    /// <param name="url">Url.</param>
    public static void AdTrackingOnReceiveDeepLink(string url)
    {

        TalkingDataAdTracking.OnReceiveDeepLink(url);
    }

    /// <summary>
    /// Fires the on register.
    /// 注册统计帐号
    /// </summary>
    /// <param name="account">Account.</param>
    public static void AdTrackingOnRegister(string account)
    {
        // Registers the account with null as the second argument.
        TalkingDataAdTracking.OnRegister(account, null);

    }

    /// <summary>
    /// 记录账号登录
    /// </summary>
    /// <param name="account">Account.</param>
    public static void AdTrackingOnLogin(string account)
    {

        TalkingDataAdTracking.OnLogin(account);

    }

    /// <summary>
    /// 创建角色统计
    /// </summary>
    /// <param name="name">Name.</param>
    public static void AdTrackingOnCreateRole(string name)
    {
        TalkingDataAdTracking.OnCreateRole(name);
    }

    /// <summary>
    /// 闯关玩法的自定义关卡打点
    /// </summary>
    /// <param name="account">Account.</param>
    /// <param name="levelId">Level identifier.</param>
    public static void OnLevelPass(string account, string levelId)
    {

        TalkingDataAdTracking.OnLevelPass(account, levelId);

    }
    /// <summary>
    /// 游戏内部处理
    /// </summary>
    /// <param name="account">Account.</param>
    /// <param name="content">Content.</param>
    public static void OnGuideFinished(string account, string content)
    {
        TalkingDataAdTracking.OnGuideFinished(account, content);
    }
    /// <summary>
    /// 充值统计
    /// </summary>
    /// <param name="account">Account.</param>
    /// <param name="orderId">Order identifier.</param>
    /// <param name="amount">Amount.</param>
    /// <param name="currencyType">Currency type.</param>
    /// <param name="payType">Pay type.</param>
    public static void OnPay(string account, string orderId, int amount, string currencyType, string payType)
    {
        // Amount is passed as an int with its currency type and pay type unchanged.
        TalkingDataAdTracking.OnPay(account, orderId, amount, currencyType, payType);
    }
}

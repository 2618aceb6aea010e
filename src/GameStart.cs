/*
 * Runs the startup sequence. After a 4 s delay and background music, it checks the client version
 * against the remote manifest, while a second coroutine downloads the server list. The server-list
 * coroutine waits until the version check has stored versionInfo, then publishes serverList and
 * raises onGameInitComplete. Login must come after that, because the web login reads its base URL
 * from serverList. A successful login initializes MainGame, analytics and ads; a failed one clears
 * the SDK uid and token, resets the login type and raises onLoginFailed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameStart : MonoBehaviour
{
    [SerializeField]
    private Text versionText;


    public ServerList serverList;

    [SerializeField]
    private VersionInfoUI versionfoUI;

    [SerializeField]
    private GameObject shalou;

    [SerializeField]
    private MaintainNoticeUI maintainNoticeUI;

    private VersionInfo versionInfo;


    public System.Action onGameInitComplete;

    public System.Action onLoginFailed;
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(StartCheckGameVersion());
        StartCoroutine(DownLoadServerList());
        // The "0.4" shown here matches the version passed to IsVersionLegal and the version sent
        // by the login requests.
        versionText.text = "v" + "0.4".ToString();
        TalkingDataAdTrackingSDk.AdTrackingInit();
        TalkingDataGameAnalyticsSDK.OnStart();
        MessageSender.Sending = false;
    }

    void Update()
    {
    }

    IEnumerator PlayBgm()
    {
        yield return new WaitForSeconds(4);
        SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop", 1f, true);
    }

    private IEnumerator StartCheckGameVersion()
    {
       
        // Waiting on PlayBgm delays the version request by its 4 s, until the music starts.
        yield return PlayBgm();
        CheckClientVersion clientVersion = new CheckClientVersion();
        yield return clientVersion.DownLoadVersionInfo(GameVersion.VersionInfoURL);
        if(!string.IsNullOrEmpty(clientVersion.error))
        {
            DebugUtil.LogError("网络连接断开！！！");
            NetDisConnect();
        }
        else
        {
            // A version judged too low opens the version UI and leaves versionInfo null.
            if (!clientVersion.VersionInfo.IsVersionLegal("0.4"))
            {
                DebugUtil.LogError("版本信息过低！！！");
                versionfoUI.InitData(clientVersion.VersionInfo);
            }
            else
            {
                DebugUtil.Log("版本信息比较通过！！！");
                versionInfo = clientVersion.VersionInfo;
            }    
        }
    }

    IEnumerator DownLoadServerList()
    {
        DebugUtil.Log("ServerListJsonURL    ==== " + GameVersion.ServerListJsonURL);

        DownLoadServerJson downLoadServerJson = new DownLoadServerJson(GameVersion.ServerListJsonURL);
        yield return downLoadServerJson.DownLoadJson();
        if (string.IsNullOrEmpty(downLoadServerJson.error))
        {
            // versionInfo stays null when the version check fails or reports a version that is too
            // low. In those cases this loop keeps yielding and init never completes.
            while(versionInfo == null) { yield return null; }
            serverList = downLoadServerJson.ServerList;
            if (onGameInitComplete != null) onGameInitComplete();
            SDKManager.Instance.SetGameStart(this);
        }
        else
        {
            NetDisConnect();
        }
    }

    public void Login(string userName, string password = "")
    {
        StartCoroutine(LanmerixLogin(userName, password));
    }

    IEnumerator LanmerixLogin(string userName, string password)
    {
        DebugUtil.Log("userName ===== " + userName + "!!");
        // serverList is null until DownLoadServerList finishes, so calling Login earlier throws
        // here.
        LanmerixWebLogin loginRequest = new LanmerixWebLogin(serverList._lanmerixApiBase);
        yield return loginRequest.Login(userName, password, GetLoginExtraInfo());

        if (!string.IsNullOrEmpty(loginRequest.error))
        {
            //失败处理
            DebugUtil.Log("网络异常");

            // "versionRefuse" comes from the game server's status 3. Other error strings come from
            // the web request or from a non-zero login code.
            if (loginRequest.error == "versionRefuse")
            {
                versionfoUI.InitData(versionInfo);
            }
            else
            {
                DebugUtil.Log("网络异常 loginRequest.error ======= " + loginRequest.error);
                SDKManager.Instance.uid = "";
                SDKManager.Instance.token = "";
                SDKManager.SetLoginType(GameLoginType.Selection);
                if (onLoginFailed != null) onLoginFailed();
            }
            yield break;
        }
        // MaintainNotice is only set when the web request found the chosen server in maintenance,
        // and in that case no game-server login was made.
        if (loginRequest.MaintainNotice != null)
        {
            DebugUtil.Log("服务器维护中");
            maintainNoticeUI.Open(loginRequest.MaintainNotice);
            //如果登陆被拒绝的话 清空 uid 和token 
            SDKManager.Instance.uid = "";
            SDKManager.Instance.token = "";
            SDKManager.SetLoginType(GameLoginType.Selection);
            if (onLoginFailed != null) onLoginFailed();

        }
        else if (loginRequest.humanInfo != null)
        {
            DebugUtil.Log("登陆成功" + loginRequest.humanInfo.Name);
            // MainGame is initialized first because the analytics setup below reads its UUID,
            // ServerId and UserName.
            MainGame.Instance.Init(loginRequest.humanInfo, versionInfo);
            MainGame.Instance.ServerId = loginRequest.LoginInfo.serverId;
            MainGame.Instance.loginInfo = loginRequest.LoginInfo;
            MainGame.Instance.AdCodeIds = serverList._adCodeIds;
            MainGame.Instance.serverState = serverList._serverState;
            SDKManager.Instance.uid = loginRequest.LoginInfo.id;
            SDKManager.Instance.token = loginRequest.LoginInfo.token;
            shalou.SetActive(true);
            InitTalkingData();
            AdManager.Instance.Init();
            //提前加载好广告
            SingleTonBase<GDTUnionSDK>.Instance.LoadGDTRewardAd(GDTUnionType.GDTUnionOne);
            SingleTonBase<GDTUnionSDK>.Instance.LoadGDTRewardAd(GDTUnionType.GDTUnionTwo);
        }
        else
        {
            //失败处理
            SDKManager.Instance.uid = "";
            SDKManager.Instance.token = "";
            SDKManager.SetLoginType(GameLoginType.Selection);
            DebugUtil.LogError("登陆失败");
            if (onLoginFailed != null) onLoginFailed();
        }
       
    }

    private string LocalAccountNameKey = "LocalAccountNameKey_";
    private void InitTalkingData()
    {
       
        string key = LocalAccountNameKey + MainGame.Instance.UUID;
        // The key joins a fixed prefix and the UUID. Registration and role-creation events are
        // therefore sent only the first time that UUID logs in on this device, while the login
        // event is sent every time.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(key, "")))
        {

            TalkingDataAdTrackingSDk.AdTrackingOnRegister(MainGame.Instance.UUID);
            TalkingDataAdTrackingSDk.AdTrackingOnCreateRole(MainGame.Instance.UserName);
            PlayerPrefs.SetString(key, MainGame.Instance.UUID);

        }

        TalkingDataAdTrackingSDk.AdTrackingOnLogin(MainGame.Instance.UUID);

        TalkingDataGameAnalyticsSDK.ResetAccount();
        TalkingDataGameAnalyticsSDK.SetAccount(MainGame.Instance.UUID, MainGame.Instance.ServerId);
        TalkingDataGameAnalyticsSDK.SetAccountName(MainGame.Instance.UserName);
        
    }

    public LoginExtraInfo GetLoginExtraInfo()
    {
        LoginExtraInfo extra = new LoginExtraInfo();
        // lang is always the enum name "Chinese", whatever the device language, and the other
        // three fields are sent empty.
        extra.lang = SystemLanguage.Chinese.ToString();
        extra.tdid = "";
        extra.idfa = "";
        extra.androidid = "";
        return extra;
    }

    private void NetDisConnect()
    {
        // When no uid is stored and the login type is that one, the type is reset to Selection
        // before the disconnect dialog opens.
        if (SDKManager.Instance.uid == "" && SDKManager.Instance.LoginType == GameLoginType.Wechat)
        {
            SDKManager.SetLoginType(GameLoginType.Selection);
        }
        NetDisconnect.Instance.Open();
    }
}

/*
 * Logs a player in in two stages. First, a web request to auth/login returns credentials and the
 * chosen game server. Then a protobuf ReqLogin sent through MessageSender returns the player's
 * ResHumanInfo. Login first tries the credentials cached in PlayerPrefs when their uniqueId
 * matches the username, and falls back to the web request if that attempt does not succeed. The
 * reply callbacks set loginEnd, which the coroutine polls each frame. Afterwards the caller reads
 * error, MaintainNotice, humanInfo and LoginInfo to decide the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LanmerixWebLogin
{
    /// <summary>
    /// This path is appended directly to the base URL, so the base must end with a separator:
    /// "h/api/" yields "h/api/auth/login".
    /// </summary>
    const string urlBase = "auth/login";
    public string error;
    private string url;
    public Protobuf.ResHumanInfo humanInfo;
    public const string localWebInfoName = "localWebInfo";
    private LoginInfo _loginInfo;
    /// <summary>
    /// Both getter and setter point MessageSender at the chosen server as ip:port/ and hand it the
    /// token and uniqueId. For ip "h" and port 9000, the URL is "h:9000/".
    /// </summary>
    public LoginInfo LoginInfo
    {
        get
        {
            // The value is loaded lazily from PlayerPrefs on first read. A missing entry leaves it
            // null, and a null value is read from storage again on the next access.
            if(_loginInfo == null)
            {
                string data = PlayerPrefs.GetString(localWebInfoName, "");
                if (!string.IsNullOrEmpty(data))
                {
                    _loginInfo = JsonUtility.FromJson<LoginInfo>(data);
                    if (_loginInfo !=null)
                    {
                        MessageSender.Url = _loginInfo.Server.ip + ":" + _loginInfo.Server.port + "/";
                        MessageSender.Token = _loginInfo.token;
                        MessageSender.Uuid = _loginInfo.uniqueId;
                    }
                }
                
            }
            return _loginInfo;
        }
        set
        {
            // The value must not be null, because its server and token are dereferenced. It is
            // then persisted as JSON, so a later session can try the cached login.
            _loginInfo = value;
            MessageSender.Url = _loginInfo.Server.ip + ":" + _loginInfo.Server.port + "/";
            MessageSender.Token = _loginInfo.token;
            MessageSender.Uuid = _loginInfo.uniqueId;
            PlayerPrefs.SetString(localWebInfoName, JsonUtility.ToJson(_loginInfo));



            DebugUtil.Log("loginInfo.uniqueId     ====  " + _loginInfo.uniqueId);

        }

    }

    private bool loginSucceed;
    private bool loginEnd;

    /// <summary>
    /// Non-null only after the chosen server reported maintenance and its notice text was
    /// downloaded.
    /// </summary>
    public string MaintainNotice { get; set; }

    public LanmerixWebLogin(string url)
    {
        this.url = url;
    }

    public IEnumerator Login(string username, string password, LoginExtraInfo loginExtraInfo)
    {
        // The cached path runs only for the same account; a failed attempt falls through to the
        // web request below.
        if (LoginInfo!=null && LoginInfo.uniqueId == username)
        {
            FirstLogin();
            while (!loginEnd)
            {
                yield return null;
            }
        }

        if (!loginSucceed)
        {
            yield return RequestLoginInfo(username, password, loginExtraInfo);
            // An error left by the cached attempt also blocks this path. Status 3 there sets
            // "versionRefuse", which a successful web request does not clear, so the caller still
            // sees the version refusal.
            if (string.IsNullOrEmpty(error) && MaintainNotice == null)
            {
                DebugUtil.Log("获取登录信息成功");
                Login();
                while (!loginEnd)
                {
                    yield return null;
                }
            }
        }
    }


    /// <summary>
    /// Account is the web id and Password carries the web token. ClientVersion "0.4" and a platform
    /// JSON of {"platform":"an"} are sent with them. loginEnd is cleared before sending, so the
    /// coroutine waits for LoginHandler.
    /// </summary>
    void Login()
    {
        Debug.Log("账号-Login：" + LoginInfo.id);
        Debug.Log("密码-Login：******");
        //发送服务端登录请求
        Protobuf.ReqPlayerLogin reqPlayerLogin = new Protobuf.ReqPlayerLogin()
        {
            Account = LoginInfo.id,
            Password = LoginInfo.token,
            ClientVersion = "0.4",
            ExtraJson = JsonUtility.ToJson(new GamePlatform("an")),
        };
        loginEnd = false;
        MessageSender.SendMessageToServer((int)Protobuf.MsgId.ReqLogin, reqPlayerLogin, LoginHandler);
    }

    void FirstLogin()
    {
        Debug.Log("账号-FirstLogin：" + LoginInfo.id);
        Debug.Log("密码-FirstLogin******");
        //发送服务端登录请求
        Protobuf.ReqPlayerLogin reqPlayerLogin = new Protobuf.ReqPlayerLogin()
        {
            Account = LoginInfo.id,
            Password = LoginInfo.token,
            ClientVersion = "0.4",
            ExtraJson = JsonUtility.ToJson(new GamePlatform("an")),
        };
        loginEnd = false;
        // This is the same request as Login, but FirstLoginHandler only ends the wait on other
        // failures, which lets the web fallback run.
        MessageSender.SendMessageToServer((int)Protobuf.MsgId.ReqLogin, reqPlayerLogin, FirstLoginHandler);
    }

    private void LoginHandler(ResponseMessage msg)
    {
       
        // Status 0 parses the player info and switches MessageSender to the player's Uuid. Status
        // 3 means the server refused this client version. Anything else, including a null message,
        // opens the disconnect dialog.
        if (msg != null && msg.status == 0)
        {
            humanInfo = Protobuf.ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as Protobuf.ResHumanInfo;
            MessageSender.Uuid = humanInfo.Uuid;
            loginSucceed = true;
        }
        else if (msg != null && msg.status == 3)
        {
            error = "versionRefuse";
        }
        else
        {
            NetDisconnect.Instance.Open();
        }
        loginEnd = true;
    }


    private void FirstLoginHandler(ResponseMessage msg)
    {

        if (msg != null && msg.status == 0)
        {
            humanInfo = Protobuf.ResHumanInfo.Descriptor.Parser.ParseFrom(msg.data) as Protobuf.ResHumanInfo;
            MessageSender.Uuid = humanInfo.Uuid;
            loginSucceed = true;
        }
        else if (msg != null && msg.status == 3)
        {

            error = "versionRefuse";

        }

        loginEnd = true;
    }


    IEnumerator RequestLoginInfo(string username, string password, LoginExtraInfo loginExtraInfo)
    {
        // The extra info goes as a JSON string field alongside the account, the client version and
        // SDKManager's agent.
        string str = JsonUtility.ToJson(loginExtraInfo);
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("username", username);
        wwwForm.AddField("password", password);
        wwwForm.AddField("clientVersion", "0.4");
        wwwForm.AddField("platform", SDKManager.Instance.agent);
        wwwForm.AddField("meta", "");
        wwwForm.AddField("extra", str);
        wwwForm.AddField("app", "YOUR_APP_ID");
        DebugUtil.Log("WebLogin URL:" + url);
        using (UnityWebRequest unityWeb = UnityWebRequest.Post(url + urlBase, wwwForm))
        {
            yield return unityWeb.SendWebRequest();
            // A non-200 reply with no error text still sets error, so the caller does not log in.
            if (!string.IsNullOrEmpty(unityWeb.error) || unityWeb.responseCode != 200)
            {
                error = string.IsNullOrEmpty(unityWeb.error) ? "loginFailed" : unityWeb.error;
                yield break;
            }
            LoginInfo info = JsonUtility.FromJson<LoginInfo>(unityWeb.downloadHandler.text);
            DebugUtil.Log("playerId:" + info.id);
            DebugUtil.Log("platform:" + info.platform);
            DebugUtil.Log("lang:" + info.lang);
            DebugUtil.Log("message:" + info.message);
            DebugUtil.Log("serverId:" + info.serverId);
            DebugUtil.Log("serversCount:" + info.servers.Count);
            DebugUtil.Log("status:" + info.status);
            // Maintenance is checked before code, so a maintaining server yields a notice even
            // when code is 0, and LoginInfo is then not stored.
            if (info.Server.status == WebLoginStatus.MAINTAINING.ToString())
            {
                yield return DownMaintainNotice(info.Server.maintainNoticeUrl);
            }
            else if (info.code == 0)
            {
                LoginInfo = info;
            }
            else
            {
                error = "loginFailed";
            }
        }
    }

    IEnumerator DownMaintainNotice(string noticeUrl)
    {
        // The notice path is resolved against the same web base URL as the login request.
        string url = this.url + noticeUrl;
        using (UnityWebRequest unityWeb = UnityWebRequest.Get(url))
        {
            yield return unityWeb.SendWebRequest();
            if (!string.IsNullOrEmpty(unityWeb.error) || unityWeb.responseCode != 200)
            {
                error = string.IsNullOrEmpty(unityWeb.error) ? "loginFailed" : unityWeb.error;
                yield break;
            }
            MaintainNotice = unityWeb.downloadHandler.text;
        }
    }
}
public class LoginInfo
{
    public int code;
    public string message;
    public string avatar;
    public string serverId;
    public string platform;
    public string token;
    public string tokenExpired;
    public string id;
    public string lang;
    public List<WebServerInfo> servers = new List<WebServerInfo>();
    public string uniqueId;
    public string status;
    public string extra;
    /// <summary>
    /// Returns the servers entry whose serverId matches. With no match it returns an empty
    /// WebServerInfo, so callers see a null status and ip rather than a null reference.
    /// </summary>
    public WebServerInfo Server
    {
        get
        {
            for(int i = 0;i < servers.Count; ++i)
            {
                if (servers[i].serverId == serverId)
                {
                    return servers[i];
                }
            }
            return new WebServerInfo();
        }
    }
}
[System.Serializable]
public class WebServerInfo
{
    public string serverId; 		//服务器 UUID
    public string serverSn; 		//服务器编号
    public string ip; 			//服务器 IP
    public int port; 			//服务器端口
    public int apiPort; 		//服务器 API 端口
    public string name; 			//名字
    public string description; 	//描述
    public string status;			//状态 WebLoginStatus
    public bool recommended; 	//是否推荐
    public string maintainNoticeUrl; //维护文件地址
}

[System.Serializable]
public class GamePlatform
{
    public string platform;
    public GamePlatform(string platform)
    {
        this.platform = platform;
    }
}

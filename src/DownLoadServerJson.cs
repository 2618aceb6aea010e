/*
 * Fetches a server list document by GET and maps it with JsonUtility onto ServerList and its
 * nested serializable classes. The URL is fixed at construction, and DownLoadJson runs as a
 * coroutine. Afterwards either error is set or ServerList holds the parsed result. Field names,
 * including their leading underscores, must match the JSON keys, because JsonUtility maps fields
 * by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DownLoadServerJson
{
    public string error;
    private string url;

    private ServerList _serverList;

    public ServerList ServerList { get { return _serverList; } }

    public DownLoadServerJson(string url)
    {
        this.url = url;
    }

    public IEnumerator DownLoadJson()
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();
            // Failure is judged by the error text alone; the response code only goes into the log
            // line.
            if (!string.IsNullOrEmpty(www.error))
            {
                DebugUtil.Log("===下载服务器列表失败" + www.error + " " + www.responseCode + "===");
                error = www.error;
                yield break;
            }
            _serverList = JsonUtility.FromJson<ServerList>(www.downloadHandler.text);
        }
    }
}

/// <summary>
/// GameStart builds its login base URL from _lanmerixApiBase and copies _adCodeIds and _serverState
/// to MainGame after a successful login.
/// </summary>
[System.Serializable]
public class ServerList
{
    public List<ServerInfo> list = new List<ServerInfo>();

    public string _serverVersion;
    public string _updateUrl;
    public string _serverState;
    public string _serverNotStart;
    public string _serverClose;

    public string _bundleUrlBase;
    public string _bundleUrlCdn;
    public string _bundleName;
    public string _bundleVersion;

    public string _lanmerixApiBase;
    public List<AdInfoVO> _adCodeIds = new List<AdInfoVO>();

    public string _lanmerixShareUrl;
    public List<LanmerixShareInfo> _lanmerixShare;
}

[System.Serializable]
public class LanmerixShareInfo
{
    public string _event;
    public string _title;
    public string _desc;
    public string _imgUrl;
}

[System.Serializable]
public class ServerInfo
{
    public string _serverId;
    public string _serverSn;
    public string _ipAddress;
    public int _port;
    public string _name;
    public string _description;
    public string _state;
    public string _serverFlag;
    public int _status;
    public string _recommend;
    public string _maintainNoticeUrl;
}


[System.Serializable]
public class AdInfoVO
{
    public string _platform;
    public string _ADDSTRENGTH;
    public string _IDENTIFYBET;
    public string _MAPTREASURE;
}

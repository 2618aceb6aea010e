/*
 * Downloads the version manifest over HTTP and parses its JSON into VersionInfo. The caller runs
 * DownLoadVersionInfo as a coroutine, then checks error, which stays null on success, before
 * reading VersionInfo.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class CheckClientVersion
{
    public VersionInfo VersionInfo { get; private set; }
    public string error;
    public IEnumerator DownLoadVersionInfo(string url)
    {
        
        // The current UTC tick count is appended as a query string, so each check requests a
        // distinct URL.
        using (UnityWebRequest versionInfoRequest = UnityWebRequest.Get(url + "?" + System.DateTime.Now.ToUniversalTime().Ticks))
        {
            yield return versionInfoRequest.SendWebRequest();
            // A non-200 status fails even when the error text is empty, and error is then set to
            // the literal "error".
            if (versionInfoRequest.responseCode != 200)
            {
                DebugUtil.LogError("下载版本信息失败！！！");
                error = "error";
                yield break;
            }

            if (!string.IsNullOrEmpty(versionInfoRequest.error))
            {
                DebugUtil.LogError("下载版本信息失败！！！");
                error = versionInfoRequest.error;
                yield break;
            }
            DebugUtil.Log("下载版本信息成功！！！");
            VersionInfo = JsonUtility.FromJson<VersionInfo>(versionInfoRequest.downloadHandler.text);
        }
    }
}

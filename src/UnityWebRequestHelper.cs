/*
 * Runs a GET request as a coroutine on a MonoBehaviour supplied by the caller and hands the
 * finished request to a callback. It retries after a two-second wait when the download fails or
 * the callback throws. The retry budget and the current coroutine live in static fields, so a new
 * CreateRequest overwrites those of any request still running, and StopRequest acts only on the
 * latest one.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 工具类：使用unity的webrequest
/// </summary>
/// 
public class UnityWebRequestHelper : MonoBehaviour {

    /// <summary>
    /// 重试次数
    /// </summary>
    private static short theNumOfRetry;

    /// <summary>
    /// 当前请求
    /// </summary>
    private static Coroutine theRequest;

    /// <summary>
    ///  创建请求（get）
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callBack"></param>
    /// <param name="numOfRetry">重试次数</param>
    public static void CreateRequest(MonoBehaviour mono, string url,Action<UnityWebRequest> callBack,short numOfRetry = 10)
    {
        // With the default of 10, at most ten attempts are made: each failure lowers the count,
        // and the call that sees 0 ends without calling back.
        theNumOfRetry = numOfRetry;
        theRequest = mono.StartCoroutine(DoRequest(url,callBack));
    }

    /// <summary>
    /// 发送请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callBack"></param>
    static IEnumerator DoRequest(string url, Action<UnityWebRequest> callBack)
    {
        
        // An empty url is not retried: after one second the callback gets null.
        if (string.IsNullOrEmpty(url))
        {
            DebugUtil.LogError("链接为空：" + url);
            yield return new WaitForSeconds(1);
            callBack?.Invoke(null);
        }
        else
        {
            DebugUtil.Log("链接地址：" + url);
            if (theNumOfRetry > 0)
            {
                // The request is disposed when this block exits, after the callback and any nested
                // retry have finished, so the callback should read what it needs during the call.
                using (UnityWebRequest request = UnityWebRequest.Get(url))
                {
                    yield return request.SendWebRequest();
                    while (!request.isDone && string.IsNullOrEmpty(request.error))
                    {
                        DebugUtil.LogError("111111111111111");
                        yield return null;
                    }
                    if (string.IsNullOrEmpty(request.error))
                    {
                        bool needRetry = false;
                        try
                        {
                            DebugUtil.LogError("222222222222");
                            // An exception from the callback counts as a failed attempt and
                            // triggers a fresh download, not just a second callback.
                            callBack?.Invoke(request);
                         
                        }
                        catch(Exception ex)
                        {
                            DebugUtil.LogError(ex.Message);
                            needRetry = true;
                        }

                        if (needRetry)
                        {
                            theNumOfRetry--;
                            DebugUtil.LogError("处理返回数据出错");
                            yield return new WaitForSeconds(2);

                            // The retry runs as a nested coroutine inside this one and shares the
                            // same static count.
                            yield return DoRequest(url, callBack);
                        }
                    }
                    else
                    {
                        theNumOfRetry--;
                        DebugUtil.LogError("链接下载失败：" + request.error);
                        yield return new WaitForSeconds(2);

                        yield return DoRequest(url, callBack);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 停止请求
    /// </summary>
    public static void StopRequest(MonoBehaviour mono)
    {
        // A retry runs as a nested coroutine that stopping theRequest leaves running, so the count
        // is cleared too and that retry makes no further attempt.
        theNumOfRetry = 0;
        mono.StopCoroutine(theRequest);
    }
}

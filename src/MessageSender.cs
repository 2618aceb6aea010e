/*
 * Sends one protobuf message per call as an HTTP POST, each on its own short-lived GameObject
 * whose coroutine waits for the reply. Requests carry cmd, status, token, uuid and body-length
 * headers; replies are read from their status, cmd and serverTime headers, the server time is
 * synced, and the handler gets the status and raw body. A status of 999, or a network error on any
 * cmd but 501, opens NetDisconnect instead of calling the handler. The static fields are shared by
 * all requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Google.Protobuf;
using System;

/// <summary>
/// 消息发送器
/// </summary>
public class MessageSender : MonoBehaviour
{
    //发送中
    private static bool sending = false;

    //当前命令
    public static short currentCmd;

    /// <summary>
    /// Set true just before a send and false when it returns, by whichever request finishes; it
    /// does not count requests in flight.
    /// </summary>
    public static bool Sending { get { return sending; } set { sending = value; } }

    public static string Token { get { return _token; } set { _token = value; } }
    public static string Uuid { get { return _uuid; } set { _uuid = value; } }
    public static string Url { get { return _url; } set { _url = "https://" + value; } }

    static string _token = "";
    static string _uuid = "";
    static string _url = "http://203.0.113.10:7773/";
    /// <summary>
    /// Each call makes its own GameObject to run the request coroutine, kept across a scene load so
    /// the reply still reaches its handler. That object is destroyed when the request ends.
    /// </summary>
    public static void SendMessageToServer(short cmd,IMessage message, Action<ResponseMessage> handler, bool unCheck = false)
    {
        var go = new GameObject();
        DontDestroyOnLoad(go);
        var sender = go.AddComponent<MessageSender>();
        go.name = "message_" + cmd;
        sender.SendRequest(cmd, message, handler);
    }

    void SendRequest(short cmd, IMessage message, Action<ResponseMessage> handler)
    {
        this.StartCoroutine(SendMessage(cmd, message, handler));
    }

    IEnumerator SendMessage(short cmd, IMessage message, Action<ResponseMessage> handler)
    {
        DebugUtil.Log("####发送消息：" + cmd + Url);
        // Disposed when the coroutine ends, including the early exit on status 999.
        using var request = new UnityWebRequest(Url, "POST");
        request.timeout = 30;
        request.downloadHandler = new DownloadHandlerBuffer();

        int msgLength = 0;
        if (message != null)
        {
            var bytes = message.ToByteArray();
            msgLength = bytes.Length;
            // A null or empty message sends no body and a length header of 0.
            if (msgLength != 0)
            {
                request.uploadHandler = new UploadHandlerRaw(bytes);
            }
        }

        request.SetRequestHeader("cmd", cmd.ToString());
        request.SetRequestHeader("status", "0");
        request.SetRequestHeader("token", Token);
        request.SetRequestHeader("uuid", Uuid);
        request.SetRequestHeader("length", msgLength.ToString());
        sending = true;
        currentCmd = cmd;
        yield return request.SendWebRequest();
        sending = false;
        if (string.IsNullOrEmpty(request.error))
        {
            DebugUtil.Log("$$$$收到消息：" + cmd);

            var statusString = request.GetResponseHeader("status");
            // Only the part after the last comma is parsed, so "0,3" gives 3.
            if (statusString.Contains(","))
            {
                //提取最后出现的
                statusString = statusString.Substring(statusString.LastIndexOf(",") + 1);
            }
            var status = int.Parse(statusString);
            // The handler is not called on 999, and the object is destroyed here because the early
            // exit skips the destroy at the end.
            if (status == 999)
            {
                NetDisconnect.Instance.Open();
                Destroy(this.gameObject);
                yield break;
            }

            var callBackCmd = short.Parse(request.GetResponseHeader("cmd"));
            long serverTime = long.Parse(request.GetResponseHeader("serverTime"));

            TimeManager.Instance.SyncTime(serverTime);
            var response = new ResponseMessage { status = status, data = request.downloadHandler.data };
            handler(response);

        }
        else
        {
            // Only cmd 501 reports a failure to its handler, as null; for other commands the
            // handler never runs.
            if (cmd == 501)
            {
                //心跳包异常直接返回
                DebugUtil.LogError("消息发送异常：" + cmd + " " + request.error);
                handler(null);
            }
            else
            {
                DebugUtil.LogError("消息发送异常：" + cmd + " " + Url);
                DebugUtil.LogError("网络连接断开！！！" + request.error);
                NetDisconnect.Instance.Open();
            }
        }

        Destroy(this.gameObject);
    }
}

public class ResponseMessage
{
    public int status;
    public byte[] data;
}

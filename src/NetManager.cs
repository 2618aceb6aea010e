/*
 * Lazily created singleton that sends protobuf messages as raw HTTP POST bodies and routes replies
 * to listeners registered by command id. Each send runs as a coroutine. The reply's cmd header,
 * not the request's, picks the listeners, which get the body on status 0 and null otherwise. A
 * transport error is only logged, and no listener is called.
 */
using System.Collections.Generic;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Networking;

public class NetManager : MonoBehaviour
{
    private static NetManager _instance;

    /// <summary>
    /// 平台返回值存储
    /// </summary>
    private string _token = "";

    private string _uuid = "";
    private string _url = "http://192.168.71.105:7773/";
    public string Token { get => _token; set => _token = value; }
    public string Uuid { get => _uuid; set => _uuid = value; }
    public string Url { get => _url; set => _url = value; }

    /// <summary>
    /// Creates its own GameObject holding the component on first access, or again after the
    /// previous one was destroyed.
    /// </summary>
    public static NetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject text = new GameObject();
                _instance = text.AddComponent<NetManager>();
                text.name = "NetManager";
            }

            return _instance;
        }
    }



    private void OnDestroy()
    {
        _instance = null;
    }

    private void Update()
    {
    }


    public void SendMessageToServer(short cmd, IMessage message)
    {
        StartCoroutine(SendMessage(cmd, message));
    }

    Dictionary<short, System.Action<byte[]>> netActions = new Dictionary<short, System.Action<byte[]>>();


    System.Collections.IEnumerator SendMessage(short cmd, IMessage message)
    {
        byte[] bytes = message.ToByteArray();

        using UnityWebRequest request = new UnityWebRequest(Url, "POST")
        {
            timeout = 10,
            uploadHandler = new UploadHandlerRaw(bytes),
            downloadHandler = new DownloadHandlerBuffer()
        };

        // Command id, a zero status, the session token, the uuid and the body length travel as
        // headers, and the request times out after 10 seconds.
        request.SetRequestHeader("cmd", cmd.ToString());
        request.SetRequestHeader("status", "0");
        request.SetRequestHeader("token", Token);
        request.SetRequestHeader("uuid", Uuid);
        request.SetRequestHeader("length", bytes.Length.ToString());

        yield return request.SendWebRequest();

        if (string.IsNullOrEmpty(request.error))
        {
            int status = int.Parse(request.GetResponseHeader("status"));
            short backCmd = short.Parse(request.GetResponseHeader("cmd"));

            if (netActions.TryGetValue(backCmd, out var action))
            {
                if (status == 0)
                {
                    //成功
                    action.Invoke(request.downloadHandler.data);
                }
                else
                {
                    action.Invoke(null);
                    //失败
                }
            }
        }
        else
        {
            DebugUtil.LogError("消息发送异常：" + cmd + " " + Url);
        }
    }

    /// <summary>
    /// Listeners for one key are combined into a multicast delegate; += builds a new delegate, so
    /// it has to be written back into the dictionary.
    /// </summary>
    public void RegisterListener(short key, System.Action<byte[]> action)
    {
        if (netActions.TryGetValue(key, out var a))
        {
            a += action;
            netActions[key] = a;
        }
        else
        {
            netActions.Add(key, action);
        }
    }

    /// <summary>
    /// Drops the key once its last listener is gone, so replies with that command are no longer
    /// dispatched.
    /// </summary>
    public void RemoveListener(short key, System.Action<byte[]> action)
    {
        if (netActions.TryGetValue(key, out var a))
        {
            a -= action;
            if (a == null)
            {
                netActions.Remove(key);
            }
            else
            {
                netActions[key] = a;
            }
        }
    }
}

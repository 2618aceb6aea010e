// Stand-in for the Unity engine: the Java bridge, answered by a plain stand-in of the phone and its native SDKs.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal readonly string cls;
        internal AndroidJavaProxy listener;
        internal bool shown;

        public AndroidJavaObject(string className, params object[] args) => cls = className;
        public void Call(string methodName, params object[] args) => AndroidDevice.Call(this, methodName, args);
        public T Call<T>(string methodName, params object[] args) => AndroidDevice.Call(this, methodName, args) is T t ? t : default;
        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Call<T>(fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return m?.Invoke(this, args) as AndroidJavaObject;
        }
    }

    public static class AndroidDevice
    {
        static AndroidJavaObject activity, manager;
        public static string CallbackObject { get; set; } = "SDKManager";
        static string deviceId;
        // Each phone has its own storage: the id follows the machine and the PlayerPrefs file.
        public static string DeviceId
        {
            get => deviceId ??= "device-" + Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Path.GetFullPath(EngineHost.PlayerPrefsFile))))[..12].ToLowerInvariant();
            set => deviceId = value;
        }
        public static bool WeChatInstalled { get; set; } = true;
        public static string LastShare { get; private set; }

        static void Later(Action a) => EngineHost.posted.Enqueue(a);
        static void Back(string method, string arg) => Later(() => GameObject.Find(CallbackObject)?.SendMessage(method, arg));
        static void Tell(AndroidJavaObject ad, params string[] calls) => Later(() => { foreach (var c in calls) ad.listener?.Invoke(c, Array.Empty<object>()); });

        internal static object Call(AndroidJavaObject o, string method, object[] a)
        {
            switch (method)
            {
                case "currentActivity": return activity ??= new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
                case "getManager": return manager ??= new AndroidJavaObject(o.cls);
                case "initSDK": Back("InitCallBack", "true"); break;
                case "GetPhoneUID" or "GetDeviceID" or "GetUDID": return DeviceId;
                case "ISWXAppInstalled": return WeChatInstalled;
                case "WXAuthorizeLogin":
                    Back("WXAuthorizeSDKSuccess", JsonSerializer.Serialize(new { errCode = "0", code = "wx-" + DeviceId, state = "", lang = "zh_CN", country = "CN" }));
                    break;
                case "shareURLToWX":
                    LastShare = string.Join(" | ", a);
                    EngineHost.Show("[share] " + LastShare);
                    break;
                case "runOnUiThread": ((AndroidJavaRunnable)a[0])(); break;
                case "createRewardVideoAD" or "createFullScreenAD": return new AndroidJavaObject(method[6..] + ":" + a[2]) { listener = (AndroidJavaProxy)a[3] };
                case "loadAD": Tell(o, "onADLoad", "onVideoCached"); break;
                case "loadFullScreenAD": Tell(o, "onADReceive", "onVideoCached"); break;
                case "hasShown": return o.shown;
                case "showAD" or "showFullScreenAD":
                    o.shown = true;
                    EngineHost.Show("[ad] " + o.cls + " played");
                    Tell(o, method == "showAD" ? new[] { "onADShow", "onADExpose", "onReward", "onVideoComplete", "onADClose" } : new[] { "onADOpened", "onADExposure", "onADClosed" });
                    break;
            }
            return null;
        }
    }
}

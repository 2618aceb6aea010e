/*
 * Forwards calls to methods of the current Unity activity by name through JNI. The constructor
 * fetches UnityPlayer.currentActivity once, and every method reuses that reference. Each method
 * passes its C# arguments straight through, and the string and bool getters return the Java
 * result. Nothing here checks or converts values, and the Java method names in the strings must
 * match the activity's methods exactly.
 */
using UnityEngine;

public class SDKAndroid
{
    private AndroidJavaClass ajc_UnityPlayer;
    /// <summary>
    /// Set once in the constructor, so an instance keeps the activity that was current when it was
    /// built.
    /// </summary>
    private AndroidJavaObject currentActivity;

    private AndroidJavaClass ajc_SDKCall;

    /// <summary>
    /// Reads the Java static field immediately, so an instance can only be built where the Android
    /// Java VM is available.
    /// </summary>
    public SDKAndroid()
    {
        ajc_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = ajc_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Several C# names differ from the Java methods they call, such as initSDK here, shareURLToWX,
    /// and the Role* methods behind ADRole*. C# names can change freely, but the strings must
    /// follow the activity.
    /// </summary>
    public void InitSdk()
    {
        currentActivity.Call("initSDK");
    }

    public void Login()
    {
        currentActivity.Call("Login");
    }

    public void WXAuthorizeLogin()
    {
        currentActivity.Call("WXAuthorizeLogin");
    }

    public void ShareURLToWX(string title, string des, string url)
    {

        currentActivity.Call("shareURLToWX", title, des, url);
    }

    public string GetPhoneUID()
    {
        return currentActivity.Call<string>("GetPhoneUID");
    }

    public void Logout()
    {
        currentActivity.Call("Logout");
    }

    /// <summary>
    /// The JSON string is passed on without being parsed or checked here.
    /// </summary>
    public void ToPay(string payJsonStr)
    {
        currentActivity.Call("ToPay", payJsonStr);
    }

    public void FaceBookShare(string url)
    {
        currentActivity.Call("FaceBookShare", url);
    }

    public void StartDebug()
    {
        currentActivity.Call("startDebug");
    }

    /// <summary>
    /// This getter and the two after it log the returned value before handing it back, so each
    /// identifier appears in the debug log.
    /// </summary>
    public string GetDeviceID()
    {
        string deviceID = currentActivity.Call<string>("GetDeviceID");
        DebugUtil.Log("wechat-sdk 获得DeviceID:" + deviceID);
        return deviceID;
    }

    public string GetUDID()
    {
        string uid = currentActivity.Call<string>("GetUDID");
        DebugUtil.Log("wechat-sdk 获得设备UDID:" + uid);
        return uid;
    }

    public string GetGoogleAdid()
    {
        string googleAdid = currentActivity.Call<string>("GetGoogleAdid");
        DebugUtil.Log("wechat-sdk 获得设备GoogleAdid:" + googleAdid);
        return googleAdid;
    }

    public void OpenUserCenter()
    {
        currentActivity.Call("OpenUserCenter");
    }

    public void OpenAIHelpElva(string roleName)
    {
        currentActivity.Call("OpenAIHelpElva", roleName);
    }

    public void SetLanguage(string type)
    {
        currentActivity.Call("SetLanguage", type);
    }

    public bool CheckPay()
    {
        return currentActivity.Call<bool>("CheckPay"); 
    }

    public bool ISWXAppInstalled()
    {
        return currentActivity.Call<bool>("ISWXAppInstalled");
    }
    
    public void ADRoleLogin()
    {
        currentActivity.Call("RoleLogin");
    }

    public void ADRoleGrade(string level)
    {
        currentActivity.Call("RoleGrade", level);
    }

    public void ADRoleLogout()
    {
        currentActivity.Call("RoleLogout");
    }

    public void ADRoleCreate()
    {
        currentActivity.Call("RoleCreate");
    }

    /// <summary>
    /// param defaults to an empty string, so the Java method always receives two arguments.
    /// </summary>
    public void AddAD(string eventName, string param = "")
    {
        currentActivity.Call("AddAD", eventName, param);
    }

    #region 端内特定SDK功能
    public void OpneJTMDHomepageOfFB()
    {
        currentActivity.Call("OpneJTMDHomepageOfFB");
    }

    #endregion

    #region 端内推送
    public void RegisterJalvanoPush()
    {
        currentActivity.Call("RegisterJalvanoPush");
    }
    #endregion

    #region 获取商品列表

    public void GetProductList(string str)
    {
        currentActivity.Call("GetProductList", str);
    }
    #endregion

    #region 显示隐藏导航栏
    /// <summary>
    /// The C# bool is passed as the Java method's boolean argument.
    /// </summary>
    public void SetNavigationBarVisibility(bool isVisble)
    {
        currentActivity.Call("SetNavigationBarVisibility", isVisble);
    }
    #endregion

    #region 数据统计
    public void MelvotixRoleLoginError()
    {
        currentActivity.Call("MelvotixRoleLoginError");
    }

    public void MelvotixTrackEvent(string eventName)
    {
        currentActivity.Call("MelvotixTrackEvent", eventName);
    }

    public void MelvotixGameResReqEvent(string state, string url, string errorMsg)
    {
        currentActivity.Call("MelvotixGameResReqEvent", state, url, errorMsg);
    }
   
    public void MelvotixGameUpdateAssetEvent(string state, string url, string errorMsg)
    {
        currentActivity.Call("MelvotixGameUpdateAssetEvent", state, url, errorMsg);
    }
   
    public void MelvotixGameResDecEvent(string state, string errorMsg)
    {
        currentActivity.Call("MelvotixGameResDecEvent", state, errorMsg);
    }
   
    public void MelvotixGameGetServerListEvent(string state, string url, string errorMsg)
    {
        currentActivity.Call("MelvotixGameGetServerListEvent", state, url, errorMsg);
    }
    #endregion
    
    public void LaunchGogglePlayApp()
    {
        currentActivity.Call("LaunchGogglePlayApp");
    }
    public bool IsNotifyOpened()
    {
        return currentActivity.Call<bool>("IsNotifyOpened");
    }

    public string GetUserInfo()
    {
        return currentActivity.Call<string>("GetUserInfo");
    }

    public void OpenAIHelpFAQ(string roleName)
    {
        currentActivity.Call("OpenAIHelpFAQ", roleName);
    }

    /// <summary>
    /// Declared void, so any result of the Java call is discarded here.
    /// </summary>
    public void GetLocalLanguage()
    {
        currentActivity.Call("GetLocalLanguage");
    }
}

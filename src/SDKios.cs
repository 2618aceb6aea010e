/*
 * Gives iOS the same calls as SDKAndroid under mostly matching names, forwarding each public
 * method to an iosSDK_ method in this class. Those target methods have empty bodies, so on this
 * path nothing is called, the getters return an empty string or false, and only SavePayData
 * changes state.
 */
using UnityEngine;


public class SDKios
{
    bool havPay;
    string payState;
    string payJson;

    public void iosSDK_init()  //初始化
    {
    }

    public void iosSDK_login()  //账户登陆
    {
    }

    public void iosSDK_shareUrl(string title, string desc, string url)
    {
    }

    public void iosSDK_logout()  //账户注销
    {
    }

    public void iosSDK_startPay(string param)  //开始支付
    {
    }

    public void iosSDK_endPay()  //关闭支付界面
    {
    }

    public void iosSDK_startDebug()
    {
    }

    public void iosSDK_Guestlogin()  //游客登陆
    {
    }

    public string iosSDK_GetIphoneUUID()  //IPhoneUUID
    {
        return "";
    }

    public void iosSDK_WXAuthorizeLogin()//WX 授权登录
    {
    }

    public bool iosSDK_ISWXAppInstalled()
    {
        return false;
    }

    public SDKios()
    {

    }

    public string GetPhoneUID()
    {
        return iosSDK_GetIphoneUUID();
    }

    public bool ISWXAppInstalled()
    {
        return iosSDK_ISWXAppInstalled();
    }

    public void InitSdk()
    {
        iosSDK_init();
    }

    public void Login()
    {
        iosSDK_login();
    }

    public void WXAuthorizeLogin()
    {
        iosSDK_WXAuthorizeLogin();
    }
    /// <summary>
    /// Named differently from SDKAndroid.ShareURLToWX, so callers cannot reach both platforms
    /// through one name.
    /// </summary>
    public void WXShareUrl(string title, string desc, string url)
    {
        iosSDK_shareUrl(title, desc, url);
    }

    public void LoginGuest()
    {
        iosSDK_Guestlogin();
    }

    public void Logout()
    {
        iosSDK_logout();
    }

    public void ToPay(string payJsonStr)
    {
        iosSDK_startPay(payJsonStr); 
    }

    public void StartDebug()
    {
        iosSDK_startDebug();
    }

    /// <summary>
    /// Stores the latest pay state and its JSON, which defaults to null, and sets havPay; a later
    /// call overwrites both values.
    /// </summary>
    public void SavePayData(string state, string json = null)
    {
        this.payState = state;
        payJson = json;
        havPay = true;
    }

    public void GetProductList()
    {
    }
    public void OpenAIHelpFAQ()
    {
        
    }
    public void GetLocalLanguage()
    {

    }

    public string GetUDID()
    {
        return "";
    }

    public string GetGoogleAdid()
    {
        return "";
    }
}

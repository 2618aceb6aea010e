/// <summary>
/// 网页登录返回的服务器状态（WebServerInfo.status）
/// </summary>
public enum WebLoginStatus
{
    MAINTAINING,    //维护中
}

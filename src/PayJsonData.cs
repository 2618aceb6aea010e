/// <summary>
/// 充值参数类
/// </summary>
public class PayJsonData
{
    /// <summary>
    /// 游戏商品id
    /// </summary>
    public string productId;

    /// <summary>
    /// 游戏订单id
    /// </summary>
    public string gameOrderId;

    /// <summary>
    /// 游戏角色id
    /// </summary>
    public string gameRoleId;

    /// <summary>
    /// 游戏服务器id
    /// </summary>
    public string gameServerId;

    /// <summary>
    /// 游戏支付成功回调地址
    /// </summary>
    public string gamePaySuccessUrl;

    /// <summary>
    /// 游戏额外信息
    /// </summary>
    public string gameExtraInfo;

    /// <summary>
    /// 平台token
    /// </summary>
    public string platToken;
}

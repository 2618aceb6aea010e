/// <summary>
/// 商品订单类
/// </summary>
public class ProductOrder
{
    /// <summary>
    /// 金额（ 单位分 ）
    /// </summary>
    public int amount;

    /// <summary>
    /// 游戏订单号
    /// </summary>
    public string gameOrderId;

    /// <summary>
    /// 游戏平台账号
    /// </summary>
    public string platAccountId;

    /// <summary>
    /// 游戏商品id
    /// </summary>
    public string productId;

    /// <summary>
    /// 平台商品id
    /// </summary>
    public string platProductId;

    /// <summary>
    /// 游戏支付回调api（ 支付成功后的回调api ）
    /// </summary>
    public string callbackApi;

    /// <summary>
    /// 回调额外信息（ 根据ordercode查询订单时返回 ）
    /// </summary>
    public string callbackInfo;

    /// <summary>
    /// 签名类型
    /// </summary>
    public string signType;

    /// <summary>
    /// 签名
    /// </summary>
    public string sign;

    /// <summary>
    /// 订单时间
    /// </summary>
    public long orderTime;

    /// <summary>
    /// 平台token
    /// </summary>
    public string platToken;

    /// <summary>
    /// 平台订单id
    /// </summary>
    public string platOrderId;

    /// <summary>
    /// 游戏服务器id
    /// </summary>
    public string gameServerId;

    /// <summary>
    /// 商品名称
    /// </summary>
    public string productName;

    /// <summary>
    /// 游戏货币数量  （ 根据金额比例可以计算到游戏货币 ）
    /// </summary>
    public int goldNum;
}

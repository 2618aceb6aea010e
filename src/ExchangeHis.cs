/// <summary>
/// One exchange history entry, copied field by field from the server's history reply.
/// </summary>
public class ExchangeHis
{
    public long exchangeTime; // 兑换时间
    public int exchangeId; // 兑换的档位id
}

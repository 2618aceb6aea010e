using System;

public class ExchangeDataManager : DataManagerBase<ExchangeDataManager, ExchangeVO>
{
    protected override string AssetPath => "Data/ExchangeData";

    public ExchangeData GetExchangeData(int id)
    {
        return Array.Find(base.data.exchange, e => e.id == id);
    }

    /// <summary>
    /// 档位的第一行
    /// </summary>
    public ExchangeData GetExchangeDataByStageId(int typeStage)
    {
        return Array.Find(base.data.exchange, e => e.typeStage == typeStage);
    }

    /// <summary>
    /// 档位 id 已兑换 index 次时下一次兑换的行；没有这一行即该档位次数已用完
    /// </summary>
    public bool TryGetExchangeData(int id, int index, out ExchangeData data)
    {
        data = Array.Find(base.data.exchange, e => e.typeStage == id && e.index == index);
        return data != null;
    }
}

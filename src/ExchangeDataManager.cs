/*
 * Looks up exchange rows by id, by tier (typeStage), or by tier and use count (index). Each lookup
 * scans the table in order and returns the first match.
 */
using UnityEngine;

public class ExchangeDataManager : DataManagerBase<ExchangeDataManager, ExchangeVO>
{
	protected override string AssetPath => "Data/ExchangeData";

	public ExchangeData GetExchangeData(int id)
	{
		for (int i = 0; i < base.data.exchange.Length; i++)
		{
			if (base.data.exchange[i].id == id)
			{
				return base.data.exchange[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 档位的第一行
	/// </summary>
	public ExchangeData GetExchangeDataByStageId(int typeStage)
	{
		for (int i = 0; i < base.data.exchange.Length; i++)
		{
			if (base.data.exchange[i].typeStage == typeStage)
			{
				return base.data.exchange[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 档位 id 已兑换 index 次时下一次兑换的行；没有这一行即该档位次数已用完
	/// </summary>
	public bool TryGetExchangeData(int id, int index, out ExchangeData data)
	{
		// The id argument is compared with typeStage, so it is a tier, not a row id. For example,
		// tier 2 used once finds the row with typeStage 2 and index 1, and false means no such
		// row.
		for (int i = 0; i < base.data.exchange.Length; i++)
		{
			if (base.data.exchange[i].typeStage == id && base.data.exchange[i].index == index)
			{
				data = base.data.exchange[i];
				return true;
			}
		}
		data = null;
		return false;
	}
}

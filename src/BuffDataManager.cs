/*
 * Looks up buff rows by id with a linear scan, returning the first match or null.
 */
using UnityEngine;

public class BuffDataManager : DataManagerBase<BuffDataManager, BuffVO>
{
	protected override string AssetPath => "Data/BuffData";

	public BuffData GetBuffData(int id)
	{
		for (int i = 0; i < base.data.buff.Length; i++)
		{
			if (base.data.buff[i].id == id)
			{
				return base.data.buff[i];
			}
		}
		return null;
	}
}

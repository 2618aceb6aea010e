/*
 * Looks up drop rows by id with a linear scan, returning the first match or null.
 */
using UnityEngine;

public class DropDataManager : DataManagerBase<DropDataManager, DropVO>
{
	protected override string AssetPath => "Data/DropData";

	public DropData GetDropData(int id)
	{
		for (int i = 0; i < base.data.drop.Length; i++)
		{
			if (base.data.drop[i].id == id)
			{
				return base.data.drop[i];
			}
		}
		return null;
	}
}

/*
 * Finds a configure row by id with a linear scan of the loaded table, and returns null when no row
 * matches.
 */
using UnityEngine;

public class ConfigueDataManager : DataManagerBase<ConfigueDataManager, ConfigureVO>
{
	protected override string AssetPath => "Data/ConfigureData";

	public ConfigureData GetConfigueData(int id)
	{
		for (int i = 0; i < base.data.configure.Length; i++)
		{
			if (base.data.configure[i].id == id)
			{
				return base.data.configure[i];
			}
		}
		return null;
	}
}

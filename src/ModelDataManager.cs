/*
 * Finds the model row with the given id by scanning the table, or returns null if there is none.
 */
using UnityEngine;

public class ModelDataManager : DataManagerBase<ModelDataManager, ModelVO>
{
	protected override string AssetPath => "Data/ModelData";

	public ModelData GetModelData(int id)
	{
		for (int i = 0; i < base.data.model.Length; i++)
		{
			if (base.data.model[i].id == id)
			{
				return base.data.model[i];
			}
		}
		return null;
	}
}

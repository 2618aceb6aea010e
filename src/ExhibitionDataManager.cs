/*
 * Finds an exhibition row by id by scanning the table in order, and returns null when none
 * matches.
 */
using UnityEngine;

public class ExhibitionDataManager : DataManagerBase<ExhibitionDataManager, ExhibitionVO>
{
	protected override string AssetPath => "Data/ExhibitionData";

	public ExhibitionData GetExhibitionData(int id)
	{
		for (int i = 0; i < base.data.exhibition.Length; i++)
		{
			if (base.data.exhibition[i].id == id)
			{
				return base.data.exhibition[i];
			}
		}
		return null;
	}
}

/*
 * Returns the loaded mission array as is, with no filtering.
 */
using UnityEngine;

public class MissionDataManager : DataManagerBase<MissionDataManager, MissionVO>
{
	protected override string AssetPath => "Data/MissionData";

	public MissionData[] GetMissions()
	{
		return base.data.mission;
	}
}

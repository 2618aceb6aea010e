using System;

public class ConfigueDataManager : DataManagerBase<ConfigueDataManager, ConfigureVO>
{
    protected override string AssetPath => "Data/ConfigureData";

    public ConfigureData GetConfigueData(int id)
    {
        return Array.Find(base.data.configure, c => c.id == id);
    }
}

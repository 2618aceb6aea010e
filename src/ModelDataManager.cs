using System;

public class ModelDataManager : DataManagerBase<ModelDataManager, ModelVO>
{
    protected override string AssetPath => "Data/ModelData";

    public ModelData GetModelData(int id)
    {
        return Array.Find(base.data.model, m => m.id == id);
    }
}

using System;

public class ExhibitionDataManager : DataManagerBase<ExhibitionDataManager, ExhibitionVO>
{
    protected override string AssetPath => "Data/ExhibitionData";

    public ExhibitionData GetExhibitionData(int id)
    {
        return Array.Find(base.data.exhibition, e => e.id == id);
    }
}

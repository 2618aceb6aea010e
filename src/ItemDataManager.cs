using System;

public class ItemDataManager : DataManagerBase<ItemDataManager, ItemVO>
{
    protected override string AssetPath => "Data/ItemData";

    public ItemData GetItemData(int id)
    {
        return Array.Find(base.data.item, i => i.id == id);
    }
}

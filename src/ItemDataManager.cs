using System;
using System.Collections.Generic;

public class ItemDataManager : DataManagerBase<ItemDataManager, ItemVO>
{
    protected override string AssetPath => "Data/ItemData";

    public ItemData GetItemData(int id)
    {
        return Array.Find(base.data.item, i => i.id == id);
    }

    /// <summary>
    /// 某星级的道具，每次给一个新列表
    /// </summary>
    public List<ItemData> GetItemDataListByStar(int star)
    {
        return new List<ItemData>(Array.FindAll(base.data.item, i => i.star == star));
    }
}

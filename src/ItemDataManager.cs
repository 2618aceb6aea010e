/*
 * Reads item rows. By id it returns the first match, or null when none matches. By star it
 * collects every match in table order into a new list, which is empty when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDataManager : DataManagerBase<ItemDataManager, ItemVO>
{
	protected override string AssetPath => "Data/ItemData";

	public ItemData GetItemData(int id)
	{
		for (int i = 0; i < base.data.item.Length; i++)
		{
			if (base.data.item[i].id == id)
			{
				return base.data.item[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 某星级的道具，每次给一个新列表
	/// </summary>
	public List<ItemData> GetItemDataListByStar(int star)
	{
		List<ItemData> list = new List<ItemData>();
		for (int i = 0; i < base.data.item.Length; i++)
		{
			if (base.data.item[i].star == star)
			{
				list.Add(base.data.item[i]);
			}
		}
		return list;
	}
}

using System;
using UnityEngine;

using vo;

[Serializable]
public class ItemVO : ScriptableObject
{
    /// <summary>
    /// Serialized rows of the item table held by this asset.
    /// </summary>
    public ItemData[] item;
}

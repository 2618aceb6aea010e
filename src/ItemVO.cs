/*
 * Asset holding the item rows as an array of ItemData.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemVO : ScriptableObject
{
    public ItemData[] item;
}

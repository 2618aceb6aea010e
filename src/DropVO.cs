/*
 * Asset holding an array of drop rows, each an id and text.
 */
using System;
using UnityEngine;

[Serializable]
public class DropVO : ScriptableObject
{
    public DropData[] drop;
}

[Serializable]
public class DropData
{
    public int id;
    public string txt;
}

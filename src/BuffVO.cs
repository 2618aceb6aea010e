/*
 * Asset holding an array of buff rows: an id, text and two float values.
 */
using System;
using UnityEngine;

[Serializable]
public class BuffVO : ScriptableObject
{
    public BuffData[] buff;
}

[Serializable]
public class BuffData
{
    public int id;
    public string txt;
    public float rand;
    public float rewardCoefficient;
}

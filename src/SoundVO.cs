/*
 * Asset of sound rows, each with an integer id, a txt note and a sound string.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundVO : ScriptableObject
{
    public SoundData[] sound;
}

[Serializable]
public class SoundData
{
    public int id;
    public string txt; // 注释
    public string sound;
}

/*
 * Asset holding configuration rows, each with an integer id, a txt note and a configure string.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigureVO : ScriptableObject
{
    public ConfigureData[] configure;
}

[Serializable]
public class ConfigureData
{
    public int id;
    public string txt; // 注释
    public string configure;
}

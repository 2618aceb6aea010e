/*
 * Asset of model rows, each with an integer id, a txt note, a model string, a bundleName and a
 * resName.
 */
using System;
using UnityEngine;

[Serializable]
public class ModelVO : ScriptableObject
{
    public ModelData[] model;
}

[Serializable]
public class ModelData
{
    public int id;
    public string txt; // 注释
    public string model;
    public string bundleName;
    public string resName;
}

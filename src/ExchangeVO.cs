/*
 * Unity asset that wraps an array of ExchangeData records so they serialize together.
 */
using System;
using UnityEngine;

[Serializable]
public class ExchangeVO : ScriptableObject
{
    public ExchangeData[] exchange;
}

/*
 * Serializable pair of integers named num and value.
 */
using System;
using UnityEngine;

[Serializable]
public class NumWeight {
    public NumWeight() {
    }

    public int num;
    public int value;
}

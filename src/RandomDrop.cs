/*
 * Serializable record of four integers named sn, min, max and value.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomDrop {
    public RandomDrop() {
    }

    public int sn;
    public int min;
    public int max;
    public int value;
}

/*
 * Serializable record holding three integers named sn, min and max.
 */
using System;
using UnityEngine;

[Serializable]
public class Absolute {
    public Absolute() {
    }

    public int sn;
    public int min;
    public int max;
}

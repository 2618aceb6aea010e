/*
 * One map area: id, centre, z bounds and neighbour ids, where -1 means no neighbour.
 */
using System;
using UnityEngine;

[Serializable]
public class MapInfo
{
    public int id;
    public Vector2 center;
    public float top;
    public float bottom;

    public int upId = -1;
    public int downId = -1;
    public int leftId = -1;
    public int rightId = -1;
}

/*
 * Holds per-touch positions, phase and indices, giving each instance an id from a shared counter.
 */
using UnityEngine;

public class TouchData {

    public static int num;
    public int id;
    public Vector3 pos;
    public Vector2 rawPos;
    public Vector3 lastPos;
    public TouchPhase phase;
    public int startIndex;
    public int nowIndex;

    public TouchData()
    {
        num++;
        id = num;
        // Once the counter passes 1000000, it resets to zero, so the next instance gets id 1
        // again.
        if (num>1000000)
        {
            num = 0;
        }
    }

}

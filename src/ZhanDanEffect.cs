/*
 * ShowEnd removes this effect's GameObject at the end of the frame.
 */
using UnityEngine;

public class ZhanDanEffect : MonoBehaviour
{
    public void ShowEnd()
    {
        Destroy(gameObject);
    }

}

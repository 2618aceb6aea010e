using UnityEngine;

/// <summary>
/// 展台上的解锁标签；gob_lock 只在当前待解锁的展台上显示
/// </summary>
public class UnlockBoothTag : MonoBehaviour
{
    public GameObject gob_lock;
}

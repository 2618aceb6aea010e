/*
 * Spinning wheel panel: Open starts a six-second rotation whose stop angle comes from the index,
 * and on completion runs the callback and hides the panel.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ZhuanpanUI : MonoBehaviour
{
    [SerializeField] Transform wheel;

    [SerializeField] AnimationCurve curve;//动画曲线

    public void Open(int id, Action onComplete)
    {
        WheelRun(id, onComplete);
        gameObject.SetActive(true);
    }

    void WheelRun(int index, Action onComplete)
    {
        wheel.rotation = Quaternion.Euler(0, 0, 0);

        // The target is -3285 + 45 * index degrees, plus a whole-degree jitter from -10 to 9.
        // Index 2 gives -3195, about nine clockwise turns ending at 45 degrees; FastBeyond360
        // keeps the full turns instead of taking the shortest path.
        wheel.DORotate(new Vector3(0, 0, -45 * 73 + 45f * index + UnityEngine.Random.Range(-10, 10)), 6, RotateMode.FastBeyond360)
            .SetEase(curve)
            .OnComplete(() =>
            {
                onComplete?.Invoke();
                this.gameObject.SetActive(false);
            });
    }
}

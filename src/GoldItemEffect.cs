/*
 * Coin reward animation: the coin grows to double size over 1 s, shakes for 0.3 s, swaps the coin
 * for the effect and flies to endPos in 1 s, then destroys itself and calls back.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class GoldItemEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject gold;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    private GameObject gob_bg;
    [SerializeField]
    private AnimationCurve curve;
    void Start()
    {
        
    }

    public void Move(Vector3 endPos, Action callback = null)
    {
        gob_bg.SetActive(true);
        transform.DOScale(new Vector3(2,2,2), 1).SetEase(curve).OnComplete(() =>
        {
            transform.DOShakePosition(0.3f, 1f, 10, 90, false, true).OnComplete(() =>
            {
                gold.SetActive(false);
                effect.SetActive(true);
                transform.DOMove(endPos, 1f).OnComplete(() =>
                {
                    gob_bg.SetActive(false);

                    // Destroy takes effect at the end of the frame, so the callback below still
                    // runs.
                    Destroy(gameObject);
                    if (callback != null)
                    {
                        callback();
                    }
                });
            });
        });
    }

    void Update()
    {
        
    }
}

/*
 * A ground coin that bobs endlessly along z after SetPosition. Collect stops the bob, reparents
 * the coin beside the coin target, slides it there in half a second and then hands it to the
 * callback.
 */
using DG.Tweening;
using UnityEngine;

public class Coin : MonoBehaviour
{
    private Tween tween;
    [SerializeField]
    public int GoldNum { get; set; }

    // Use this for initialization
    private void Start()
    {
        gameObject.tag = "coin";
    }

    //设置金币位置
    public void SetPosition(Vector3 position)
    {
        transform.position = position;
        tween = transform.DOMoveZ(transform.position.z + 0.2f, 1).SetLoops(int.MaxValue, LoopType.Yoyo);
    }

    //收集
    public void Collect(System.Action<Coin> callback)
    {
        tween.Kill(false);
        // Sharing the target's parent makes the target's localPosition a valid destination.
        transform.SetParent(CoinManager.Instance.coinTarget.parent);
        transform.DOLocalMove(CoinManager.Instance.coinTarget.localPosition, 0.5f).OnComplete(() =>
        {
            callback.Invoke(this);
        });
    }
}

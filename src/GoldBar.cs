using UnityEngine;
using UnityEngine.UI;

public class GoldBar : MonoBehaviour
{
    [SerializeField] private Text goldText;
    [SerializeField] private Animator ani;

    private void Start()
    {
        MainGame.Instance.OnGoldAdd += AddGold;
        MainGame.Instance.OnGoldChange += OnGoldChanged;
        // Collectable gold also refreshes the text, because the shown total includes
        // CollectGoldNum.
        SingleTonBase<CoinManager>.Instance.OnCollectGoldAdd += AddGold;
        SingleTonBase<CoinManager>.Instance.OnCollectGoldAdd += OnGoldChanged;
        OnGoldChanged();
    }

    private void AddGold()
    {
        ani.SetTrigger("DoScale");
    }

    private void OnGoldChanged()
    {
        goldText.text = (MainGame.Instance.Gold + SingleTonBase<CoinManager>.Instance.CollectGoldNum).ToString();
    }
    
    void Update ()
	{
	 
	}
}

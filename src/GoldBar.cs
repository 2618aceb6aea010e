/*
 * Shows gold as MainGame.Gold plus CoinManager.CollectGoldNum and fires the DoScale trigger on
 * additions. An addition to the collected coin total both animates the bar and refreshes its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldBar : MonoBehaviour
{
    [SerializeField] private Text goldText;
    [SerializeField] private Animator ani;
    private CoinManager coinManager;

    private void Start()
    {
        MainGame.Instance.OnGoldAdd += AddGold;
        MainGame.Instance.OnGoldChange += OnGoldChanged;
        coinManager = SingleTonBase<CoinManager>.Instance;
        coinManager.OnCollectGoldAdd += AddGold;
        coinManager.OnCollectGoldAdd += OnGoldChanged;
        OnGoldChanged();
    }

    private void OnDestroy()
    {
        MainGame.Instance.OnGoldAdd -= AddGold;
        MainGame.Instance.OnGoldChange -= OnGoldChanged;
        // The coin manager may already be gone with the scene; asking for its Instance would make a new one.
        if (coinManager)
        {
            coinManager.OnCollectGoldAdd -= AddGold;
            coinManager.OnCollectGoldAdd -= OnGoldChanged;
        }
    }

    private void AddGold()
    {
        ani.SetTrigger("DoScale");
    }

    private void OnGoldChanged()
    {
        // Uncollected coins are included, matching the total that BoothProgressUI checks costs
        // against.
        goldText.text = (MainGame.Instance.Gold + SingleTonBase<CoinManager>.Instance.CollectGoldNum).ToString();
    }
    
    void Update ()
	{
	 
	}
}

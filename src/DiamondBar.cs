/*
 * Keeps a text showing MainGame's diamond count and fires the DoScale animator trigger when
 * diamonds are added; it subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondBar : MonoBehaviour
{
    [SerializeField] private Text goldText;
    [SerializeField] private Animator ani;
    private void Start()
    {
        MainGame.Instance.OnDiamondAdd += AddDiamond;
        MainGame.Instance.OnDiamondChanged += OnDiamondChanged;
        // Fills the text right away instead of waiting for the first event.
        OnDiamondChanged();
    }

    private void OnDestroy()
    {
        MainGame.Instance.OnDiamondAdd -= AddDiamond;
        MainGame.Instance.OnDiamondChanged -= OnDiamondChanged;
    }

    private void AddDiamond()
    {
        ani.SetTrigger("DoScale");
    }

    private void OnDiamondChanged()
    {
        goldText.text = MainGame.Instance.Diamond.ToString();
    }
    
    private void Update () {
	}
}

/*
 * A popup whose button asks for a rewarded ad of the ADDSTRENGTH type and closes the window once
 * the ad completion callback arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddGoldUI : UIBaseView
{
    [SerializeField]
    private Button adBtn;

    [SerializeField]
    private GameObject gob_tips;

    protected override void Start()
    {
        base.Start();
        adBtn.AddListener(ConfirmPlayAd, "Audio/tongyongdianji");
    }

    public override void Open()
    {
        base.Open();
        // Each opening resets the button to the grey material and makes it non-interactive, and
        // shows the tips object.
        adBtn.image.material = UIWindowManager.Instance.gray;
        adBtn.interactable = false;
        gob_tips.SetActive(true);
    }

    private void ConfirmPlayAd()
    {
        UnionPlatformSDK.Instance.LoadRewardAd(UnionAdType.ADDSTRENGTH, AdComplete, 1, true);
    }

    private void AdComplete(UnionAdType adType, int ad)
    {
        Close();
    }
}

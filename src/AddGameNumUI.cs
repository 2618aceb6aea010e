/*
 * Shows a dialog with a limited number of uses. Open records a completion callback and an ad type,
 * writes the remaining/limit count, and enables the ad button only while uses remain. Pressing the
 * button requests a reward ad; when the ad finishes, the callback runs and the window closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AddGameNumUI : UIBaseView
{
    [SerializeField]
    private Button adBtn;
    [SerializeField]
    private Text limmit;
    [SerializeField]
    private GameObject gob_tips;

    private Action adPlayComplete;
    private int adType;

    protected override void Start()
    {
        base.Start();
        adBtn.AddListener(ConfirmPlayAd, "Audio/tongyongdianji");
    }

    public void Open(Action adPlayComplete, int leftNum, int limmitNum, int adType)
    {
        this.adPlayComplete = adPlayComplete;

        // For leftNum 2 and limmitNum 5 the label reads "(2/5)".
        limmit.text = "(" + leftNum + "/" + limmitNum + ")";

        if(leftNum <= 0)
        {
            adBtn.image.material = SingleTonBase<UIWindowManager>.Instance.gray;
            adBtn.interactable = false;
            gob_tips.SetActive(true);
        }
        else
        {
            adBtn.interactable = true;
            adBtn.image.material = null;
            gob_tips.SetActive(false);
        }

        this.adType = adType;
        this.Open();
    }

    private void ConfirmPlayAd()
    {
        //看广告并领取奖励
        if(adType == 1)
        {
            // Type 1 plays the IDENTIFYBET ad; any other value, including 0, plays ADDSTRENGTH.
            SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.IDENTIFYBET, AdComplete);
        }
        else
        {
            SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.ADDSTRENGTH, AdComplete);
        }
    }

    private void AdComplete(UnionAdType adType, int ad)
    {
        adPlayComplete?.Invoke();
        Close();
    }
}

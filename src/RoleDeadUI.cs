/*
 * A death dialog. Open stores a cancel callback, an ad callback and the ad type, then shows the
 * window with its panel hidden for one second. The close button runs cancel. Finishing the reward
 * ad instead hides the window through base.Close and runs adPlayComplete, so cancel is skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleDeadUI : UIBaseView
{
    [SerializeField]
    private GameObject gob_panel;
    [SerializeField]
    private Button adBtn;

    Action cancel;
    Action adPlayComplete;
    // 广告类型
    int adType;

    protected override void Start()
    {
        base.Start();

        adBtn.AddListener(AdBtnClick, "Audio/tongyongdianji");
        adBtn.gameObject.SetActive(MainGame.Instance.IsOpenBtn);
    }

    /// <param name="cancel">点击空白出关闭回调</param>
    /// <param name="adPlayComplete">广告完成回调</param>
    public void Open(Action cancel, Action adPlayComplete, int adType)
    {
        this.cancel = cancel;
        this.adPlayComplete = adPlayComplete;
        this.adType = adType;
        Open();
    }

    protected override void Close()
    {
        base.Close();
        cancel?.Invoke();
    }

    public override void Open()
    {
        // base.Open must come first: it activates the GameObject, and a coroutine cannot start on
        // an inactive one.
        base.Open();
        StartCoroutine(OpenPanel());
    }

    private IEnumerator OpenPanel()
    {
        gob_panel.SetActive(false);

        yield return new WaitForSeconds(1f);

        gob_panel.SetActive(true);
    }

    private void AdBtnClick()
    {
        if(adType == 1)
        {
            // Type 1 plays IDENTIFYBET and any other value plays ADDSTRENGTH, as in AddGameNumUI.
            SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.IDENTIFYBET, OnAdComplete);
        }
        else
        {
            SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.ADDSTRENGTH, OnAdComplete);
        }
    }

    private void OnAdComplete(UnionAdType adType, int ad)
    {
        base.Close();
        adPlayComplete?.Invoke();
    }
}

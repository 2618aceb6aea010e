/*
 * Shows a reward result. Open sets the gold text and a formatted description, stores two
 * callbacks, and enables the multiplied-claim button only for positive gold. The confirm button
 * runs confirm and closes. The other button plays a reward ad, and its completion runs
 * duobeiLingqu and closes, so each path fires only one of the two callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameAwardUI : UIBaseView
{
    Action confirm;
    Action duobeiLingqu;

    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private Button btnDuobeiLingqu;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text desText;

    private int adType;     //广告类型

    protected override void Start()
    {
        base.Start();
        btnConfirm.AddListener(OnConfirmBtnClick, "Audio/UI_lingjiang");
        btnDuobeiLingqu.AddListener(OnDuobeilingquClick, "Audio/UI_lingjiang");
        // Visibility is set once here from IsOpenBtn, not on each Open.
        btnDuobeiLingqu.gameObject.SetActive(MainGame.Instance.IsOpenBtn);
    }

    public void Open(int gold, Action confirm, Action duobeiLingqu, int adType)
    {
        SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_1_over", 1f);

        this.confirm = confirm;
        this.duobeiLingqu = duobeiLingqu;


        this.coinText.text = gold.ToString();
        // The description receives gold times the integer in config 43: gold 50 with "3" gives
        // 150. int.Parse throws if that entry is not an integer.
        this.desText.text = string.Format(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1822), gold * int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(43).configure));
        if (gold > 0)
        {
            btnDuobeiLingqu.interactable = true;
            btnDuobeiLingqu.image.material = null;
        }
        else
        {
            btnDuobeiLingqu.interactable = false;
            btnDuobeiLingqu.image.material = SingleTonBase<UIWindowManager>.Instance.gray;
        }

        this.adType = adType;

        Open();
    }

    private void OnConfirmBtnClick()
    {
        confirm?.Invoke();
        Close();
    }

    /// <summary>
    /// As in AddGameNumUI, type 1 plays the IDENTIFYBET ad and any other type the ADDSTRENGTH ad.
    /// </summary>
    private void OnDuobeilingquClick()
    {
        if(adType == 1)
        {
            SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.IDENTIFYBET, OnAdComplete);
        }
        else
        {
            SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.ADDSTRENGTH, OnAdComplete);
        }
    }

    private void OnAdComplete(UnionAdType adType, int ad)
    {
        duobeiLingqu?.Invoke();
        Close();
    }
}

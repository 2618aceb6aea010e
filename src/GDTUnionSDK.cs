/*
 * Keeps two reward-video slots preloaded and shows whichever one has a cached video, then runs the
 * caller's completion action once that ad closes or fails. Ads come from
 * GDTNativeAdManager.LoadRewardVideoAd, with one nested listener per slot. On onVideoCached the
 * listener marks its slot cached. On close or error it runs and clears mOnVideoComplete, reports
 * to analytics, disposes the slot and requests a fresh ad for it. showType records which slot was
 * shown last and steers the parameterless LoadGDTRewardAd to the other slot, and the component
 * survives scene loads so the slots and the pending action persist.
 */
using System;
using UnityEngine;

public class GDTUnionSDK : SingleTonBase<GDTUnionSDK>
{
    public GDTRewardVideoAd rewardADOne;

    public GDTRewardVideoAd rewardADTwo;

    public UnifiedInterstitialAD interstitialAD;

    /// <summary>
    /// 0 means no cached ad was found on the last show attempt, 1 means slot one was shown and 2
    /// means slot two. Only ShowGDTRewardAd sets it; the slot choice and onError read it.
    /// </summary>
    int showType = 0;

    private GDTUnionType mCurGDTUnionType;

    /// <summary>
    /// Holds the pending completion action. It is stored only after a show has started, and the
    /// listeners clear it before calling it.
    /// </summary>
    public Action mOnVideoComplete;

    protected override void Awake()
    {
        base.Awake();
        // Keeps this object, and with it both ad slots and the pending action, alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Example: after slot one was shown, showType is 1, so this targets slot two; for 0 or 2 it
    /// targets slot one.
    /// </summary>
    public void LoadGDTRewardAd(Action onComplete = null)
    {
        if (showType == 1)
        {
            LoadGDTRewardAd(GDTUnionType.GDTUnionTwo, onComplete);
        }
        else
        {
            LoadGDTRewardAd(GDTUnionType.GDTUnionOne, onComplete);
        }
    }

    /// <summary>
    /// Without a callback this is a preload, and it does nothing if the slot already holds a cached
    /// ad. With a callback it first tries to show any cached ad in either slot; on success it
    /// stores the callback and requested slot and returns without loading. Otherwise a new ad
    /// replaces the slot's reference. In that case, including a callback request with nothing
    /// cached, the callback is not stored and does not run for this request.
    /// </summary>
    public void LoadGDTRewardAd(GDTUnionType unionType, Action onComplete = null)
    {
        if (onComplete == null)
        {
            if (unionType == GDTUnionType.GDTUnionOne && rewardADOne != null && rewardADOne.isCache)
            {
                return;
            }
            else if (unionType == GDTUnionType.GDTUnionTwo && rewardADTwo != null && rewardADTwo.isCache)
            {
                return;
            }
        }

        if (onComplete != null && ShowGDTRewardAd())
        {
            mCurGDTUnionType = unionType;
            mOnVideoComplete = onComplete;
            return;
        }

        // A value outside the two cases matches neither switch, so no ad is requested.
        string codeId = "";
        switch (unionType)
        {
            case GDTUnionType.GDTUnionOne:
                codeId = "YOUR_GDT_REWARD_CODE_ID_ONE";
                break;
            case GDTUnionType.GDTUnionTwo:
                codeId = "YOUR_GDT_REWARD_CODE_ID_TWO";
                break;
        }

        switch (unionType)
        {
            case GDTUnionType.GDTUnionOne:
                rewardADOne = GDTNativeAdManager.LoadRewardVideoAd(codeId, new GDTRewardVideoAdListener(this, unionType));
                break;
            case GDTUnionType.GDTUnionTwo:
                rewardADTwo = GDTNativeAdManager.LoadRewardVideoAd(codeId, new GDTRewardVideoAdListener(this, unionType));
                break;
        }
    }

    /// <summary>
    /// True when at least one slot has a cached video; it does not check whether that ad has
    /// already been shown.
    /// </summary>
    public bool AdPrepared
    {
        get
        {
            return (rewardADOne != null && rewardADOne.isCache) || (rewardADTwo != null && rewardADTwo.isCache);
        }
    }

    /// <summary>
    /// Slot one wins when both slots are cached. showType is overwritten on every call, including
    /// to 0 when neither slot is ready, so a failed attempt also sends the next parameterless load
    /// to slot one.
    /// </summary>
    bool ShowGDTRewardAd()
    {
        bool flag = false;
        if (rewardADOne != null && rewardADOne.isCache)
        {
            showType = 1;
            flag = true;
            rewardADOne.ShowRewardVideoAd();
        }
        else if (rewardADTwo != null && rewardADTwo.isCache)
        {
            showType = 2;
            flag = true;
            rewardADTwo.ShowRewardVideoAd();
        }
        else
        {
            showType = 0;
        }
        return flag;
    }

    void DisposeGDTAds()
    {
        if (interstitialAD != null)
        {
            interstitialAD.Dispose();
            interstitialAD = null;
        }
    }

    /// <summary>
    /// Nulling the reference lets the next LoadGDTRewardAd for this slot pass the cache check and
    /// request a new ad.
    /// </summary>
    public void DisposeGDTRewardAds(GDTUnionType unionType)
    {
        switch (unionType)
        {
            case GDTUnionType.GDTUnionOne:
                if (rewardADOne != null)
                {
                    rewardADOne.Dispose();
                    rewardADOne = null;
                }
                break;
            case GDTUnionType.GDTUnionTwo:
                if (rewardADTwo != null)
                {
                    rewardADTwo.Dispose();
                    rewardADTwo = null;
                }
                break;
        }
    }

    /// <summary>
    /// One instance per slot, created with its slot type, so close, error and cache events act only
    /// on that slot's field.
    /// </summary>
    private class GDTRewardVideoAdListener : IGDTRewardVideoAdListener
    {

        GDTUnionSDK sdk;
        GDTUnionType unionType;

        public GDTRewardVideoAdListener(GDTUnionSDK sdk, GDTUnionType unionType)
        {
            this.sdk = sdk;
            this.unionType = unionType;
        }

        public void onADClick()
        {
        }

        /// <summary>
        /// The callback is cleared before it runs, so it runs at most once and may store the next
        /// one. After that, the slot is dropped and preloaded again.
        /// </summary>
        public void onADClose()
        {
            if (sdk.mOnVideoComplete != null)
            {
                Action onComplete = sdk.mOnVideoComplete;
                sdk.mOnVideoComplete = null;
                onComplete();
            }
            sdk.SetGDTUnionAdPoint();
            sdk.DisposeGDTRewardAds(unionType);
            // This runs after DisposeGDTRewardAds has nulled the slot, so the cache check cannot
            // return early and a replacement ad is requested.
            sdk.LoadGDTRewardAd(unionType);
        }

        public void onADExpose()
        {
        }

        public void onADLoad()
        {
        }

        public void onADShow()
        {
        }

        /// <summary>
        /// Failure follows the same path as closing, so a callback waiting on this slot's shown ad
        /// still runs.
        /// </summary>
        public void onError(int code, string message)
        {
            // The callback runs only when showType equals this slot's enum value plus one;
            // otherwise the pending callback stays stored for a later event.
            if (sdk.mOnVideoComplete != null && sdk.showType == (int)unionType + 1)
            {
                Action onComplete = sdk.mOnVideoComplete;
                sdk.mOnVideoComplete = null;
                onComplete();
            }
            sdk.SetGDTUnionAdPoint();
            sdk.DisposeGDTRewardAds(unionType);
            sdk.LoadGDTRewardAd(unionType);
        }

        public void onReward()
        {
        }

        public void onVideoCached()
        {
            // The flag goes on whatever object the slot field holds when this event arrives.
            switch (unionType)
            {
                case GDTUnionType.GDTUnionOne:
                    sdk.rewardADOne.isCache = true;
                    break;
                case GDTUnionType.GDTUnionTwo:
                    sdk.rewardADTwo.isCache = true;
                    break;
            }
        }

        public void onVideoComplete()
        {
        }
    }

    /// <summary>
    /// Only onADReceive acts here: it attaches a media listener whose methods all do nothing.
    /// </summary>
    private class GDTUnifiedInterstitialAdListener : IGDTUnifiedInterstitialAdListener
    {
        GDTUnionSDK sdk;

        public GDTUnifiedInterstitialAdListener(GDTUnionSDK sdk)
        {
            this.sdk = sdk;
        }

        public void onADClicked()
        {
        }

        public void onADClosed()
        {
        }

        public void onADExposure()
        {
        }

        public void onADLeftApplication()
        {
        }

        public void onADOpened()
        {
        }

        public void onADReceive()
        {
            // Reads sdk.interstitialAD when the callback fires, not the ad object that raised the
            // event.
            sdk.interstitialAD.SetMediaListener(new GDTUnifiedInterstitialMediaListener(sdk));
        }

        public void onNoAD(int code, string message)
        {
        }

        public void onVideoCached()
        {
        }
    }

    private class GDTUnifiedInterstitialMediaListener : IGDTUnifiedInterstitialMediaListener
    {
        GDTUnionSDK sdk;

        public GDTUnifiedInterstitialMediaListener(GDTUnionSDK sdk)
        {
            this.sdk = sdk;
        }

        public void onVideoComplete()
        {
        }

        public void onVideoError(int code, string message)
        {
        }

        public void onVideoInit()
        {
        }

        public void onVideoLoading()
        {
        }

        public void onVideoPageClose()
        {
        }

        public void onVideoPageOpen()
        {
        }

        public void onVideoPause()
        {
        }

        public void onVideoReady(long size)
        {
        }

        public void onVideoStart()
        {
        }
    }

    /// <summary>
    /// Called on every close and error before the slot is reloaded; it passes an empty string to
    /// the analytics call.
    /// </summary>
    public void SetGDTUnionAdPoint()
    {
        TalkingDataGameAnalyticsSDK.RewardAdPoint("");
    }
}

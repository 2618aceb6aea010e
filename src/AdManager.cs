/*
 * Keeps a buffer of preloaded rewarded video ads for each UnionAdType and plays them on request.
 * Init builds one AdPool per enum value, and each pool starts loading in its constructor. When the
 * SDK reports an ad cached, that load's listener moves it into the pool's queue, which also raises
 * AdInitComplete. PlayAd checks the game-wide ad cooldown, takes an ad from the matching pool and
 * calls back with true when the ad closes. Init must run before IsAdInitComplete or PlayAd,
 * because both read the pool dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

public class AdManager : SingleTonBase<AdManager>
{
    #region
    /// <summary>
    /// Keeps the manager's object alive across scene loads, so the pools and their queued ads
    /// persist.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this.gameObject);
    }

    private Dictionary<UnionAdType, AdPool> adPools;

    private float lastAdTime;
    //冷却时间
    private const float adTimeCoolDown = 30f;
    /// <summary>
    /// True once more than 30 seconds have passed since Init or since the last PlayAd that found a
    /// pool; with lastAdTime 10 it is false at 40 and true at 40.5.
    /// </summary>
    public bool AdCoolDown => Time.time - lastAdTime > adTimeCoolDown;


    /// <summary>
    /// Pool constructors read MainGame.Instance.AdInfo, ServerId and UUID, so these must be set
    /// before this runs.
    /// </summary>
    public void Init()
    {
        adPools = new Dictionary<UnionAdType, AdManager.AdPool>();
        foreach (UnionAdType e in Enum.GetValues(typeof(UnionAdType)))
        {
            adPools.Add(e, new AdPool(e));
        }
        lastAdTime = Time.time;
    }


    /// <summary>
    /// Raised each time any pool receives a cached ad, not only the first time, with the type that
    /// became playable.
    /// </summary>
    public System.Action<UnionAdType> AdInitComplete;

    public void AdLoadComplete(UnionAdType adType)
    {
        AdInitComplete?.Invoke(adType);
    }

    /// <summary>
    /// True only when the type has a pool that holds at least one cached ad.
    /// </summary>
    public bool IsAdInitComplete(UnionAdType adType)
    {
        return adPools.TryGetValue(adType, out AdPool pool) && pool.CouldPlay;
    }

    /// <summary>
    /// Reports false at once while MainGame's shared ad cooldown is running; otherwise onComplete
    /// gets true only when a shown ad closes.
    /// </summary>
    public void PlayAd(UnionAdType adType, System.Action<bool> onComplete)
    {

        if (!MainGame.Instance.IsUniversalAdCdEnd)
        {
            MessageShow.Instance.ShowMessage(2086);
            onComplete(false);
            return;
        }


        if (adPools.TryGetValue(adType, out AdPool pool))
        {
            // The cooldown clock starts when playback is requested, not when the ad closes.
            lastAdTime = Time.time;

            pool.PlayRwardAd(() =>
            {
                onComplete(true);
                TalkingDataGameAnalyticsSDK.RewardAdPoint(pool.RewardAdName);
            });

        }
        else
        {
            Debug.LogError("广告未初始化！");
        }
    }

    #endregion
    private void Update()
    {

    }

    /// <summary>
    /// Holds the cached rewarded ads for one ad type and requests more whenever fewer than
    /// preLoadNum are queued.
    /// </summary>
    class AdPool
    {
        AdNative adNative;
        AdNative AdNative { get { if (adNative == null) adNative = ByteDance.Union.SDK.CreateAdNative(); return adNative; } }
        Queue<RewardVideoAd> adQueue = new Queue<RewardVideoAd>();
        private UnionAdType adType;
        private string codeId;
        private string rewardAdName;
        private string mediaExtra;
        public string RewardAdName => rewardAdName;
        const int preLoadNum = 2;
        /// <summary>
        /// Picks the slot id, reward name and media extra for the type, then starts the first load;
        /// with ADDSTRENGTH, sn 1 and server id 5, mediaExtra is "1-1@5".
        /// </summary>
        public AdPool(UnionAdType adType, int sn = 1)
        {
            this.adType = adType;
            switch (adType)
            {
                case UnionAdType.ADDSTRENGTH:
                    codeId = MainGame.Instance.AdInfo._ADDSTRENGTH;
                    mediaExtra = "1-" + sn + "@" + MainGame.Instance.ServerId;
                    rewardAdName = "加金币";
                    break;
                case UnionAdType.IDENTIFYBET:
                    codeId = MainGame.Instance.AdInfo._IDENTIFYBET;
                    mediaExtra = "2-" + sn + "@" + MainGame.Instance.ServerId;
                    rewardAdName = "加钻石";
                    break;
                case UnionAdType.MAPTREASURE:
                    codeId = MainGame.Instance.AdInfo._MAPTREASURE;
                    mediaExtra = "3-" + sn + "@" + MainGame.Instance.ServerId;
                    rewardAdName = "大巴车";

                    break;
            }
            LoadRewardAd();
        }
        /// <summary>
        /// Notifies the manager, then loads again while the queue holds fewer than two, so a new
        /// pool goes 0 → load, 1 → load, 2 → stop.
        /// </summary>
        public void AddRewardAd(RewardVideoAd ad)
        {
            adQueue.Enqueue(ad);
            AdManager.Instance.AdLoadComplete(adType);
            if (adQueue.Count < preLoadNum)
            {
                LoadRewardAd();
            }
        }

        public bool CouldPlay => adQueue.Count > 0;

        /// <summary>
        /// Does nothing on an empty queue. Listeners are attached before the ad is shown, so the
        /// close callback is in place when it fires, and a refill load follows.
        /// </summary>
        public void PlayRwardAd(Action onAdClose)
        {
            if (adQueue.Count > 0)
            {
                RewardVideoAd ad = adQueue.Dequeue();
                ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(onAdClose));
                ad.SetDownloadListener(new AppDownloadListener());
                ad.ShowRewardVideoAd();
                if (adQueue.Count < preLoadNum)
                {
                    LoadRewardAd();
                }
            }
        }

        /// <summary>
        /// Asks for one vertical rewarded ad sized to the current screen, worth one reward and
        /// tagged with the player UUID and media extra. A new listener per request keeps each
        /// load's ad apart.
        /// </summary>
        private void LoadRewardAd()
        {
            AdSlot adSlot = new AdSlot.Builder()
            .SetCodeId(codeId)
            .SetSupportDeepLink(true)
            .SetImageAcceptedSize(Screen.width, Screen.height)
            .SetRewardName(rewardAdName)
            .SetRewardAmount(1)
            .SetUserID(MainGame.Instance.UUID)
            .SetMediaExtra(mediaExtra)
            .SetOrientation(AdOrientation.Vertical)
            .Build();
            AdNative.LoadRewardVideoAd(adSlot, new RewardVideoAdListener(this));
        }

        /// <summary>
        /// The ad received in OnRewardVideoAdLoad is held here until OnRewardVideoCached hands it
        /// to the pool.
        /// </summary>
        private sealed class RewardVideoAdListener : IRewardVideoAdListener
        {
            private readonly AdPool unionSDK; RewardVideoAd ad;

            public RewardVideoAdListener(AdPool unionSDK)
            {
                this.unionSDK = unionSDK;
            }

            /// <summary>
            /// A failed load is logged and another load is started at once.
            /// </summary>
            public void OnError(int code, string message)
            {
                DebugUtil.LogError("OnRewardError: " + message);
                unionSDK.LoadRewardAd();
            }
            public void OnRewardVideoAdLoad(RewardVideoAd ad)
            {
                DebugUtil.Log("OnRewardVideoAdLoad");
                this.ad = ad;
            }

            public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
            {
            }

            public void OnRewardVideoCached()
            {
                DebugUtil.Log("OnRewardVideoCached");
                unionSDK.AddRewardAd(ad);
            }
        }

        private sealed class AppDownloadListener : IAppDownloadListener
        {
            public void OnIdle()
            {

            }

            public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
            {
                DebugUtil.Log("下载中，点击下载区域暂停");
            }

            public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
            {
                DebugUtil.Log("下载暂停，点击下载区域继续");
            }

            public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
            {
                DebugUtil.LogError("下载失败，点击下载区域重新下载");
            }

            public void OnDownloadFinished(long totalBytes, string fileName, string appName)
            {
                DebugUtil.Log("下载完成，点击下载区域重新下载");
            }

            public void OnInstalled(string fileName, string appName)
            {
                DebugUtil.Log("安装完成，点击下载区域打开");
            }
        }

        /// <summary>
        /// Pauses background music while the ad shows and resumes it on close before running the
        /// pool's callback; OnRewardVerify only logs.
        /// </summary>
        private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
        {
            private Action onComplete;

            public RewardAdInteractionListener(Action onComplete)
            {
                this.onComplete = onComplete;
            }
            public void OnAdShow()
            {
                DebugUtil.Log("rewardVideoAd show");
                AudioController.Instance.BGMPause();
            }

            public void OnAdVideoBarClick()
            {
                DebugUtil.Log("rewardVideoAd bar click");
            }

            public void OnAdClose()
            {
                DebugUtil.Log("rewardVideoAd close");
                AudioController.Instance.BGMReplay();
                onComplete?.Invoke();
            }

            public void OnVideoComplete()
            {
                DebugUtil.Log("rewardVideoAd complete");
            }

            public void OnVideoError()
            {
                DebugUtil.LogError("rewardVideoAd error");
                if (MessageShow.Instance)
                {
                    MessageShow.Instance.ShowMessage(1832);
                }
            }

            public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
            {
                DebugUtil.Log("verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName);
            }
        }
    }
}

/// <summary>
/// 错误封装
/// </summary>
public sealed class AdError : AndroidJavaObject
{
    /// <summary>
    /// The error code and message are read from this wrapped Java object, not from the base
    /// instance.
    /// </summary>
    readonly AndroidJavaObject error;

    public AdError(AndroidJavaObject error) : base("com.qq.e.comm.util.AdError")
    {
        this.error = error;
    }

    public int ErrorCode => error.Call<int>("getErrorCode");
    public string ErrorMsg => error.Call<string>("getErrorMsg");
}

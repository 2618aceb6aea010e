/*
 * Bridges managed code to a Java ad manager object through Unity's JNI wrappers.
 * GDTNativeAdManager fetches the current activity and the manager once and keeps them in static
 * fields. To create an ad, it wraps the caller's listener in an AndroidJavaProxy, asks the manager
 * for a reward-video or full-screen ad, and returns a C# wrapper whose load has already been
 * posted to the UI thread. Later load, show and destroy calls also go through the activity's
 * runOnUiThread. Java callbacks come back through the proxies, which hand each event to the
 * dispatcher's PostTask rather than calling the listener where they are invoked, so a load's
 * outcome reaches the caller only through the listener.
 */
using UnityEngine;

public static class GDTNativeAdManager
{
    /// <summary>
    /// Passed unchanged as the second argument of both create calls; nothing else in this class
    /// reads or alters it.
    /// </summary>
    private static string appId = "YOUR_GDT_APP_ID";
    /// <summary>
    /// Filled on the first lookup and reused by every later call, including those from the wrapper
    /// classes; nothing here refreshes it, so a later activity would not be picked up.
    /// </summary>
    private static AndroidJavaObject activity;
    private static AndroidJavaObject adManager;
    /// <summary>
    /// Reads UnityPlayer.currentActivity only when the cache is empty. It is internal so the ad
    /// wrappers below post their work to the same activity.
    /// </summary>
    internal static AndroidJavaObject GetActivity()
    {
        if (activity == null)
        {
            AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }

    /// <summary>
    /// Calls the Java class's static getManager once and keeps the result in the static field for
    /// all later ad creation.
    /// </summary>
    private static AndroidJavaObject GetAdManager()
    {
        if (adManager == null)
        {
            AndroidJavaClass managerCls = new AndroidJavaClass("com.mellanex.digger.GDTNativeAdManager");
            adManager = managerCls.CallStatic<AndroidJavaObject>("getManager");
        }
        return adManager;
    }
    /// <summary>
    /// The proxy must exist before createRewardVideoAD so the Java ad is built with it.
    /// LoadRewardVideoAd only posts loadAD to the UI thread, so the returned wrapper is not loaded
    /// yet when this method returns.
    /// </summary>
    public static GDTRewardVideoAd LoadRewardVideoAd(string codeId, IGDTRewardVideoAdListener listener)
    {
        RewardVideoADListener rADListener = new RewardVideoADListener(listener);
        AndroidJavaObject curActivity = GetActivity();
        AndroidJavaObject adManager = GetAdManager();
        AndroidJavaObject rad = adManager.Call<AndroidJavaObject>("createRewardVideoAD", curActivity, appId, codeId, rADListener);
        GDTRewardVideoAd rewardVideoAd = new GDTRewardVideoAd(rad);
        rewardVideoAd.LoadRewardVideoAd();
        return rewardVideoAd;
    }

    /// <summary>
    /// Same sequence as LoadRewardVideoAd, using createFullScreenAD and the interstitial proxy; the
    /// load is posted, not run, before the wrapper is returned.
    /// </summary>
    public static UnifiedInterstitialAD LoadFullScreenAd(string codeId, IGDTUnifiedInterstitialAdListener listener)
    {
        UnifiedInterstitialADListener uiADListener = new UnifiedInterstitialADListener(listener);
        AndroidJavaObject curActivity = GetActivity();
        AndroidJavaObject adManager = GetAdManager();
        AndroidJavaObject uad = adManager.Call<AndroidJavaObject>("createFullScreenAD", curActivity, appId, codeId, uiADListener);
        UnifiedInterstitialAD unifiedInterstitialAD = new UnifiedInterstitialAD(uad);
        unifiedInterstitialAD.LoadFullScreenAD();
        return unifiedInterstitialAD;
    }

    /// <summary>
    /// Both objects are fetched on the calling thread and captured by the runnable, so only the
    /// Java permission call itself runs on the UI thread.
    /// </summary>
    public static void CheckAndRequestPermission()
    {
        AndroidJavaObject curActivity = GetActivity();
        AndroidJavaObject adManager = GetAdManager();
        AndroidJavaRunnable runnable = () =>
        {
            adManager.Call("checkAndRequestPermission", curActivity);
        };
        activity.Call("runOnUiThread", runnable);
    }

    /// <summary>
    /// Sends the fixed argument 3 to the manager's setChannel on the UI thread; callers cannot pass
    /// another value.
    /// </summary>
    public static void SetChannel()
    {
        AndroidJavaObject curActivity = GetActivity();
        AndroidJavaObject adManager = GetAdManager();
        AndroidJavaRunnable runnable = () =>
        {
            adManager.Call("setChannel", 3);
        };
        activity.Call("runOnUiThread", runnable);
    }

    /// <summary>
    /// Implements the named Java listener interface. Java finds these methods by name, so each name
    /// and parameter list must keep matching that interface for its event to arrive. Every method
    /// forwards exactly one event through PostTask instead of calling the listener on the Java
    /// thread that raised it.
    /// </summary>
    private class RewardVideoADListener : AndroidJavaProxy
    {
        private readonly IGDTRewardVideoAdListener listener;
        public RewardVideoADListener(IGDTRewardVideoAdListener listener) : base("com.qq.e.ads.rewardvideo.RewardVideoADListener")
        {
            this.listener = listener;
        }

        public void onADClick()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onADClick();
            });
        }

        public void onADClose()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onADClose();
            });
        }
        public void onADExpose()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onADExpose();
            });
        }
        public void onADLoad()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onADLoad();
            });
        }
        public void onADShow()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onADShow();
            });
        }
        /// <summary>
        /// The AdError is built here, before posting, so the queued task only reads its code and
        /// message rather than the Java object.
        /// </summary>
        public void onError(AndroidJavaObject javaObject)
        {
            AdError error = new AdError(javaObject);
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onError(error.ErrorCode, error.ErrorMsg);
            });
        }
        public void onReward()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onReward();
            });
        }
        public void onVideoCached()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoCached();
            });
        }
        public void onVideoComplete()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoComplete();
            });
        }
    }

    /// <summary>
    /// Uses the same forwarding scheme as RewardVideoADListener for the interstitial interface;
    /// onNoAD converts its Java error the same way onError does.
    /// </summary>
    private class UnifiedInterstitialADListener : AndroidJavaProxy
    {
        private readonly IGDTUnifiedInterstitialAdListener listener;
        public UnifiedInterstitialADListener(IGDTUnifiedInterstitialAdListener listener) : base("com.qq.e.ads.interstitial2.UnifiedInterstitialADListener")
        {
            this.listener = listener;
        }
        public void onADReceive()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onADReceive(); });
        }
        public void onVideoCached()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onVideoCached(); });
        }
        public void onNoAD(AndroidJavaObject javaObject)
        {
            AdError error = new AdError(javaObject);
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onNoAD(error.ErrorCode, error.ErrorMsg); });
        }
        public void onADOpened()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onADOpened(); });
        }
        public void onADExposure()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onADExposure(); });
        }
        public void onADClicked()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onADClicked(); });
        }
        public void onADLeftApplication()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onADLeftApplication(); });
        }
        public void onADClosed()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => { listener.onADClosed(); });
        }
    } 
}

/// <summary>
/// Managed handle for one Java reward-video ad. isCache is never set in this class; outside code
/// sets it, and ShowRewardVideoAd does not consult it.
/// </summary>
public class GDTRewardVideoAd : System.IDisposable
{
    public bool isCache;
    private readonly AndroidJavaObject ad;
    internal GDTRewardVideoAd(AndroidJavaObject ad)
    {
        this.ad = ad;
    }

    public void Dispose()
    {

    }

    public void LoadRewardVideoAd()
    {
        AndroidJavaObject activityObj = GDTNativeAdManager.GetActivity();
        AndroidJavaRunnable runnable = () => {
            ad.Call("loadAD");
        };
        activityObj.Call("runOnUiThread", runnable);
    }

    /// <summary>
    /// A missing Java object counts as already shown, so ShowRewardVideoAd does nothing instead of
    /// calling into null.
    /// </summary>
    private bool HasShown()
    {
        if (ad == null)
        {
            return true;
        }
       return ad.Call<bool>("hasShown");
    }

    /// <summary>
    /// hasShown is checked synchronously on the calling thread while showAD is only posted, so two
    /// calls made before the first show runs can both queue a show.
    /// </summary>
    public void ShowRewardVideoAd()
    {
        if (!HasShown())
        {
            AndroidJavaObject activityObj = GDTNativeAdManager.GetActivity();
            AndroidJavaRunnable runnable = () =>
            {
                ad.Call("showAD", activityObj);
            };
            activityObj.Call("runOnUiThread", runnable);
        }
    }
}

/// <summary>
/// Managed handle for one Java full-screen ad. Dispose posts destroy, so the Java ad is released
/// asynchronously, and any later call on this handle posts work against the destroyed object.
/// </summary>
public class UnifiedInterstitialAD : System.IDisposable
{
    private readonly AndroidJavaObject ad;
    internal UnifiedInterstitialAD(AndroidJavaObject ad)
    {
        this.ad = ad;
    }

    public void Dispose()
    {
        Destroy();
    }

    public void LoadFullScreenAD()
    {
        AndroidJavaObject activityObj = GDTNativeAdManager.GetActivity();
        AndroidJavaRunnable runnable = () => {
            ad.Call("loadFullScreenAD");
        };
        activityObj.Call("runOnUiThread", runnable);
    }

    /// <summary>
    /// Unlike load, show and destroy, this Java call runs directly on the calling thread and is not
    /// posted.
    /// </summary>
    public void SetMediaListener(IGDTUnifiedInterstitialMediaListener listener)
    {
        UnifiedInterstitialMediaListener mediaListener = new UnifiedInterstitialMediaListener(listener);
        ad.Call("setMediaListener", mediaListener);
    }

    public void ShowFullScreenAD()
    {
        AndroidJavaObject activityObj = GDTNativeAdManager.GetActivity();
        AndroidJavaRunnable runnable = () => {
            ad.Call("showFullScreenAD", activityObj);
        };
        activityObj.Call("runOnUiThread", runnable);
    }

    private void Destroy()
    {
        AndroidJavaObject activityObj = GDTNativeAdManager.GetActivity();
        AndroidJavaRunnable runnable = () => {
            ad.Call("destroy");
        };
        activityObj.Call("runOnUiThread", runnable);
    }

    /// <summary>
    /// Proxy for the media listener interface. onVideoReady passes its long size through unchanged,
    /// and onVideoError converts its Java error into a code and message before posting.
    /// </summary>
    private class UnifiedInterstitialMediaListener : AndroidJavaProxy
    {
        private readonly IGDTUnifiedInterstitialMediaListener listener;
        public UnifiedInterstitialMediaListener(IGDTUnifiedInterstitialMediaListener listener) : base("com.qq.e.ads.interstitial2.UnifiedInterstitialMediaListener")
        {
            this.listener = listener;
        }
        public void onVideoComplete()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoComplete();
            });
        }
        public void onVideoError(AndroidJavaObject javaObject)
        {
            AdError error = new AdError(javaObject);
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoError(error.ErrorCode, error.ErrorMsg);
            });
        }
        public void onVideoInit()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoInit();
            });
        }
        public void onVideoLoading()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoLoading();
            });
        }
        public void onVideoPageClose()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoPageClose();
            });
        }
        public void onVideoPageOpen()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoPageOpen();
            });
        }
        public void onVideoPause()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoPause();
            });
        }
        public void onVideoReady(long size)
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoReady(size);
            });
        }
        public void onVideoStart()
        {
            ByteDance.Union.UnityDispatcher.PostTask(() => {
                listener.onVideoStart();
            });
        }
    }
}

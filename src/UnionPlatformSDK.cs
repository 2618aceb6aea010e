using System;
using System.Linq;

/// <summary>
/// 激励视频入口，广告由 AdManager 的广告池加载和播放
/// </summary>
public class UnionPlatformSDK : SingleTonBase<UnionPlatformSDK>
{
    /// <summary>
    /// 是否已有缓存好的广告
    /// </summary>
    public bool IsLoaded => Enum.GetValues<UnionAdType>().Any(AdManager.Instance.IsAdInitComplete);

    /// <summary>
    /// show 为 true 时播放 type 的激励视频，看完后回调 (type, rewardAmount)；广告池自己预加载
    /// </summary>
    public void LoadRewardAd(UnionAdType type, Action<UnionAdType, int> callback, int rewardAmount = 1, bool show = true)
    {
        if (show)
        {
            AdManager.Instance.PlayAd(type, watched =>
            {
                if (watched)
                {
                    callback?.Invoke(type, rewardAmount);
                }
            });
        }
    }

    /// <summary>
    /// 广告由 AdManager 的广告池持有，这里没有要释放的
    /// </summary>
    public void DisposeRewardAds(UnionAdType type, bool all)
    {
    }
}

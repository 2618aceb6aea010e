using System;

/// <summary>
/// Grant rewards in onReward rather than onVideoComplete: per its summary, the reward can fire
/// after a minimum watch time without the video finishing.
/// </summary>
public interface IGDTRewardVideoAdListener
{
    /// <summary>
    /// 激励视频广告加载成功
    /// </summary>
    void onADLoad();

    /// <summary>
    /// 激励视频广告素材缓存完成
    /// </summary>
    void onVideoCached();

    /// <summary>
    /// 激励视频广告素材展示
    /// </summary>
    void onADShow();

    /// <summary>
    /// 激励视频广告曝光回调
    /// </summary>
    void onADExpose();

    /// <summary>
    /// 激励视频触发激励（观看视频大于一定时长或者视频播放完毕）
    /// </summary>
    void onReward();

    /// <summary>
    /// 激励视频广告被点击
    /// </summary>
    void onADClick();

    /// <summary>
    /// 激励视频视频播放完毕
    /// </summary>
    void onVideoComplete();

    /// <summary>
    /// 激励视频广告被关闭
    /// </summary>
    void onADClose();

    /// <summary>
    /// 激励视频渲染失败
    /// </summary>
    void onError(int code, String message);
}

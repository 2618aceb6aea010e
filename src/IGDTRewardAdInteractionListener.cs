/// <summary>
/// Unlike IGDTRewardVideoAdListener, this has no load or cache callbacks, and its error carries
/// only a code.
/// </summary>
public interface IGDTRewardAdInteractionListener
{
    /// <summary>
    /// 激励视频广告加载失败
    /// </summary>
    void OnAdError(int code);

    /// <summary>
    /// 激励视频广告素材展示
    /// </summary>
    void OnADShow();

    /// <summary>
    /// 激励视频广告曝光回调
    /// </summary>
    void OnADExpose();

    /// <summary>
    /// 激励视频触发激励（观看视频大于一定时长或者视频播放完毕）
    /// </summary>
    void OnReward();

    /// <summary>
    /// 激励视频广告被点击
    /// </summary>
    void OnADClick();

    /// <summary>
    /// 激励视频视频播放完毕
    /// </summary>
    void OnVideoComplete();

    /// <summary>
    /// 激励视频广告被关闭
    /// </summary>
    void OnADClose();

}

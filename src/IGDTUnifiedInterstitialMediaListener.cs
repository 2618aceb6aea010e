using System;

/// <summary>
/// onVideoReady gives the size in bytes as a long, so values beyond int's 2,147,483,647 need no
/// cast; onVideoError supplies both a code and a message.
/// </summary>
public interface IGDTUnifiedInterstitialMediaListener
{
    /// <summary>
    /// 视频初始化回调
    /// </summary>
    void onVideoInit();

    /// <summary>
    /// 视频加载回调
    /// </summary>
    void onVideoLoading();

    /// <summary>
    /// 视频加载完成回调,返回视频数据大小, 单位：byte
    /// </summary>
    /// <param name="size"></param>
    void onVideoReady(long size);

    /// <summary>
    /// 视频开始播放回调
    /// </summary>
    void onVideoStart();

    /// <summary>
    /// 视频暂停播放回调
    /// </summary>
    void onVideoPause();

    /// <summary>
    /// 视频播放完成回调
    /// </summary>
    void onVideoComplete();

    /// <summary>
    /// 视频播放失败回调
    /// </summary>
    /// <param name="code">错误码</param>
    /// <param name="message">错误信息</param>
    void onVideoError(int code,String message);

    /// <summary>
    /// 视频进入全屏页回调
    /// </summary>
    void onVideoPageOpen();

    /// <summary>
    /// 视频退出全屏页回调
    /// </summary>
    void onVideoPageClose();
}

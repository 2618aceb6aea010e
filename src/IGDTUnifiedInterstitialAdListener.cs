using System;
/// <summary>
/// 插屏/开屏广告回调
/// </summary>
public interface IGDTUnifiedInterstitialAdListener
{
    /// <summary>
    /// 广告数据加载成功回调
    /// </summary>
    void onADReceive();

    /// <summary>
    /// 广告素材加载到本地,广告展示时无需进行首次loading，直接展示(仅插屏3.3.6+适用)
    /// </summary>
    void onVideoCached();

    /// <summary>
    ///  广告曝光回调
    /// </summary>
    void onADExposure();

    /// <summary>
    /// 广告点击回调
    /// </summary>
    void onADClicked();

    /// <summary>
    /// 请求广告发生错误时回调该方法
    /// </summary>
    /// <param name="code">错误码</param>
    /// <param name="message">错误信息</param>
    void onNoAD(int code, String message);

    /// <summary>
    /// 广告成功打开后回调该方法
    /// </summary>
    void onADOpened();

    /// <summary>
    /// 广告关闭时回调该方法
    /// </summary>
    void onADClosed();

    /// <summary>
    /// 当点击应用下载或者广告调用系统浏览器打开落地页时回调
    /// </summary>
    void onADLeftApplication();
}

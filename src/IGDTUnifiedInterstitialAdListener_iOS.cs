/*
 * Receives iOS interstitial ad load results; OnADLoad hands over the loaded ad object.
 */
using UnityEngine;

public interface IGDTUnifiedInterstitialAdListener_iOS
{
    //当单广告位配置渠道出现了错误就会调用这个方法
    void OnError(int code);
    //当广告数据加载成功回调
    void OnADLoad(UnifiedInterstitialAD interstitialAd);
    //当广告素材加载完成
    void OnVideoCached();
}

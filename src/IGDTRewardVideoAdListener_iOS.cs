/*
 * Receives an iOS rewarded video ad's error code, loaded ad object and cache notice.
 */
using UnityEngine;

public interface IGDTRewardVideoAdListener_iOS
{
    void OnError(int code);
    void OnADLoad(GDTRewardVideoAd rewardVideoAD);
    void OnVideoCached();
}

// Stand-in for the Pangle ad SDK (ByteDance.Union): reward videos that load at once and play as watched.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdOrientation { Vertical = 1, Horizontal = 2 }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }

    public sealed class AdSlot
    {
        string codeId, rewardName;
        int rewardAmount;

        public class Builder
        {
            readonly AdSlot slot = new AdSlot();

            public Builder SetCodeId(string codeId) { slot.codeId = codeId; return this; }
            /// <summary>
            /// These setters ignore their argument in this stub, while Pangle's builder keeps each
            /// value for the ad request.
            /// </summary>
            public Builder SetSupportDeepLink(bool support) => this;
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string userId) => this;
            public Builder SetMediaExtra(string extra) => this;
            public Builder SetOrientation(AdOrientation orientation) => this;
            public AdSlot Build() => slot;
        }

        internal RewardVideoAd NewAd() => new RewardVideoAd(codeId, rewardName, rewardAmount);
    }

    public sealed class ExpressRewardVideoAd { }

    public sealed class RewardVideoAd
    {
        readonly string codeId, rewardName;
        readonly int rewardAmount;
        IRewardAdInteractionListener listener;

        internal RewardVideoAd(string codeId, string rewardName, int rewardAmount)
        {
            this.codeId = codeId;
            this.rewardName = rewardName;
            this.rewardAmount = rewardAmount;
        }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) { this.listener = listener; }
        /// <summary>
        /// Empty here, so no download events arrive, unlike Pangle, which reports app-download
        /// progress to this listener.
        /// </summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowRewardVideoAd()
        {
            EngineHost.Show("[ad] reward video " + codeId);
            var l = listener;
            if (l != null)
                UnityDispatcher.PostTask(() =>
                {
                    l.OnAdShow();
                    l.OnVideoComplete();
                    l.OnRewardVerify(true, rewardAmount, rewardName);
                    l.OnAdClose();
                });
        }
    }

    public sealed class AdNative
    {
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            // Loading here always succeeds and never calls OnError.
            UnityDispatcher.PostTask(() =>
            {
                listener.OnRewardVideoAdLoad(adSlot.NewAd());
                listener.OnRewardVideoCached();
            });
        }
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();
    }

    public sealed class UnityDispatcher : MonoBehaviour
    {
        static readonly object gate = new object();
        static List<Action> tasks = new List<Action>();
        static UnityDispatcher instance;

        public static void PostTask(Action task)
        {
            lock (gate) tasks.Add(task);
            if (instance == null)
            {
                instance = new GameObject("UnityDispatcher").AddComponent<UnityDispatcher>();
                DontDestroyOnLoad(instance.gameObject);
            }
        }

        void Update()
        {
            List<Action> run;
            lock (gate) { run = tasks; tasks = new List<Action>(); }
            foreach (var task in run) task();
        }
    }
}

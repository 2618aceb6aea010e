// Stand-in for the TalkingData game analytics and ad tracking SDKs: each call is recorded as one line on EngineHost.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum Gender { UNKNOW = 0, MALE = 1, FEMALE = 2 }

public static class TalkingDataGA
{
    static readonly string deviceId = Guid.NewGuid().ToString("N");

    internal static void Record(string call, params object[] args)
    {
        EngineHost.Log?.WriteLine(("[analytics] " + call + " " + string.Join(" ", args)).TrimEnd());
    }

    public static void OnStart(string appId, string channelId) { Record("OnStart", appId, channelId); }
    public static void OnEnd() { Record("OnEnd"); }
    public static string GetDeviceId() => deviceId;

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Record("OnEvent", actionId, "{" + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }
}

public class TDGAAccount
{
    readonly string accountId;

    TDGAAccount(string accountId) { this.accountId = accountId; }

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("SetAccount", accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountName(string accountName) { TalkingDataGA.Record("SetAccountName", accountId, accountName); }
    public void SetGender(Gender gender) { TalkingDataGA.Record("SetGender", accountId, gender); }
    public void SetLevel(int level) { TalkingDataGA.Record("SetLevel", accountId, level); }
    public void SetGameServer(string gameServer) { TalkingDataGA.Record("SetGameServer", accountId, gameServer); }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Record("OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    public static void OnChargeSuccess(string orderId) { TalkingDataGA.Record("OnChargeSuccess", orderId); }
    public static void OnReward(double virtualCurrencyAmount, string reason) { TalkingDataGA.Record("OnReward", virtualCurrencyAmount, reason); }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { TalkingDataGA.Record("OnPurchase", item, itemNumber, priceInVirtualCurrency); }
    public static void OnUse(string item, int itemNumber) { TalkingDataGA.Record("OnUse", item, itemNumber); }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { TalkingDataGA.Record("OnBegin", missionId); }
    public static void OnCompleted(string missionId) { TalkingDataGA.Record("OnCompleted", missionId); }
    public static void OnFailed(string missionId, string cause) { TalkingDataGA.Record("OnFailed", missionId, cause); }
}

public static class TalkingDataAdTracking
{
    public static void BackgroundSessionEnabled() { TalkingDataGA.Record("BackgroundSessionEnabled"); }
    public static void EnableSFSafariViewControllerTracking() { TalkingDataGA.Record("EnableSFSafariViewControllerTracking"); }
    public static void Init(string appId, string channelId) { TalkingDataGA.Record("Init", appId, channelId); }
    public static void OnReceiveDeepLink(string url) { TalkingDataGA.Record("OnReceiveDeepLink", url); }
    public static void OnRegister(string account, string invitationCode) { TalkingDataGA.Record("OnRegister", account, invitationCode); }
    public static void OnLogin(string account) { TalkingDataGA.Record("OnLogin", account); }
    public static void OnCreateRole(string name) { TalkingDataGA.Record("OnCreateRole", name); }
    public static void OnLevelPass(string account, string levelId) { TalkingDataGA.Record("OnLevelPass", account, levelId); }
    public static void OnGuideFinished(string account, string content) { TalkingDataGA.Record("OnGuideFinished", account, content); }
    public static void OnPay(string account, string orderId, int amount, string currencyType, string payType) { TalkingDataGA.Record("OnPay", account, orderId, amount, currencyType, payType); }
}

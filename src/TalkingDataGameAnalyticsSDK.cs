/*
 * Forwards game analytics calls to the TalkingData SDK classes: session start and device id to
 * TalkingDataGA, player data to a TDGAAccount, payments and rewards to TDGAVirtualCurrency, item
 * use to TDGAItem, and mission progress to TDGAMission. The only shared state is the cached
 * account. SetAccount creates it only when none exists, and ResetAccount clears it. The account
 * setters do nothing until an account is set. The tracking helpers each pass a fixed event name,
 * key and value to MarkBaseMethod, which logs them and sends a one-entry parameter dictionary as a
 * custom event.
 */
using Google.Protobuf.Collections;
using System.Collections.Generic;

/// <summary>
/// TalkingData游戏统计
/// </summary>
public static class TalkingDataGameAnalyticsSDK {

    /// <summary>
    /// Holds the account created by SetAccount; null means no account is set, and the account
    /// setters check it before forwarding.
    /// </summary>
    private static TDGAAccount account;

    /// <summary>
    /// Runs once, before the first use of any member of this class, and calls
    /// RegisterForRemoteNotificationTypes.
    /// </summary>
    static TalkingDataGameAnalyticsSDK()
    {
        RegisterForRemoteNotificationTypes();
    }

    /*
     * 初始化
     * AppId可以在策划的App列表获取
     * PackageId填 "wechat"
     */
    public static void OnStart() {
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "wechat");
    }

    /*
     * if AN app．wants to receive remote notiﬁcations，
     * it must ﬁrst register with APNs by calling UIApplication’s
     * registerForRemoteNotiﬁcationTypes:.
     */
    private static void RegisterForRemoteNotificationTypes() {
    }

    /*
	 * 重置账户信息
	 */
    public static void ResetAccount() {
        // Once cleared, the next SetAccount call can create a fresh account, and the setters below
        // stop forwarding until it does.
        if (account != null) {
            account = null;
        }

    }

    /// <summary>
    /// 设置账户
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="serverId"></param>
    public static void SetAccount(string roleId, string serverId) {
        // A null or empty roleId is ignored, and so is any call made while an account already
        // exists, so switching roles needs ResetAccount first.
        if (string.IsNullOrEmpty(roleId) || account != null) return;

        // Keeps only the last 16 characters, so "abcdefghij0123456789" (20 characters) becomes
        // "efghij0123456789".
        if (serverId.Length > 16) {
            serverId = serverId.Substring(serverId.Length - 16);
        }

        account = TDGAAccount.SetAccount(roleId);
        account.SetGameServer(serverId);
    }

    /*
     * 设置账户名
     */
    public static void SetAccountName(string accountName) {
        // Calls made before SetAccount are dropped silently rather than queued.
        if (account == null) return;

        account.SetAccountName(accountName);
    }


    public static void SetGender() {
        if (account == null) return;

        // Always reports MALE, whatever the player's actual data.
        account.SetGender(Gender.MALE);//如果移动是典藏版，使用Gender.SECRET
    }

    /*
     * 设置等级
     */
    public static void SetLevel(int level) {
        if (account == null) return;

        account.SetLevel(level);
    }

    /*
     * 充值请求
     * orderId: 充值订单Id
     * iapId: 充值物品Id
     * currencyAmount: 现金额度
     * currencyType: 货币类型
     * virtualCurrencyAmount: 即该次充值获得的虚拟币数量，如果没有可以传入-1
     * paymentType: 支付方式
     */
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) {
        TDGAVirtualCurrency.OnChargeRequest(orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }

    /*
     * 充值成功
     * orderId: 充值订单Id
     */
    public static void OnChargeSuccess(string orderId) {
        TDGAVirtualCurrency.OnChargeSuccess(orderId);
    }

    /*
     * 通过虚拟币购买物品或服务
     * item: 物品Id
     * itemNumber: 物品数量
     * priceInVirtualCurrency: 支付的虚拟币数量
     */
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) {
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
    }

    /*
     * 使用物品
     * item: 使用的物品Id
     * itemNumber: 使用的物品数量
     */
    public static void OnUse(string item, int itemNumber) {
        TDGAItem.OnUse(item, itemNumber);
    }


    /*
     * 玩家获得虚拟币
     * amount: 奖励数量
     * reason: 原因
     */
    public static void OnReward(double amount, string reason) {
        TDGAVirtualCurrency.OnReward(amount, reason);
    }

    /*
     * 关卡或任务开始
     * missionId: 关卡Id
     */
    public static void OnBeginMission(string missionId) {
        TDGAMission.OnBegin(missionId);
    }

    /*
     * 关卡或任务完成
     * missionId: 关卡Id
     */
    public static void OnCompletedMission(string missionId) {
        TDGAMission.OnCompleted(missionId);
    }

    /*
     * 关卡或任务失败
     * missionId: 关卡Id
     * failedCause: 失败原因
     */
    public static void OnFailedMission(string missionId, string failedCause) {
        TDGAMission.OnFailed(missionId, failedCause);
    }

    /*
     * 游戏退出
     */
    private static void OnEnd() {
        TalkingDataGA.OnEnd();
    }

    /// <summary>
    /// 获取当前的设备ID
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceId() {
        return TalkingDataGA.GetDeviceId();
    }
    #region 打点
    //广告打点
    public static void RewardAdPoint(string adName) {
        // The ad name itself becomes the event name, and each call adds 1 under "adAmount".
        MarkBaseMethod(adName, "adAmount", 1);
    }
    //挖宝总次数
    public static void DigAllCount(int num) {
        // Uses the same "adAmount" key as ad events, but with the caller's count as the value.
        MarkBaseMethod("挖宝总次数", "adAmount", num);
    }

    //提现次数
    public static void CashMark(int typeStage) {

        // The tier is embedded in the event name, so typeStage 3 reports under "提现次数：第_3_档".
        MarkBaseMethod($"提现次数：第_{typeStage.ToString()}_档", "amount", 1);
    }

    //提现时挖到的宝箱汇总详情
    public static void CashTreasureMark(int typeStage, int amount) {
        // The value is a string rather than a number, so amount 5 is sent as "展台_5".
        MarkBaseMethod($"提现第_{typeStage.ToString()}_档总挖宝次数(详)", "提现时，当前展台id", "展台_" + amount.ToString());
    }
    //分享
    public static void ShareMark() {
        MarkBaseMethod("分享次数", "amount", 1);
    }
    //邀请A
    public static void InvitCountMark() {
        MarkBaseMethod("邀请A：累计邀请到的人数", "累计被邀请到的人数", 1);
    }
    //邀请B
    public static void InvitCashMark(float num) {
        MarkBaseMethod("邀请B：通过邀请提现总金额(详)", "通过邀请提现总金额", num);
    }
    //被邀请助力提现
    public static void BeInvitedCashMark(int typeStage) {
        MarkBaseMethod($"被邀请人提现第_{typeStage.ToString()}_档次数", "amount", 1);
    }
    //凑完整展台A
    public static void FinishBoothPoint(int boothId) {
        // The d2 format pads to at least two digits, so boothId 7 gives "展台07" and 123 gives
        // "展台123".
        MarkBaseMethod("凑完整展台A：已解锁展台汇总(详)", "当前全服已解锁展台数据", $"展台{boothId:d2}");
    }
    //凑完整展台B
    public static void DiamondWithFinishBoothPoint(int boothId, int num) {
        // The booth id goes into the key, so boothId 4 reports its diamond count under
        // "展台_04_获得总钻石".
        MarkBaseMethod("凑完整展台B：获得钻石汇总（详）", $"展台_{boothId:d2}_获得总钻石", num);
    }
    //助力
    public static void HelpMark() {
        MarkBaseMethod("助力次数", "amount", 1);
    }
    //挖宝任务
    public static void TreasureMark() {
        MarkBaseMethod("挖宝任务次数", "amount", 1);
    }
    //夺宝任务
    public static void IndianaMark() {
        MarkBaseMethod("夺宝任务次数", "amount", 1);
    }

    /// <summary>
    /// Every event is first logged at error level, then sent with a new single-entry dictionary, so
    /// calls never share parameters. Numeric values are boxed as object.
    /// </summary>
    private static void MarkBaseMethod(string enventName, string key, object value) {
        DebugUtil.LogErrorFormat("---打点--- enventName：{0}，key：{1}，value：{2}", enventName, key, value);

        var tmpDic = new Dictionary<string, object>();
        tmpDic.Add(key, value);
        TalkingDataGA.OnEvent(enventName, tmpDic);
    }

    //mapparam 多个key值，value值
    private static void MarkBaseMethodMulKeyValue(string enventName, Dictionary<string, object> eventDic) {
        // The caller's dictionary is passed through unchanged, allowing several key-value pairs
        // per event.
        TalkingDataGA.OnEvent(enventName, eventDic);
    }
    #endregion
}

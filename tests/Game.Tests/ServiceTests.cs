/*
 * Runs the game against the shared test server to check what works beside the museum's windows: ad
 * rewards and the bus an ad calls, a day change and clock sync, a lost session and relogin, and
 * toasts, texts, canvas fit and analytics. Every test resets the engine and enters the museum
 * through the fixture's server. It then steps the engine with Play.Until until the UI or the
 * server-side account reaches the expected state, and ends by asserting that EngineHost recorded
 * no errors.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What runs beside the museum's windows (jobs 15-18): ads, the daily refresh and time, network loss, toasts and texts.
/// </summary>
[Collection("server")]
public class ServiceTests : PlayTest
{
    /// <summary>
    /// One server instance shared by every class in the "server" collection; xUnit runs that
    /// collection's tests one at a time.
    /// </summary>
    readonly ServerFixture fixture;

    public ServiceTests(ServerFixture fixture) => this.fixture = fixture;

    [Fact]
    public void AdsPayGoldAndDiamondsAndCallTheBus()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => a.GuideId = 1);
        // Ads are requested only once the platform SDK reports that it has loaded.
        Play.Until(() => UnionPlatformSDK.Instance.IsLoaded);
        AdManager.Instance.PlayAd(UnionAdType.ADDSTRENGTH, watched => MainGame.Instance.RequestAdAddGold(null));
        Play.Until(() => Play.Text("Canvas/Main/DiamondBar/goldText") == "10");
        Assert.Equal(1300, player.Gold);
        var creator = EngineHost.Find("ActorRoleCreator").GetComponent<ActorRoleCreator>();
        // Child count before the bus call, so new actors are counted relative to it.
        var actors = creator.transform.childCount;
        AdManager.Instance.PlayAd(UnionAdType.MAPTREASURE, watched => MainGame.Instance.RequestCallBus(creator.BusMoveIn));
        Play.Until(() => player.FieldAdCd > 0);
        // More than 20 new actor children mark the bus's arrival; the larger step limit allows
        // time for the move-in.
        Play.Until(() => creator.transform.childCount > actors + 20, 600);
        Assert.Equal(0f, EngineHost.Find("Museum/Bus").transform.localPosition.x, 3);
        // One count for each PlayAd call above.
        Assert.Equal(2, MainGame.Instance.AdCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ADayChangeRefreshesThePlayerAndRepliesSyncTheClock()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => a.GuideId = 1);
        // The gold is changed on the server under the lock used for every account edit, so only a
        // refresh from the client can bring 777 to the gold label.
        lock (fixture.Server.Accounts) player.Gold = 777;
        // A server time one day ahead makes the client see a new day. The refresh then shows 777,
        // and later replies pull its clock back to within a minute of real time.
        TimeManager.Instance.SyncTime(DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds());
        Play.Until(() => Play.Text("Canvas/Main/GoldBar/goldText") == "777", 90);
        Assert.InRange(TimeManager.Instance.CurMillisecond - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -60000, 60000);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AStaleSessionOpensTheNetworkDialogWhoseReloginReloadsStart()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => a.GuideId = 1);
        // With the server-side token replaced, the client's next request, sent by the invite
        // button, is refused.
        lock (fixture.Server.Accounts) player.Token = "stale";
        Play.Tap("Canvas/Main/btnInvite");
        Play.Until(() => Play.Shown("Canvas/NetDisconnect/panel"));
        Play.Tap("Canvas/NetDisconnect/panel/btnRelogin");
        Play.Until(() => SceneManager.GetActiveScene().name == "Start" && Play.Shown("Canvas/Login/btnVisitor"));
        Assert.Equal((int)GameLoginType.Selection, PlayerPrefs.GetInt("LoginType"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ToastsLocalizedTextsScreenFitAndAnalytics()
    {
        Play.Reset();
        var log = EngineHost.Log = new StringWriter();
        Play.EnterMuseum(fixture, a => a.GuideId = 1);
        // A value of 1 makes the scaler match the screen height only.
        Assert.Equal(1f, EngineHost.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
        Play.Tap("Canvas/Main/btnSetting");
        Assert.Equal("@官方客服", Play.Text("Canvas/Setting/service"));
        Play.Tap("Canvas/Setting/closeBtn");
        Play.Tap("Canvas/Main/btnTixian");
        Play.Tap("Canvas/Hongbao/tixianBtn");
        Play.Tap("Canvas/Hongbao/confirm/btnConfirm");
        Play.Until(() => Play.Shown("Canvas/MessageShow/toast(Clone)"));
        Assert.Equal("余额不足", Play.Text("Canvas/MessageShow/toast(Clone)"));
        // The toast removes itself within the longer wait.
        Play.Until(() => !EngineHost.Find("Canvas/MessageShow/toast(Clone)"), 90);
        Play.Tap("Canvas/Hongbao/closeBtn");
        Play.Tap("Canvas/Main/btnInvite");
        Play.Tap("Canvas/Fenxiang/btnShare");
        Assert.Contains("[analytics] OnEvent 分享次数 {amount=1}", log.ToString());
        Assert.Empty(EngineHost.Errors);
    }
}

/*
 * Checks the Start scene against the test server: boot with its logo, consent and version label,
 * then the guest, WeChat and saved logins, and the maintenance and version refusals. Each test
 * resets the engine and reaches the scene through Play.Boot or Play.EnterMuseum, or by registering
 * and loading "Start" itself. Tests that change fixture.Server.Settings restore them in finally,
 * so later tests in the collection see minimum version 0.4, the real server list and no
 * maintenance.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The Start scene as example/ describes it (jobs 1-5): boot, the logins and their outcomes.
/// </summary>
[Collection("server")]
public class StartSceneTests : PlayTest
{
    readonly ServerFixture fixture;

    public StartSceneTests(ServerFixture fixture) => this.fixture = fixture;

    /// <summary>
    /// Three boots: a minimum of 0.4 with the real list reaches the login buttons; a minimum of 0.5
    /// is above the client's v0.4, so the update window opens; a missing list leaves the network
    /// dialog.
    /// </summary>
    [Theory]
    [InlineData("0.4", "serverlist.json", "Canvas/Login/btnWeChat")]
    [InlineData("0.5", "serverlist.json", "Canvas/VersionInfo")]
    [InlineData("0.4", "missing.json", "Canvas/NetDisconnect/panel")]
    public void BootShowsLogoConsentAndVersionThenLoginUpdateOrNetworkDialog(string version, string list, string shown)
    {
        Play.Reset();
        fixture.Server.Settings.MinClientVersion = version;
        GameVersion.ServerListJsonURL = fixture.Server.HttpBase + list;
        try
        {
            Scenes.Register();
            SceneManager.LoadScene("Start");
            // One step lets the scene start before its labels are read.
            EngineHost.Step();
            Assert.Equal("v0.4", Play.Text("Canvas/Version"));
            Play.Tap("Canvas/Terms/panel/btnAgree");
            Assert.False(Play.Shown("Canvas/Terms/panel"));
            Assert.Equal(1, PlayerPrefs.GetInt("wenben"));
            Play.Until(() => !Play.Shown("Canvas/Logo"));
            // The logo hides only after about four seconds of game time.
            Assert.InRange(Time.time, 4f, 4.1f);
            Play.Until(() => Play.Shown(shown));
            // Thirty more steps confirm that boot settles on the shown window, with the visitor
            // button present only in the login case.
            EngineHost.Step(30);
            Assert.Equal(shown.EndsWith("WeChat"), Play.Shown("Canvas/Login/btnVisitor"));
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            fixture.Server.Settings.MinClientVersion = "0.4";
            GameVersion.ServerListJsonURL = fixture.Server.HttpBase + "serverlist.json";
        }
    }

    [Fact]
    public void GuestLoginEntersTheMuseumWithTheNewAccount()
    {
        Play.Reset();
        var log = EngineHost.Log = new StringWriter();
        var player = Play.EnterMuseum(fixture);
        // A guest account is named after the device id.
        Assert.Equal(AndroidDevice.DeviceId, player.User);
        Assert.Equal("300", Play.Text("Canvas/Main/GoldBar/goldText"));
        Assert.Equal(1, MainGame.Instance.ExhibitionInfo.exhibitionId);
        // The captured log shows the analytics account set to the new server id.
        Assert.Contains("[analytics] SetAccount " + player.Id, log.ToString());
        Assert.Equal((int)GameLoginType.Guest, PlayerPrefs.GetInt("LoginType"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WeChatLoginUsesTheAuthorizationCode()
    {
        Play.Reset();
        // The server names WeChat accounts with "wx-" and the device id, so this name shows the
        // login went through the authorization code.
        Assert.Equal("wx-" + AndroidDevice.DeviceId, Play.EnterMuseum(fixture, button: "Canvas/Login/btnWeChat").User);
        Assert.Equal((int)GameLoginType.Wechat, PlayerPrefs.GetInt("LoginType"));
        Assert.Equal("wechat", PlayerPrefs.GetString("agent"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASavedLoginLogsInByItselfOnTheNextRun()
    {
        Play.Reset();
        var first = Play.EnterMuseum(fixture);
        // Keeping the prefs file across the reset makes the second run start with the saved login.
        var prefs = EngineHost.PlayerPrefsFile;
        Play.Reset();
        EngineHost.PlayerPrefsFile = prefs;
        Scenes.Register();
        SceneManager.LoadScene("Start");
        // No tap is made: the scene must reach Museum by itself.
        Play.Until(() => SceneManager.GetActiveScene().name == "Museum");
        Assert.False(Play.Shown("Canvas/Login/btnVisitor"));
        Assert.Equal(first.Id, MainGame.Instance.UUID);
        Assert.Equal((int)GameLoginType.Guest, PlayerPrefs.GetInt("LoginType"));
        Assert.Equal("guest", PlayerPrefs.GetString("agent"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MaintenanceShowsItsNoticeAndBringsTheButtonsBack()
    {
        Play.Reset();
        fixture.Server.Settings.Maintenance = true;
        try
        {
            Play.Boot();
            Play.Tap("Canvas/Login/btnVisitor");
            Play.Until(() => Play.Shown("Canvas/MaintainNotice"));
            Assert.Equal("服务器维护中", Play.Text("Canvas/MaintainNotice/tittle"));
            // The login buttons return while the notice is still open, and the saved login type
            // falls back to Selection.
            Play.Until(() => Play.Shown("Canvas/Login/btnVisitor"));
            Assert.Equal((int)GameLoginType.Selection, PlayerPrefs.GetInt("LoginType"));
            Play.Tap("Canvas/MaintainNotice/closeBtn");
            Play.Until(() => !Play.Shown("Canvas/MaintainNotice"));
            Play.Until(() => Play.Shown("Canvas/Login/btnVisitor"));
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            fixture.Server.Settings.Maintenance = false;
        }
    }

    [Fact]
    public void AVersionRefusedAtLoginOpensTheUpdateWindow()
    {
        Play.Reset();
        Play.Boot();
        // Raised after boot, so the refusal comes from the check made at login rather than the one
        // at startup.
        fixture.Server.Settings.MinClientVersion = "0.5";
        try
        {
            Play.Tap("Canvas/Login/btnVisitor");
            Play.Until(() => Play.Shown("Canvas/VersionInfo"));
            Assert.Equal("Start", SceneManager.GetActiveScene().name);
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            fixture.Server.Settings.MinClientVersion = "0.4";
        }
    }
}

/*
 * Plays through the museum's main-bar windows against the test server: cash-out with its
 * withdrawal, history, privacy panel and logout; the invitation share and bonus; and the settings
 * volumes and logout. Tests check UI text and the server's account fields together. They carry
 * EngineHost.PlayerPrefsFile across Play.Reset so that a later session runs as an earlier player.
 */
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The museum's windows opened by their buttons on the main bar (jobs 12-14): cash-out, invitations, settings.
/// </summary>
[Collection("server")]
public class WindowTests : PlayTest
{
    readonly ServerFixture fixture;

    public WindowTests(ServerFixture fixture) => this.fixture = fixture;

    [Fact]
    public void CashOutWithdrawsATierShowsTheHistoryAndLogsOut()
    {
        Play.Reset();
        // 500 diamonds is enough for the first tier, which is selected by default.
        var player = Play.EnterMuseum(fixture, a => (a.GuideId, a.Diamond) = (1, 500));
        Play.Tap("Canvas/Main/btnTixian");
        Assert.Equal(player.Name, Play.Text("Canvas/Hongbao/nameText"));
        Assert.Equal("500", Play.Text("Canvas/Hongbao/txtMyDiamod"));
        Assert.True(EngineHost.Find("Canvas/Hongbao/tiers/1").GetComponent<Toggle>().isOn);
        // The head image arrives later, so the withdrawal waits for its texture.
        Play.Until(() => EngineHost.Find("Canvas/Hongbao/head").GetComponent<RawImage>().texture != null);
        Play.Tap("Canvas/Hongbao/tixianBtn");
        Play.Tap("Canvas/Hongbao/confirm/btnConfirm");
        Play.Until(() => Play.Shown("Canvas/MessageShow/toast(Clone)"));
        Assert.StartsWith("成功提现0.", Play.Text("Canvas/MessageShow/toast(Clone)"));
        // 500 drops to 200, so the first tier costs 300 diamonds.
        Assert.Equal(200, player.Diamond);
        Play.Until(() => Play.Text("Canvas/Hongbao/txtMyDiamod") == "200");
        Play.Tap("Canvas/Hongbao/tixianJiluBtn");
        Play.Until(() => EngineHost.Find("Canvas/Hongbao/record/recordRoot/item(Clone)"));
        // The record list holds one item for the one withdrawal made.
        Assert.Single(player.History);
        Play.Tap("Canvas/Hongbao/record/closeBtn");
        Play.Tap("Canvas/Hongbao/btn_yinsi");
        Assert.True(Play.Shown("Canvas/Hongbao/privacy"));
        Play.Tap("Canvas/Hongbao/privacy/closeBtn");
        Play.Tap("Canvas/Hongbao/exitWechatBtn");
        Play.Until(() => SceneManager.GetActiveScene().name == "Start" && Play.Shown("Canvas/Login/btnVisitor"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void InviteSharesTheLinkAndWithdrawsTheBonus()
    {
        Play.Reset();
        // Phase one: the inviter logs in with WeChat and shares, and its prefs file is kept so it
        // can log back in later.
        var inviter = Play.EnterMuseum(fixture, button: "Canvas/Login/btnWeChat");
        var prefs = EngineHost.PlayerPrefsFile;
        Play.Tap("Canvas/Main/btnInvite");
        Play.Tap("Canvas/Fenxiang/btnShare");
        // The shared text is split on " | ", and its third part is the invite link, which must
        // name the inviter's id and answer a plain GET.
        var url = AndroidDevice.LastShare.Split(" | ")[2];
        Assert.Equal(fixture.Server.HttpBase + "share/invite/" + inviter.Id, url);
        using (var http = new HttpClient()) Assert.True(http.Send(new HttpRequestMessage(HttpMethod.Get, url)).IsSuccessStatusCode);
        Assert.Empty(EngineHost.Errors);

        Play.Reset();
        // Phase two: a separate guest account withdraws 300 diamonds, the first tier's cost, and
        // the result list later names this account.
        var friend = Play.EnterMuseum(fixture);
        lock (fixture.Server.Accounts) friend.Diamond = 300;
        Play.Tap("Canvas/Main/btnTixian");
        Play.Tap("Canvas/Hongbao/tixianBtn");
        Play.Tap("Canvas/Hongbao/confirm/btnConfirm");
        Play.Until(() => Play.Shown("Canvas/MessageShow/toast(Clone)"));
        Assert.Empty(EngineHost.Errors);

        Play.Reset();
        // Phase three: the saved prefs log the inviter back in without a tap.
        EngineHost.PlayerPrefsFile = prefs;
        Scenes.Register();
        SceneManager.LoadScene("Start");
        Play.Until(() => SceneManager.GetActiveScene().name == "Museum");
        // One more step after the scene change before the main bar is tapped.
        EngineHost.Step();
        Play.Tap("Canvas/Main/btnInvite");
        Play.Tap("Canvas/Fenxiang/btnResult");
        // The friend appears as the first row of the result list.
        Assert.Equal(friend.Name, Play.Text("Canvas/Fenxiang/result/scroll/content/00/texName"));
        Assert.Equal("￥" + 10 * 0.01f, Play.Text("Canvas/Fenxiang/result/txtCanGetMoneyNum")); // config 20's first slot, 0.1 yuan
        Play.Tap("Canvas/Fenxiang/result/getMoneyBtn");
        // Drawing the bonus empties it both on the client label and in the server account.
        Play.Until(() => Play.Text("Canvas/Fenxiang/result/txtCanGetMoneyNum") == "￥0");
        Assert.Equal(0, inviter.UndrawnBonus);
        Assert.Equal("提现成功，请到微信查收", Play.Text("Canvas/MessageShow/toast(Clone)"));
        Play.Tap("Canvas/Fenxiang/result/closeBtn");
        Assert.False(Play.Shown("Canvas/Fenxiang"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SettingsSaveTheVolumesAndLogOut()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => a.GuideId = 1);
        Play.Tap("Canvas/Main/btnSetting");
        Assert.Equal(player.Name, Play.Text("Canvas/Setting/txtName"));
        // A guest login shows this status.
        Assert.Equal("游客登录", Play.Text("Canvas/Setting/txtStatus"));
        Play.Slide("Canvas/Setting/musicVolume", 0.25f);
        Play.Slide("Canvas/Setting/soundEffectVolume", 0.5f);
        // The music slider changes the playing volume at once.
        Assert.Equal(0.25f, AudioController.Instance.GetBGMVolume());
        Play.Tap("Canvas/Setting/closeBtn");
        // After closing, both volumes are stored in PlayerPrefs under the Constant keys.
        Assert.Equal(0.25f, PlayerPrefs.GetFloat(Constant.BGMVolume));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat(Constant.SoundEffectVolume));
        Play.Tap("Canvas/Main/btnSetting");
        // Reopening reads the saved value back into the slider.
        Assert.Equal(0.25f, EngineHost.Find("Canvas/Setting/musicVolume").GetComponent<Slider>().value);
        Play.Tap("Canvas/Setting/btnQuitLogin");
        Play.Until(() => SceneManager.GetActiveScene().name == "Start" && Play.Shown("Canvas/Login/btnVisitor"));
        // Logging out sets the saved login type back to Selection.
        Assert.Equal((int)GameLoginType.Selection, PlayerPrefs.GetInt("LoginType"));
        Assert.Empty(EngineHost.Errors);
    }
}

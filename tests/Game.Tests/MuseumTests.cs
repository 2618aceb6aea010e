using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Museum scene as example/ describes it (jobs 6-11): booths, visitors, coins, map and guide, booth window, dig board.
/// </summary>
[Collection("server")]
public class MuseumTests : PlayTest
{
    readonly ServerFixture fixture;

    public MuseumTests(ServerFixture fixture) => this.fixture = fixture;

    /// <summary>
    /// Projects a coin's world position through the main camera into the screen coordinates that
    /// EngineHost.Press and Move take; depth is dropped by the conversion to Vector2.
    /// </summary>
    static Vector2 OnScreen(Coin coin) => Camera.main.WorldToScreenPoint(coin.transform.position);

    static Coin[] Coins() => EngineHost.Find("CoinManager").GetComponentsInChildren<Coin>();

    /// <summary>
    /// Reads the shovel count, taps one tile and waits until the count falls, so no tap lands while
    /// an earlier dig is unresolved; a tap that spends no shovel fails after 900 frames.
    /// </summary>
    static void Dig(int tile)
    {
        var left = MainGame.Instance.ShovelVolume;
        Play.Tap("Canvas/Wakeng/board/" + tile);
        Play.Until(() => MainGame.Instance.ShovelVolume < left);
    }

    [Fact]
    public void BoothsShowFinishedCurrentAndLockedStates()
    {
        Play.Reset();
        // Exhibition 2 with Unlock false: booth 1 should be finished (light on, ten exhibits),
        // booth 2 locked at a price of 500, and booth 3 should show no lock.
        Play.EnterMuseum(fixture, a => (a.Exhibition, a.Unlock, a.GuideId) = (2, false, 1));
        Assert.True(Play.Shown("Museum/Booth1/pointLight"));
        Assert.Equal(10, EngineHost.Find("Museum/Booth1/exhibitionRoot").transform.childCount);
        Assert.False(Play.Shown("Museum/Booth2/pointLight"));
        Assert.True(Play.Shown("Museum/Booth2/UnlockTag(Clone)/lock"));
        Assert.Equal("500", Play.Text("Museum/Booth2/UnlockTag(Clone)/price"));
        Assert.False(Play.Shown("Museum/Booth3/UnlockTag(Clone)/lock"));
        Play.Tap("Museum/Booth1");
        Assert.Equal("100%", Play.Text("Canvas/BoothProgress/progressText"));
        Assert.Equal("青铜鼎", Play.Text("Canvas/BoothProgress/exhibitionName"));
        Assert.NotNull(EngineHost.Find("Canvas/BoothProgress/boothRoot/BoothType1(Clone)"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void VisitorsWalkToTheFinishedBoothAndDropCoins()
    {
        Play.Reset();
        Play.EnterMuseum(fixture, a => (a.Exhibition, a.Unlock, a.GuideId, a.Ground) = (2, false, 1, 10000));
        var actors = EngineHost.Find("ActorRoleCreator").GetComponentsInChildren<ActorRoleAIController>();
        Assert.True(actors.Length > 15);
        // Start positions keyed by visitor; the v && guards below skip visitors destroyed since,
        // because Unity's bool conversion is false for a destroyed object.
        var at = actors.ToDictionary(v => v, v => v.transform.position);
        // First waits for exactly 32 coins, then for more than 32 within 600 frames, so visitors
        // keep dropping coins after the first batch.
        Play.Until(() => Coins().Length == 32);
        Assert.Contains(actors, v => v && v.transform.position != at[v]);
        Assert.Contains(actors, v => v && v.boothId == 1);
        Play.Until(() => Coins().Length > 32, 600);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASwipeGathersTheCoinsIntoTheGoldBar()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => (a.Exhibition, a.Unlock, a.GuideId, a.Ground) = (2, false, 1, 10000));
        Play.Until(() => Coins().Length == 32);
        string Bar() => Play.Text("Canvas/Main/GoldBar/goldText");
        var shown = Bar();
        // The finger goes from coin to coin where each lies now, as the coins bob, past all but the coins around the
        // last one, and counts the frames a coin takes to fly into the bar.
        var last = Coins()[0];
        // Only coins farther than 0.4 units from the last coin are swept, so the sweep cannot pick
        // up the last coin or its neighbours early.
        var others = Coins().Where(c => Vector3.Distance(c.transform.position, last.transform.position) > 0.4f).ToList();
        int frames = 0, flight = 0;
        EngineHost.Press(OnScreen(others[0]));
        Play.Until(() =>
        {
            // frames has already advanced once per earlier move, so flight is one less than the
            // frame count when the bar first changes: a change first seen with frames 3 gives
            // flight 2.
            if (flight == 0 && Bar() != shown) flight = frames - 1;
            var left = others.Where(c => c.gameObject.activeInHierarchy).ToList();
            // Cycles over the coins still active, one move per frame, so a coin that bobbed away
            // is revisited on a later pass.
            if (left.Count > 0) EngineHost.Move(OnScreen(left[frames++ % left.Count]));
            return left.Count == 0;
        }, 300);
        // The finger moves onto the last coin and lifts the frame before it lands: it lands while the gold gathered
        // before is on its way to the server, and still adds to the bar beside that gold.
        EngineHost.Move(OnScreen(last));
        EngineHost.Step(flight - 1);
        EngineHost.Release();
        EngineHost.Step();
        // The bar is read one frame after the release; one frame later the server's Gold must
        // equal that reading while the bar already shows more.
        shown = Bar();
        EngineHost.Step();
        Assert.Equal(shown, player.Gold.ToString());
        Assert.True(long.Parse(Bar()) > player.Gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OneFingerPansTheMapAndTheGuideLeadsToTheDig()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => a.Items.Add(101));
        var z = Camera.main.transform.position.z;
        // A press at (540, 960), then five moves upward from 900 to 700 in steps of 50, one frame
        // each; the camera must end more than 0.5 further along z.
        EngineHost.Press(new Vector2(540, 960));
        for (int y = 900; y >= 700; y -= 50)
        {
            EngineHost.Move(new Vector2(540, y));
            EngineHost.Step();
        }
        EngineHost.Release();
        EngineHost.Step();
        Assert.True(Camera.main.transform.position.z > z + 0.5f);
        Assert.True(Play.Shown("Canvas/GuideBox/panel"));
        Play.Tap("Museum/Booth1");
        Play.Until(() => Play.Shown("Canvas/GuideManager/hand"));
        // While the hand shows, btnDig is expected under an object named mask, and back under
        // buttons once the step is recorded and GuideId is 1 on the server.
        Assert.Equal("mask", EngineHost.Find("btnDig").transform.parent.name);
        Play.Tap("btnDig");
        Play.Until(() => MainGame.Instance.PlayerGuide == 1);
        Assert.Equal(1, player.GuideId);
        Assert.Equal("buttons", EngineHost.Find("btnDig").transform.parent.name);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheBoothWindowPaysARoundFinishesTheBoothAndUnlocksTheNext()
    {
        Play.Reset();
        // Gold 1100: opening the dig board leaves 1000, and the booth 2 unlock then costs those
        // 1000, leaving 0.
        var player = Play.EnterMuseum(fixture, a => (a.Items, a.GuideId, a.Gold) = (new() { 101, 102, 103, 104, 105 }, 1, 1100));
        Play.Tap("Museum/Booth1");
        Assert.Equal("83%", Play.Text("Canvas/BoothProgress/progressText"));
        Play.Tap("btnDig");
        Play.Until(() => Play.Text("Canvas/Wakeng/shovelVolumeText") == "10");
        Assert.Equal(1000, player.Gold);
        // One dig should finish booth 1: the window reopens on exhibition 2 at 100%, the dig
        // button hides and the diamond bar reads 300.
        Dig(0);
        Play.Until(() => Play.Shown("Canvas/BoothProgress"));
        Play.Until(() => MainGame.Instance.ExhibitionInfo.exhibitionId == 2);
        Play.Until(() => Play.Text("Canvas/BoothProgress/progressText") == "100%");
        Assert.False(Play.Shown("btnDig"));
        Assert.Equal("300", Play.Text("Canvas/Main/DiamondBar/goldText"));
        Play.Tap("btnBoothClose");
        Play.Tap("Museum/Booth2");
        Assert.Equal("1000", Play.Text("Canvas/BoothProgress/unlockNeed"));
        Play.Tap("btnUnlock");
        Play.Until(() => player.Unlock);
        Assert.Equal(0, player.Gold);
        Play.Until(() => Play.Shown("btnDig"));
        Assert.Equal("300", Play.Text("Canvas/BoothProgress/digCost"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheDigBoardRunsARoundWithAnAdForMoreShovels()
    {
        Play.Reset();
        var player = Play.EnterMuseum(fixture, a => a.GuideId = 1);
        Play.Tap("Museum/Booth1");
        Play.Tap("btnDig");
        Play.Until(() => Play.Text("Canvas/Wakeng/shovelVolumeText") == "10");
        // Spends all ten shovels on tiles 0 to 9; the ad button should then grant five, first on
        // the server's Account and then in the board text.
        for (int i = 0; i < 10; i++) Dig(i);
        Play.Tap("Canvas/AdAddDigNum/btn_addDigNum");
        Play.Until(() => player.Shovels == 5);
        Play.Until(() => Play.Text("Canvas/Wakeng/shovelVolumeText") == "5");
        Play.Tap("Canvas/Wakeng/closeBtn");
        Assert.Equal("挖宝还没结束，确定离开吗？", Play.Text("Canvas/Wakeng/exitConfirm/des"));
        // Leaving with shovels left needs confirmation; afterwards the server holds items 101 to
        // 105, and slot 4 carries a new tag.
        Play.Tap("Canvas/Wakeng/exitConfirm/btn_confirm");
        Play.Until(() => Play.Shown("Canvas/BoothProgress"));
        Play.Until(() => EngineHost.Find("Canvas/BoothProgress/items/4/newTag(Clone)"));
        Assert.Equal(new[] { 101, 102, 103, 104, 105 }, player.Items);
        Assert.Empty(EngineHost.Errors);
    }
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The windows of other versions (jobs 19-24): each opened through its own Open as a scene button would,
/// in a small "Museum" scene of its own objects, for one round against the server stand-in.
/// </summary>
[Collection("server")]
public class OtherVersionsTests : PlayTest
{
    readonly ServerFixture fixture;

    public OtherVersionsTests(ServerFixture fixture) => this.fixture = fixture;

    /// <summary>
    /// The scene must be registered before Play.Login, whose last step waits for the active scene
    /// to be Museum; one more frame follows before the test touches the window.
    /// </summary>
    void Enter(Action build, Action<Server.Account> setup = null)
    {
        Play.Reset();
        EngineHost.RegisterScene("Museum", build);
        Play.Login(fixture, setup);
        EngineHost.Step();
    }

    /// <summary>
    /// The object's name becomes the root of the paths the tests tap, such as Paoku/startBtn.
    /// </summary>
    static T Window<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The object is parented without keeping its world position, then given a localPosition, so x
    /// and y are relative to the parent: Place("leftPos", track, -150, 800) sits 800 above the
    /// track's origin.
    /// </summary>
    static Transform Place(string name, Component parent, float x, float y)
    {
        var t = new GameObject(name).transform;
        t.SetParent(parent.transform, false);
        t.localPosition = new Vector3(x, y);
        return t;
    }

    /// <summary>
    /// A prefab of T; with a size, it carries a box collider of that size, as the prefabs that touch do.
    /// </summary>
    static GameObject Prefab<T>(Component owner, float size = 0) where T : Component
    {
        // Registered with EngineHost under the component's type name; a null owner leaves
        // paokuMainGame unset, as CatchScene does, and a size of 0 adds no collider, as for the
        // scenery item.
        var p = EngineHost.CreatePrefab(typeof(T).Name);
        var c = p.AddComponent<T>();
        if (owner != null) EngineHost.SetField(c, "paokuMainGame", owner);
        if (c is GameDrop d) d.rectTrans = (RectTransform)p.transform;
        if (size > 0) p.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return p;
    }

    /// <summary>
    /// The runner's window: lanes at x -150 and 150, the runner at the bottom and the track's objects coming from 800 above.
    /// </summary>
    static PaokuMainGame RunnerScene()
    {
        var game = Window<PaokuMainGame>("Paoku");
        // The runner starts in the left lane at x -150, with lane targets at -150 and 150 at its
        // own height.
        var runner = Place("runner", game, -150, 0).gameObject.AddComponent<Runner>();
        EngineHost.SetField(runner, "leftPos", Place("laneLeft", game, -150, 0));
        EngineHost.SetField(runner, "rightPos", Place("laneRight", game, 150, 0));
        // A 100-unit box for the runner, against the 80-unit boxes of rewards and bandits.
        runner.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        var track = Window<ObjectCreater>("Track");
        EngineHost.SetField(track, "leftPos", Place("leftPos", track, -150, 800));
        EngineHost.SetField(track, "rightPos", Place("rightPos", track, 150, 800));
        // Each of the four reward fields gets its own Reward prefab with an 80-unit box.
        foreach (var f in new[] { "gob_gold", "gob_yuanbao", "gob_baoxiang", "gob_hongbao" }) EngineHost.SetField(track, f, Prefab<Reward>(game, 80));
        EngineHost.SetField(track, "gob_daozei", Prefab<Shanzei>(game, 80));
        // The scenery creator's gob_daozei takes an array holding one colliderless SceneItem
        // prefab.
        EngineHost.SetField(Window<SceneCreator>("Scenery"), "gob_daozei", new[] { Prefab<SceneItem>(game) });
        // The background whose uvRect.y the runner test expects to have moved off 0 by the end of
        // a run.
        Window<RawImage>("Back").gameObject.AddComponent<BackGroundRunner>();
        return game;
    }

    /// <summary>
    /// The catch window: drops fall from the thrower's row at 0 past the catcher's row 750 below.
    /// </summary>
    static GameJieBaoUI CatchScene()
    {
        var game = Window<GameJieBaoUI>("Jiebao");
        // Five drop prefabs with 60-unit boxes and no owner; the image and sprite arrays hold only
        // nulls.
        game.dropPre = Enumerable.Range(0, 5).Select(i => Prefab<GameDrop>(null, 60)).ToArray();
        game.playerTu = new Image[3];
        game.playerSprite = new Sprite[2];
        game.startSprite = new Sprite[2];
        game.dropGrid = (RectTransform)Place("dropGrid", game, 0, 0);
        // The catcher sits under a ground object 750 below the window's origin, with a 200 by 100
        // box.
        game.player = (RectTransform)Place("player", Place("ground", game, 0, -750), 0, 0);
        game.player.gameObject.AddComponent<GamePlayer>();
        game.player.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(200, 100);
        return game;
    }

    static FeibiaoUI DartsScene()
    {
        var ui = Window<FeibiaoUI>("Feibiao");
        var target = new GameObject("target");
        target.transform.SetParent(ui.transform, false);
        target.AddComponent<Text>();
        var item = target.AddComponent<FeibiaoItem>();
        EngineHost.SetField(item, "tittleId", 1601);
        EngineHost.SetField(item, "desId", 1602);
        // The target object carries the Text, the FeibiaoItem and the only button in btns, so
        // tapping Feibiao/target reaches that button.
        EngineHost.SetField(ui, "btns", new[] { target.AddComponent<Button>() });
        return ui;
    }

    /// <summary>
    /// One frame of a player who taps the runner into the lane of the nearest object not yet past it when that is a
    /// reward, away from it when it is a bandit, or, into a bandit, into the lane of the nearest such bandit.
    /// </summary>
    static void Steer(bool intoBandit)
    {
        var runner = EngineHost.Find("Paoku/runner").transform.position;
        var next = EngineHost.Find("Track").GetComponentsInChildren<ObjectBase>().Where(o => o.transform.position.y > runner.y - 100 && (!intoBandit || o is Shanzei))
            .OrderBy(o => o.transform.position.y).FirstOrDefault();
        // The target lane is left when next.x < 0 equals (intoBandit or next is a Reward); the
        // handler is tapped only when that differs from the runner's side. Example: a reward at x
        // 150 with the runner at -150 gives target right and runner left, so one tap; a bandit at
        // -150 while avoiding also gives target right.
        if (next != null && (next.transform.position.x < 0 == (intoBandit || next is Reward)) != runner.x < 0) EngineHost.Tap("Paoku/runner/handler");
    }

    /// <summary>
    /// Runs until the runner has picked up a reward and then run into a bandit.
    /// </summary>
    static void RunIntoRewardThenBandit()
    {
        // Each phase steers once a frame for up to 1800 frames; the coin text leaves X0 once a
        // reward counts.
        Play.Until(() => { Steer(false); return Play.Text("Paoku/coin") != "X0"; }, 1800);
        Play.Until(() => { Steer(true); return EngineHost.Find("Paoku/runner").GetComponent<Runner>().IsDead; }, 1800);
        // The death panel is awaited on its own, after IsDead turns true.
        Play.Until(() => EngineHost.Find("Paoku/roleDeadUI/gob_panel").activeSelf);
    }

    [Fact]
    public void RunnerPicksUpWhatItTouchesDiesOnABanditAndPaysTheTripleClaim()
    {
        PaokuMainGame game = null;
        Enter(() => game = RunnerScene());
        var gold = MainGame.Instance.Gold;
        game.Open();
        // A fresh account shows all three runs.
        Assert.Equal("3/3", Play.Text("Paoku/strengthText"));
        EngineHost.Tap("Paoku/startBtn");
        RunIntoRewardThenBandit();
        // A nonzero uvRect.y shows the background scrolled during the run.
        Assert.NotEqual(0f, EngineHost.Find("Back").GetComponent<RawImage>().uvRect.y);
        var coins = int.Parse(Play.Text("Paoku/coin").Substring(1));
        EngineHost.Tap("Paoku/roleDeadUI/closeBtn");
        Assert.Equal(coins.ToString(), Play.Text("Paoku/awardUI/coinText"));
        EngineHost.Tap("Paoku/awardUI/btnDuobeiLingqu");
        Play.Until(() => MainGame.Instance.PaoKuNum == 2);
        // The triple claim adds three times the collected coins, both locally and on the server,
        // spends one run and resets the counter to X0.
        Assert.Equal(gold + 3 * coins, MainGame.Instance.Gold);
        Assert.Equal(gold + 3 * coins, fixture.Server.Accounts[MainGame.Instance.UUID].Gold);
        Assert.Equal("2/3", Play.Text("Paoku/strengthText"));
        Assert.Equal("X0", Play.Text("Paoku/coin"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CatchTheTreasurePaysWhatWasCaughtOnLeaving()
    {
        GameJieBaoUI game = null;
        Enter(() => game = CatchScene());
        var gold = MainGame.Instance.Gold;
        game.Open();
        EngineHost.Tap("Jiebao/startBtn");
        // A press shorter than the 0.3 s hold moves the catcher one step, as a tap does.
        var x = game.player.anchoredPosition.x;
        EngineHost.Tap("Jiebao/leftBtn");
        var step = x - game.player.anchoredPosition.x;
        EngineHost.Tap("Jiebao/leftBtn", 8);
        Assert.True(step > 0);
        // Two one-step moves in total; the comparison is rounded to three decimal places.
        Assert.Equal(x - 2 * step, game.player.anchoredPosition.x, 3);
        // The catcher follows the thrower, then the first drop, one tap a frame, until that drop is caught or lands.
        GameDrop drop = null;
        Play.Until(() =>
        {
            // The first drop with type below 4 is picked once and kept; until one exists the
            // catcher follows the boss.
            drop ??= game.dropGrid.GetComponentsInChildren<GameDrop>().FirstOrDefault(d => d.type < 4);
            var dx = (drop ? drop.transform : game.boss).position.x - game.player.position.x;
            // A gap of 5 units or less makes no tap.
            if (Math.Abs(dx) > 5) EngineHost.Tap(dx < 0 ? "Jiebao/leftBtn" : "Jiebao/rightBtn");
            // drop is not null tests the C# reference while !drop uses Unity's conversion, false
            // once destroyed, so the loop ends only after the chosen drop existed and was then
            // destroyed, within 120 frames.
            return drop is not null && !drop;
        }, 120);
        // The caught coins follow the first character of alljinbi's text.
        var coins = int.Parse(game.alljinbi.text.Substring(1));
        // The player leaves just as a robber comes up, and the robber leaves with the round.
        Play.Until(() => !game.robber.gameObject.activeSelf);
        Play.Until(() => game.robber.gameObject.activeSelf);
        EngineHost.Tap("Jiebao/closeBtn");
        EngineHost.Tap("Jiebao/exitUI/btn_exit");
        EngineHost.Tap("Jiebao/awardUI/btnConfirm");
        Play.Until(() => MainGame.Instance.JieBaoNum == 2);
        Assert.True(coins > 0);
        // Leaving pays the caught coins once, untripled, on both sides, and spends one of the
        // three rounds.
        Assert.Equal(gold + coins, MainGame.Instance.Gold);
        Assert.Equal(gold + coins, fixture.Server.Accounts[MainGame.Instance.UUID].Gold);
        Assert.Equal("2/3", game.gameNum.text);
        Assert.True(game.startBtn.gameObject.activeSelf);
        Assert.False(game.robber.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ALoginShowsTheServersCountsOfTheDayAndARefusedRunnerResultEndsTheRun()
    {
        PaokuMainGame game = null;
        GameJieBaoUI jiebao = null;
        FeibiaoUI darts = null;
        var now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Enter(() => (game, jiebao, darts) = (RunnerScene(), CatchScene(), DartsScene()), a =>
        {
            // Played a run and a dart earlier today.
            (a.Day, a.Plays, a.PlayAds) = ((int)((now + 8 * 3600000L) / 86400000), new[] { 0, 2, 3 }, new[] { 0, 3, 3 });
            (a.Dart, a.DartCd) = (4, now + 299000);
        });
        game.Open();
        jiebao.Open();
        darts.Open();
        Assert.Equal("2/3", Play.Text("Paoku/strengthText"));
        Assert.Equal("3/3", jiebao.gameNum.text);
        Assert.Equal("(4/5)", Play.Text("Feibiao/feibiaoNumText"));
        Assert.True(EngineHost.Find("Feibiao/feibiaoLeftTime").activeSelf);
        // The account's runs are used up on another phone meanwhile.
        var account = fixture.Server.Accounts[MainGame.Instance.UUID];
        // With the server's runs at zero, the run's result is refused: the coins reset to X0, the
        // start button returns and the server's gold stays as read here.
        account.Plays[1] = 0;
        var gold = account.Gold;
        EngineHost.Tap("Paoku/startBtn");
        RunIntoRewardThenBandit();
        EngineHost.Tap("Paoku/roleDeadUI/closeBtn");
        EngineHost.Tap("Paoku/awardUI/btnConfirm");
        Play.Until(() => EngineHost.Find("Paoku/startBtn").activeSelf);
        Assert.Equal("X0", Play.Text("Paoku/coin"));
        EngineHost.Tap("Paoku/closeBtn");
        Assert.False(Play.Shown("Paoku"));
        Assert.Equal(gold, account.Gold);
    }

    [Fact]
    public void DartThrownForAnAdPaysGoldAndCoolsDown()
    {
        FeibiaoUI ui = null;
        Enter(() => ui = DartsScene());
        var gold = MainGame.Instance.Gold;
        ui.Open();
        // A new account shows 5/5; one ad-paid throw leaves 4/5, starts the cooldown within 60
        // frames, hides the panel and adds 1000 gold.
        Assert.Equal("(5/5)", Play.Text("Feibiao/feibiaoNumText"));
        EngineHost.Tap("Feibiao/target");
        Assert.Equal("看视频投一镖，投中得金币", Play.Text("Feibiao/desText"));
        EngineHost.Tap("Feibiao/dartConfirm");
        Play.Until(() => Play.Text("Feibiao/feibiaoNumText") == "(4/5)");
        Play.Until(() => EngineHost.Find("Feibiao/feibiaoLeftTime").activeSelf, 60);
        Assert.False(EngineHost.Find("Feibiao/feibiaoPanel").activeSelf);
        Assert.Equal(gold + 1000, MainGame.Instance.Gold);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DigTaskWithTheMapIsDoneAtOnceAndItsGoldCollected()
    {
        Enter(() => Window<RoleUI>("Role"));
        var gold = MainGame.Instance.Gold;
        // The worker must first reach its idle state text; digging with the map then finishes at
        // once and leaves 90 vitality.
        Play.Until(() => Play.Text("Role/stateText2") == "空闲中");
        Assert.Equal("挖宝人", Play.Text("Role/roleName"));
        EngineHost.Tap("Role/begainBtn");
        Assert.Equal("听说后山埋着宝贝，去挖挖看", Play.Text("Role/waobaoUI/des"));
        EngineHost.Tap("Role/waobaoUI/baotuWabao");
        Play.Until(() => Play.Text("Role/stateText2") == "挖到宝贝了");
        Assert.Equal(90, MainGame.Instance.Vitality);
        // Collecting adds 1000 gold, closes the reward panel and starts the rest countdown.
        EngineHost.Tap("Role/getRewardBtn");
        Assert.Equal("金币X1000", Play.Text("Role/lingjiangUI/rewardText"));
        EngineHost.Tap("Role/lingjiangUI/btnConfirm");
        Play.Until(() => Play.Text("Role/stateText2") == "休息一下");
        Assert.Equal(gold + 1000, MainGame.Instance.Gold);
        Assert.StartsWith("休息中：", Play.Text("Role/leftTimeText"));
        Assert.False(EngineHost.Find("Role/lingjiangUI").activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void IdentifyBetIsPlacedForAnAd()
    {
        JianbaoUI ui = null;
        Enter(() =>
        {
            ui = Window<JianbaoUI>("Jianbao");
            // Ten null buttons fill the selector's btns field.
            EngineHost.SetField(Window<SelectJianbaoNumberUI>("Select"), "btns", new Button[10]);
        });
        ui.Open();
        var confirm = EngineHost.Find("Jianbao/btn_confirm").GetComponent<Button>();
        // Waits for IdentifyStatus 1, then 30 more frames before the confirm button must be
        // interactable.
        Play.Until(() => MainGame.Instance.IdentifyStatus == 1);
        EngineHost.Step(30);
        Assert.True(confirm.interactable);
        Assert.Equal("100000", Play.Text("Jianbao/totalGold"));
        EngineHost.Tap("Jianbao/selectBtns");
        Assert.Equal("选择个位数字", Play.Text("Select/tittle"));
        EngineHost.Tap("Select/btns");
        EngineHost.Tap("Jianbao/btn_confirm");
        // IdentifyNumber stays -1 until the bet is placed; the placed number's ones digit must be
        // 0, after which the tips show and confirm turns non-interactable.
        Play.Until(() => MainGame.Instance.IdentifyNumber != -1);
        Assert.Equal(0, MainGame.Instance.IdentifyNumber % 10);
        Assert.True(EngineHost.Find("Jianbao/gob_tips").activeSelf);
        Assert.False(confirm.interactable);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ShopListsFiveStarItemsByPriceAndTheWheelStops()
    {
        ShopUI shop = null;
        AddGoldUI addGold = null;
        ZhuanpanUI wheel = null;
        Enter(() =>
        {
            shop = Window<ShopUI>("Shop");
            // Five null toggles fill the shop's toggles field.
            EngineHost.SetField(shop, "toggles", new Toggle[5]);
            var rect = Window<ScrollRect>("List");
            rect.content = (RectTransform)new GameObject("Content").transform;
            rect.content.SetParent(rect.transform, false);
            var cell = Window<ShopItem>("Cell");
            cell.transform.SetParent(rect.transform, false);
            EngineHost.SetField(cell, "stars", new GameObject[5]);
            // The circular scroll view takes Cell as its cell object; ten cells are expected under
            // Content, priced from 4000 in the first down to 400 in the last.
            rect.gameObject.AddComponent<CircularScrollView.UICircularScrollView>().m_CellGameObject = cell.gameObject;
            EngineHost.SetField(shop, "scrollRect", rect);
            addGold = Window<AddGoldUI>("AddGold");
            wheel = Window<ZhuanpanUI>("Wheel");
        });
        shop.Open();
        var cells = EngineHost.Find("List/Content").GetComponentsInChildren<ShopItem>();
        Assert.Equal(10, cells.Length);
        Func<int, string, string> text = (i, name) => cells[i].GetComponentsInChildren<Text>().First(t => t.name == name).text;
        Assert.Equal("4000", text(0, "price"));
        Assert.Equal("400", text(9, "price"));
        Assert.Equal("青花瓷瓶碎片", text(0, "itemName"));
        addGold.Open();
        Assert.True(EngineHost.Find("AddGold/gob_tips").activeSelf);
        var stopped = false;
        // The callback only sets stopped; within 300 frames the wheel must have called it and
        // hidden its window.
        wheel.Open(2, () => stopped = true);
        Play.Until(() => stopped, 300);
        Assert.False(wheel.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}

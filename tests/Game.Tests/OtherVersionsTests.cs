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
public class OtherVersionsTests
{
    readonly ServerFixture fixture;

    public OtherVersionsTests(ServerFixture fixture) => this.fixture = fixture;

    void Enter(Action build)
    {
        Play.Reset();
        EngineHost.RegisterScene("Museum", build);
        Play.Login(fixture);
        EngineHost.Step();
    }

    static T Window<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Prefab<T>(Component owner) where T : Component
    {
        var p = EngineHost.CreatePrefab(typeof(T).Name);
        var c = p.AddComponent<T>();
        if (owner != null) EngineHost.SetField(c, "paokuMainGame", owner);
        if (c is GameDrop d) d.rectTrans = (RectTransform)p.transform;
        return p;
    }

    [Fact]
    public void RunnerPaysTheTripleClaimAndUsesAPlay()
    {
        PaokuMainGame game = null;
        Enter(() =>
        {
            game = Window<PaokuMainGame>("Paoku");
            var track = Window<ObjectCreater>("Track");
            foreach (var f in new[] { "gob_gold", "gob_yuanbao", "gob_baoxiang", "gob_hongbao" }) EngineHost.SetField(track, f, Prefab<Reward>(game));
            EngineHost.SetField(track, "gob_daozei", Prefab<Shanzei>(game));
            EngineHost.SetField(Window<SceneCreator>("Scenery"), "gob_daozei", new[] { Prefab<SceneItem>(game) });
            Window<RawImage>("Back").gameObject.AddComponent<BackGroundRunner>();
        });
        var gold = MainGame.Instance.Gold;
        game.Open();
        Assert.Equal("3/3", Play.Text("Paoku/strengthText"));
        EngineHost.Tap("Paoku/startBtn");
        Play.Until(() => EngineHost.Find("Track/leftPos").transform.childCount + EngineHost.Find("Track/rightPos").transform.childCount > 0);
        EngineHost.Tap("Paoku/runner/handler");
        Assert.NotEqual(0f, EngineHost.Find("Back").GetComponent<RawImage>().uvRect.y);
        game.AddReward(RewardType.HONGBAO);
        game.GetComponentInChildren<Runner>().IsDead = true;
        Play.Until(() => EngineHost.Find("Paoku/roleDeadUI/gob_panel").activeSelf);
        EngineHost.Tap("Paoku/roleDeadUI/closeBtn");
        Assert.Equal("10", Play.Text("Paoku/awardUI/coinText"));
        EngineHost.Tap("Paoku/awardUI/btnDuobeiLingqu");
        Play.Until(() => MainGame.Instance.PaoKuNum == 2);
        Assert.Equal(gold + 30, MainGame.Instance.Gold);
        Assert.Equal("2/3", Play.Text("Paoku/strengthText"));
        Assert.Equal("X0", Play.Text("Paoku/coin"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CatchTheTreasurePaysWhatWasCaughtOnLeaving()
    {
        GameJieBaoUI game = null;
        Enter(() =>
        {
            game = Window<GameJieBaoUI>("Jiebao");
            game.dropPre = Enumerable.Range(0, 5).Select(i => Prefab<GameDrop>(null)).ToArray();
            game.playerTu = new Image[3];
            game.playerSprite = new Sprite[2];
            game.startSprite = new Sprite[2];
        });
        var gold = MainGame.Instance.Gold;
        game.Open();
        EngineHost.Tap("Jiebao/startBtn");
        GameDrop drop = null;
        Play.Until(() => (drop = game.dropGrid.GetComponentsInChildren<GameDrop>().FirstOrDefault(d => d.type < 4)) != null);
        drop.OnCollision();
        var coins = int.Parse(game.alljinbi.text.Substring(1));
        EngineHost.Tap("Jiebao/closeBtn");
        EngineHost.Tap("Jiebao/exitUI/btn_exit");
        EngineHost.Tap("Jiebao/awardUI/btnConfirm");
        Play.Until(() => MainGame.Instance.JieBaoNum == 2);
        Assert.True(coins > 0);
        Assert.Equal(gold + coins, MainGame.Instance.Gold);
        Assert.Equal("2/3", game.gameNum.text);
        Assert.True(game.startBtn.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DartThrownForAnAdPaysGoldAndCoolsDown()
    {
        FeibiaoUI ui = null;
        Enter(() =>
        {
            ui = Window<FeibiaoUI>("Feibiao");
            var target = new GameObject("target");
            target.transform.SetParent(ui.transform, false);
            target.AddComponent<Text>();
            var item = target.AddComponent<FeibiaoItem>();
            EngineHost.SetField(item, "tittleId", 1601);
            EngineHost.SetField(item, "desId", 1602);
            EngineHost.SetField(ui, "btns", new[] { target.AddComponent<Button>() });
        });
        var gold = MainGame.Instance.Gold;
        ui.Open();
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
        Play.Until(() => Play.Text("Role/stateText2") == "空闲中");
        Assert.Equal("挖宝人", Play.Text("Role/roleName"));
        EngineHost.Tap("Role/begainBtn");
        Assert.Equal("听说后山埋着宝贝，去挖挖看", Play.Text("Role/waobaoUI/des"));
        EngineHost.Tap("Role/waobaoUI/baotuWabao");
        Play.Until(() => Play.Text("Role/stateText2") == "挖到宝贝了");
        Assert.Equal(90, MainGame.Instance.Vitality);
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
            EngineHost.SetField(Window<SelectJianbaoNumberUI>("Select"), "btns", new Button[10]);
        });
        ui.Open();
        var confirm = EngineHost.Find("Jianbao/btn_confirm").GetComponent<Button>();
        Play.Until(() => MainGame.Instance.IdentifyStatus == 1);
        EngineHost.Step(30);
        Assert.True(confirm.interactable);
        Assert.Equal("100000", Play.Text("Jianbao/totalGold"));
        EngineHost.Tap("Jianbao/selectBtns");
        Assert.Equal("选择个位数字", Play.Text("Select/tittle"));
        EngineHost.Tap("Select/btns");
        EngineHost.Tap("Jianbao/btn_confirm");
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
            EngineHost.SetField(shop, "toggles", new Toggle[5]);
            var rect = Window<ScrollRect>("List");
            rect.content = (RectTransform)new GameObject("Content").transform;
            rect.content.SetParent(rect.transform, false);
            var cell = Window<ShopItem>("Cell");
            cell.transform.SetParent(rect.transform, false);
            EngineHost.SetField(cell, "stars", new GameObject[5]);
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
        wheel.Open(2, () => stopped = true);
        Play.Until(() => stopped, 300);
        Assert.False(wheel.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}

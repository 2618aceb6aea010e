/*
 * Builds the Start and Museum scenes in code and registers the two builders with the engine host
 * by name. Each builder clears a cache that maps slash paths to objects, then creates objects by
 * path. It adds components or reuses ones already there, and assigns component fields, by name
 * where they are not set directly. Objects passed active false are built hidden. Prefabs are
 * cached under their own names, so later paths rooted at a prefab name build children inside that
 * prefab.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The scenes Start and Museum as the editor would save them: objects, components and the few counts, ids and
/// wirings the code cannot infer. References left empty are filled with blank objects by the engine.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps each full path, or a prefab name, to its object. It is replaced at the start of each
    /// builder, so paths from the scene built before are made anew.
    /// </summary>
    static Dictionary<string, GameObject> made;

    public static void Register()
    {
        EngineHost.RegisterScene("Start", Start);
        EngineHost.RegisterScene("Museum", Museum);
    }

    /// <summary>
    /// The object at path, made with its parents on first use; a path rooted at a prefab stays inside it.
    /// </summary>
    static GameObject Add(string path, bool active = true)
    {
        // The recursion makes parents first: "Canvas/Terms/panel" adds "Canvas/Terms", which adds
        // "Canvas". Each object is named after the last segment of its path.
        if (!made.TryGetValue(path, out var go))
        {
            int i = path.LastIndexOf('/');
            go = made[path] = new GameObject(path[(i + 1)..]);
            // A path without a slash has i = -1 and stays a root. A path such as "Coin/x" finds
            // the prefab cached under "Coin" and is built inside it.
            if (i > 0) go.transform.SetParent(Add(path[..i]).transform, false);
        }
        // This only deactivates. A later call with active false hides an object that was already
        // made, but the default true never reactivates one.
        if (!active) go.SetActive(false);
        return go;
    }

    static T Comp<T>(string path, bool active = true) where T : Component
    {
        var go = Add(path, active);
        // Reusing the existing component lets one path be fetched several times. For example,
        // "Canvas/Hongbao" is built hidden for btnTixian and fetched again later, and both calls
        // get the same HongbaoUI.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static Transform At(string path, float x, float z)
    {
        var t = Add(path).transform;
        // Places the object on the ground plane at y 0, with x and z as the coordinates the
        // downward camera sees.
        t.position = new Vector3(x, 0, z);
        return t;
    }

    /// <summary>
    /// Overwrites any cached entry under that name, so later Add calls with that root resolve into
    /// the prefab.
    /// </summary>
    static GameObject Prefab(string name) => made[name] = EngineHost.CreatePrefab(name);

    /// <summary>
    /// Assigns the field whose name is given as a string, through EngineHost.
    /// </summary>
    static void Set(object target, string field, object value) => EngineHost.SetField(target, field, value);

    static Button Opens(string path, UIBaseView window)
    {
        var b = Comp<Button>(path);
        // Clicking calls the window's parameterless Open; the window object itself is built hidden
        // by the caller.
        b.onClick.AddListener(window.Open);
        return b;
    }

    /// <summary>
    /// The canvas both scenes share: screen fit and the network-lost dialog.
    /// </summary>
    static void Canvas()
    {
        // 1080x1920 is the same screen size that Program's help text gives for press coordinates.
        Comp<CanvasScaler>("Canvas").referenceResolution = new Vector2(1080, 1920);
        Comp<ScreenMatch>("Canvas");
        var net = Comp<NetDisconnect>("Canvas/NetDisconnect");
        Set(net, "gob_panel", Add("Canvas/NetDisconnect/panel", false));
        Set(net, "btnRelogin", Comp<Button>("Canvas/NetDisconnect/panel/btnRelogin"));
    }

    static void Start()
    {
        // Clears the cache so Start's paths are built from scratch.
        made = new Dictionary<string, GameObject>();
        Canvas();
        Comp<LogoClose>("Canvas/Logo");
        var game = Comp<GameStart>("GameStart");
        Set(game, "versionText", Comp<Text>("Canvas/Version"));
        Set(game, "shalou", Add("Canvas/Loading", false));
        Comp<VersionInfoUI>("Canvas/VersionInfo", false);
        Comp<MaintainNoticeUI>("Canvas/MaintainNotice", false);
        var login = Comp<LoginManager>("Canvas/Login");
        Set(login, "btnVisitor", Comp<Button>("Canvas/Login/btnVisitor", false));
        Set(login, "btnWeChat", Comp<Button>("Canvas/Login/btnWeChat", false));
        var terms = Comp<FuwuxiyiShow>("Canvas/Terms");
        terms.gob_fuwuwenben = Add("Canvas/Terms/panel", false);
        terms.btn_confirm = Comp<Button>("Canvas/Terms/panel/btnAgree");
        terms.btn_cancle = Comp<Button>("Canvas/Terms/panel/btnRefuse");
        terms.btn_fuwuxieyi = Comp<Button>("Canvas/Terms/panel/btnService");
        terms.btn_yinsizhengce = Comp<Button>("Canvas/Terms/panel/btnPrivacy");
        terms.gob_fuwuxieyi = Comp<TextScrollUI>("Canvas/Terms/service", false);
        terms.gob_yinsizhengce = Comp<TextScrollUI>("Canvas/Terms/privacy", false);
        Comp<SDKManager>("SDKManager");
        Comp<TimeManager>("TimeManager");
    }

    static void Museum()
    {
        made = new Dictionary<string, GameObject>();
        // Adds an Image component to each model asset listed in ModelData that does not have one
        // yet.
        foreach (var m in Resources.Load<ModelVO>("Data/ModelData").model)
        {
            var art = (GameObject)Resources.Load(m.model);
            if (!art.GetComponent<Image>()) art.AddComponent<Image>();
        }

        // The world: a top-down camera, the floor the map pan and the coins are picked on, booths, visitors, the bus.
        var cam = Comp<Camera>("Main Camera");
        // The camera sits 10 units up and is pitched 90 degrees, so it looks straight down onto
        // the x-z plane.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        // The box is 20 wide on x and 40 deep on z. Its centre at -0.2 with height 0.2 spans y
        // from -0.3 to -0.1, just under the ground plane.
        var floor = Comp<BoxCollider>("Museum/Floor");
        (floor.center, floor.size) = (new Vector3(0, -0.2f, 0), new Vector3(20, 0.2f, 40));
        // Moved to z -5, the floor covers z from -25 to 15, which contains the map limits 1 and
        // -13 set below.
        At("Museum/Floor", 0, -5).gameObject.layer = Constant.MapLayer;
        Comp<BoothManager>("BoothManager");
        // There is one UnlockTag prefab, and the same object is given to every booth as
        // gob_unlock.
        Prefab("UnlockTag");
        Comp<UnlockBoothTag>("UnlockTag").gob_lock = Add("UnlockTag/lock");
        Comp<Text>("UnlockTag/price");
        for (int id = 1; id <= 3; id++)
        {
            var path = "Museum/Booth" + id;
            var booth = Comp<Booth>(path);
            booth.id = id;
            // Worked positions: booth 1 is at x 0, z -8; booth 2 at x -1.5, z -6; booth 3 at x
            // 1.5, z -4.
            At(path, id == 1 ? 0 : id == 2 ? -1.5f : 1.5f, -10 + 2 * id);
            booth.rects = new[] { new Rect(0, -1, 0.6f, 0.2f) };
            // Each booth gets its own prefab, BoothType1 to BoothType3, which the next two lines
            // give a BoothForUI and an Image.
            booth.boothType = Prefab("BoothType" + id);
            Comp<BoothForUI>("BoothType" + id);
            Comp<Image>("BoothType" + id);
            Set(booth, "gob_unlock", Add("UnlockTag"));
            Set(booth, "pointLight", Add(path + "/pointLight", false));
            Set(booth, "gob_backlight", Add(path + "/backlight", false));
        }
        var map = Comp<MapTouchController>("MapTouchController");
        map.touchCamera = cam;
        // One map with id 1 spans z from -13 to 1, and its centre z -6 is halfway between them.
        // The controller's own top_z and bottom_z repeat the same limits.
        map.maps = new[] { new MapInfo { id = 1, center = new Vector2(0, -6), top = 1, bottom = -13 } };
        (map.top_z, map.bottom_z) = (1, -13);

        var coin = Prefab("Coin");
        coin.tag = "coin";
        Comp<Coin>("Coin");
        // The coin prefab gets a 0.3-unit cube collider, so picks can hit it.
        Comp<BoxCollider>("Coin").size = new Vector3(0.3f, 0.3f, 0.3f);
        Comp<SpawnPool>("CoinPool").poolName = "poolManager";
        Set(Comp<CoinManager>("CoinManager"), "coin", coin);

        var visitor = Prefab("Visitor");
        Comp<ActorRoleAIController>("Visitor");
        Comp<SpriteRenderer>("Visitor");
        Comp<LayerSet>("Visitor");
        var anim = Comp<ActorAnimator>("Visitor");
        Set(anim, "_animator", Comp<Animator>("Visitor"));
        Set(anim, "_navAgent", Comp<NavMeshAgent>("Visitor"));
        // gob_trans is the visitor prefab's own root transform.
        Set(anim, "gob_trans", visitor.transform);
        var creator = Comp<ActorRoleCreator>("ActorRoleCreator");
        // Every visitor is made from this one prefab.
        creator.gob_actor = new[] { visitor };
        // Entrances are at x ±3 and exits at x ±6, all at z -10.7. That is between the bus at z
        // -11.5 and the first booth at z -8.
        Set(creator, "createTrans", new[] { At("Museum/EntranceL", -3, -10.7f), At("Museum/EntranceR", 3, -10.7f) });
        Set(creator, "destroyTrans", new[] { At("Museum/ExitL", -6, -10.7f), At("Museum/ExitR", 6, -10.7f) });
        Set(creator, "bus", At("Museum/Bus", 0, -11.5f).gameObject);
        Comp<SpriteRenderer>("Museum/Bus");
        Comp<LayerSet>("Museum/Bus");

        // The UI: the main bar with the buttons that open the windows, the booth window and its dig board, popups.
        Canvas();
        Comp<Camera>("UIWindowManager/UICamera");
        var main = Comp<MuseumMainUI>("Canvas/Main");
        // gob_bus holds only the main bar object.
        Set(Comp<UIWindowManager>("UIWindowManager"), "gob_bus", new[] { main.gameObject });
        Comp<GoldBar>("Canvas/Main/GoldBar");
        Comp<DiamondBar>("Canvas/Main/DiamondBar");
        Comp<PlayerCoinShow>("Canvas/Main/CoinShow");
        // btnTixian opens the hidden Hongbao window. The button's own object becomes gob_tixian,
        // which MuseumMainUI.SetTixianBtnOpen shows and hides.
        Set(main, "gob_tixian", Opens("Canvas/Main/btnTixian", Comp<HongbaoUI>("Canvas/Hongbao", false)).gameObject);
        Opens("Canvas/Main/btnInvite", Comp<FenxiangUI>("Canvas/Fenxiang", false));
        Opens("Canvas/Main/btnSetting", Comp<SettingUI>("Canvas/Setting", false));

        var booths = Comp<BoothProgressUI>("Canvas/BoothProgress", false);
        Comp<HorizontalLayoutGroup>("Canvas/BoothProgress/buttons");
        Set(booths, "closeBtn", Comp<Button>("Canvas/BoothProgress/buttons/btnBoothClose"));
        Set(booths, "btn_confirm", Comp<Button>("Canvas/BoothProgress/buttons/btnUnlock"));
        Set(booths, "btn_dig", Comp<Button>("Canvas/BoothProgress/buttons/btnDig"));
        var slots = new Transform[6];
        // Six item slots named 0 to 5 under items.
        for (int i = 0; i < slots.Length; i++) slots[i] = Add("Canvas/BoothProgress/items/" + i).transform;
        Set(booths, "itemRoots", slots);
        Set(booths, "newTag", Add("Canvas/BoothProgress/newTag", false));
        Set(booths, "backLight", Add("Canvas/BoothProgress/backLight", false));

        var tile = Prefab("DigTile");
        var box = Comp<DigBoxItem>("DigTile");
        box.surfaceImg = Comp<Image>("DigTile/surface");
        box.gob_effect = Add("DigTile/effect", false);
        Set(box, "map", Comp<Image>("DigTile/map"));
        Prefab("FoundItem");
        Comp<Text>("FoundItem/name");
        var dig = Comp<WakengManager>("Canvas/Wakeng", false);
        Set(dig, "tuGrid", Comp<GridLayoutGroup>("Canvas/Wakeng/board"));
        // The dig board instantiates the DigTile prefab. The DigBoxItem of that same prefab is
        // also given to the scene below as both gezi and digItem.
        Set(dig, "pref", tile);
        Set(dig, "gob_start", Add("Canvas/Wakeng/start", false));
        Set(dig, "gob_end", Add("Canvas/Wakeng/end", false));
        Set(dig, "boxGaizi", Add("Canvas/Wakeng/lid", false).transform);
        Comp<ExitConfirmUI>("Canvas/Wakeng/exitConfirm", false);
        // Found items are shown by copying the FoundItem prefab, which has a name text.
        Set(Comp<DigCollectItem>("Canvas/Wakeng/collect"), "itemTransPrefab", Add("FoundItem").transform);
        var scene = Comp<Digscene>("Canvas/Wakeng/scene");
        var looks = new DigsceneItem[3];
        // Three scene looks, each with one blank sprite and the same click sound.
        for (int i = 0; i < looks.Length; i++) looks[i] = new DigsceneItem { gezi = new[] { new Sprite() }, clickSound = "Audio/wabao" };
        Set(scene, "items", looks);
        Set(scene, "gezi", box);
        Set(scene, "digItem", box);
        Comp<AdAddDigNum>("Canvas/AdAddDigNum", false);

        // This is the same HongbaoUI built hidden for btnTixian, and it stays hidden because Comp
        // never reactivates.
        var cash = Comp<HongbaoUI>("Canvas/Hongbao");
        var group = Comp<ToggleGroup>("Canvas/Hongbao/tiers");
        // Four cash-out tiers live under tiers/1 to tiers/4. Their toggles share one ToggleGroup,
        // and the money and need texts use the same index as their toggle.
        var toggles = new Toggle[4];
        var money = new Text[4];
        var need = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            var path = "Canvas/Hongbao/tiers/" + (i + 1);
            toggles[i] = Comp<Toggle>(path);
            toggles[i].group = group;
            money[i] = Comp<Text>(path + "/money");
            need[i] = Comp<Text>(path + "/need");
        }
        Set(cash, "toggles", toggles);
        Set(cash, "txtGetMoney", money);
        Set(cash, "txtNeedZuanDes", need);
        Set(cash, "fuwu", Comp<TextScrollUI>("Canvas/Hongbao/service", false));
        Set(cash, "yinsi", Comp<TextScrollUI>("Canvas/Hongbao/privacy", false));
        Comp<ConfirmUI>("Canvas/Hongbao/confirm", false);
        Comp<TixianRecordUI>("Canvas/Hongbao/record", false);
        Comp<RecordItem>("Canvas/Hongbao/record/item", false);

        Comp<ResultPanel>("Canvas/Fenxiang/result", false);
        var friend = Comp<FriendItem>("Canvas/Fenxiang/result/scroll/item", false);
        Set(Comp<ScrollViewportExtend>("Canvas/Fenxiang/result/scroll"), "item", friend.gameObject);
        (friend.sprBgs, friend.redBags) = (new Sprite[2], new RedBagItem[3]);
        // Three red bags, redBag0 to redBag2. Each gets two-slot background and tag arrays left
        // with null entries, plus a count text with an Outline.
        for (int i = 0; i < friend.redBags.Length; i++)
        {
            var bag = friend.redBags[i] = Comp<RedBagItem>("Canvas/Fenxiang/result/scroll/item/redBag" + i);
            (bag.sprBg, bag.goTags) = (new Sprite[2], new GameObject[2]);
            bag.txtFCanGetNum = Comp<Text>("Canvas/Fenxiang/result/scroll/item/redBag" + i + "/fCanGetNum");
            Comp<Outline>("Canvas/Fenxiang/result/scroll/item/redBag" + i + "/fCanGetNum");
        }

        Comp<Text>("Canvas/Setting/service").text = "1551";
        Comp<MultilingualText>("Canvas/Setting/service");

        var guide = Comp<GuideManager>("Canvas/GuideManager");
        // Both guide hands, the mask and the title start hidden.
        Set(guide, "gob_hand", Add("Canvas/GuideManager/hand", false));
        Set(guide, "gob_hand2", Add("Canvas/GuideManager/hand2", false));
        Set(guide, "mask", Add("Canvas/GuideManager/mask", false).transform);
        Set(guide, "tittle", Comp<Image>("Canvas/GuideManager/title", false));
        Set(Comp<GuideBoxUI>("Canvas/GuideBox"), "gob_panel", Add("Canvas/GuideBox/panel", false));
        Comp<GuideAni>("Canvas/GuideBox/ani");
        Set(Comp<MessageShow>("Canvas/MessageShow"), "uiText", Comp<Text>("Canvas/MessageShow/toast", false));
    }
}

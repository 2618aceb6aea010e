/*
 * Runs one catch-game round inside a UI view. A boss wanders left and right dropping four kinds of
 * pickups, a robber pops up and throws a drop that ends the round, and the player slides along a
 * clamped track to catch them. GameInit resets everything and shows the start button. GameStart
 * creates the countdown timer and sets isPlay, which Update, the timer handler, the boss tween
 * chain and the robber coroutine all check before acting. Catches reported by GameDrop update the
 * counters and the capped total. Death, timeout or exit pause the round and hand the totals to
 * MainGame through the award flow, whose callback runs GameInit again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameJieBaoUI : UIBaseView
{
    public RectTransform player;

    public RectTransform boss;

    public RectTransform robber;

    public GameObject[] dropPre;

    public Sprite[] playerSprite;

    public Sprite[] startSprite;

    public Image[] playerTu;

    public RectTransform dropGrid;

    public GameObject bombPre;

    public RectTransform bombGrid;

    public Button leftBtn;

    public Button rightBtn;

    public Button startBtn;

    public Text jinbi;

    public Text yuanbao;

    public Text hongbao;

    public Text baoxiang;

    public Text alljinbi;

    public Text shijian;

    public Text gameNum;

    public GameAwardUI awardUI;

    public RoleDeadUI roleDeadUI;

    //接包次数增加
    public AddGameNumUI addGameNumUI;
    public ExitUI exitUI;

    /// <summary>
    /// Set once an ad revive has been used this round; a second death then goes straight to the
    /// award panel. The flag is sent as 1 or 0 with every settlement request.
    /// </summary>
    private bool reLife;

    private int jinbiNum;

    private int yuanbaoNum;

    private int hongbaoNum;

    private int baoxiangNum;

    private int alljinbiNum;

    /// <summary>
    /// True only while a round is running; pausing works by clearing it, which stops drops,
    /// robbers, the countdown and the boss's next move.
    /// </summary>
    private bool isPlay;

    /// <summary>
    /// False from a robber hit until a revive or reset; while it is false, Close does nothing.
    /// </summary>
    private bool isLife;

    private Tweener twMove;

    /// <summary>
    /// One flashing tween slot per playerTu image, with matching indexes; the entries stay null
    /// until the first revive.
    /// </summary>
    private Tweener[] twPlayer;

    /// <summary>
    /// These are ints, so Random.Range uses its integer overload and picks boss targets in 90..677;
    /// ShowRobber reuses the same range.
    /// </summary>
    private int bossMove_min = 90;

    private int bossMove_max = 678;

    private float bossSpeed = 120f;

    /// <summary>
    /// Seconds between boss drops. time starts at 0.2, so the first drop comes about 0.3 s into the
    /// first round; GameInit resets neither this timer nor the robber timer.
    /// </summary>
    private float interval = 0.5f;

    private float time = 0.2f;

    /// <summary>
    /// A robber is launched each time robber_time reaches 1 s; starting at 0.4 puts the first one
    /// about 0.6 s into the first round.
    /// </summary>
    private float robber_interval = 1f;

    private float robber_time = 0.4f;

    private int playerMove_min = 72;

    private int playerMove_max = 650;

    private float playerMoveSpeed = 220f;

    /// <summary>
    /// Latched by a long press and cleared on release; while it is set, Update moves the player
    /// every frame in direction moveVec.
    /// </summary>
    private bool isKeepLong = false;

    private int moveVec = 1;

    /// <summary>
    /// Remaining invulnerability in seconds; while it is above zero, a robber drop is consumed
    /// without harm.
    /// </summary>
    private float playerWudi;

    private float timeWudi = 3f;

    /// <summary>
    /// Values parsed from configuration in Awake: vc44 to vc47 weight the four pickup counters into
    /// AlljinbiNum, vc49 caps that total and vc42 is the starting gameTime.
    /// </summary>
    private float vc44;

    private float vc45;

    private float vc46;

    private float vc47;

    private int vc49;

    private long vc42;

    /// <summary>
    /// Drops currently on screen, kept so they can be paused, resumed and cleared together.
    /// </summary>
    private List<GameDrop> gameDrops = new List<GameDrop>();

    /// <summary>
    /// This ease rises from 0 to 1 at the midpoint and falls back to 0, so each one-second colour
    /// loop in ReturnGame fades to gray and back to white instead of jumping.
    /// </summary>
    public static AnimationCurve curve = new AnimationCurve(new Keyframe[3]
    {
        new Keyframe(0f, 0f),
        new Keyframe(0.5f, 1f),
        new Keyframe(1f, 0f)
    });

    /// <summary>
    /// Each counter property writes through to its label as "X" plus the value, so assign through
    /// the property rather than the field to keep the display in step.
    /// </summary>
    private int JinbiNum
    {
        get
        {
            return jinbiNum;
        }
        set
        {
            jinbiNum = value;
            jinbi.text = "X" + jinbiNum;
        }
    }

    private int YuanbaoNum
    {
        get
        {
            return yuanbaoNum;
        }
        set
        {
            yuanbaoNum = value;
            yuanbao.text = "X" + yuanbaoNum;
        }
    }

    private int HongbaoNum
    {
        get
        {
            return hongbaoNum;
        }
        set
        {
            hongbaoNum = value;
            hongbao.text = "X" + hongbaoNum;
        }
    }

    private int BaoxiangNum
    {
        get
        {
            return baoxiangNum;
        }
        set
        {
            baoxiangNum = value;
            baoxiang.text = "X" + baoxiangNum;
        }
    }

    private int AlljinbiNum
    {
        get
        {
            return alljinbiNum;
        }
        set
        {
            alljinbiNum = value;
            alljinbi.text = "X" + alljinbiNum;
        }
    }

    private Timer timer;

    private long gameTime;

    /// <summary>
    /// Parses the configuration values once; a non-numeric entry makes Parse throw here, before any
    /// round starts.
    /// </summary>
    private void Awake()
    {
        twPlayer = new Tweener[playerTu.Length];
        vc44 = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(44).configure);
        vc45 = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(45).configure);
        vc46 = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(46).configure);
        vc47 = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(47).configure);
        vc49 = int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(49).configure);
        vc42 = long.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(42).configure);
    }

    private void OnEnable()
    {
        SingleTonBase<AudioController>.Instance.BGMPlay("Audio/game_2_yinyue", 1f, true);
    }

    /// <summary>
    /// Each arrow button gets a click handler plus long-press and release handlers; the long-press
    /// path drives continuous movement from Update. The OnJieBaoNumChanged subscription keeps the
    /// start sprite and play count current while the view exists.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        leftBtn.AddListener(OnLeftBtnClick, "Audio/UI_tongyong");
        rightBtn.AddListener(OnRightBtnClick, "Audio/UI_tongyong");
        startBtn.AddListener(() =>
        {
            GameStart();
        }, "Audio/UI_tongyong");
        MainGame.Instance.OnJieBaoNumChanged += OnJieBaoNumChanged;

        EventTriggerListener.Get(leftBtn.gameObject).SetLongFun(OnBtnLong);
        EventTriggerListener.Get(leftBtn.gameObject).onUp = OnLongUp;

        EventTriggerListener.Get(rightBtn.gameObject).SetLongFun(OnBtnLong);
        EventTriggerListener.Get(rightBtn.gameObject).onUp = OnLongUp;
    }

    public override void Open()
    {
        base.Open();
        GameInit();
    }

    /// <summary>
    /// Before a round starts, this closes the view and switches the background music back.
    /// Mid-round, it pauses and offers to continue or leave. Leaving settles straight away when
    /// nothing was earned, and otherwise goes through the award panel.
    /// </summary>
    protected override void Close()
    {
        if (isLife)
        {
            if (startBtn.gameObject.activeSelf)
            {
                base.Close();
                SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop", 1f, true);
            }
            else
            {
                OnPause();
                exitUI.Open(() =>
                {
                    ReturnGame(false);
                }, () =>
                {
                    if (AlljinbiNum > 0)
                    {
                        OpenAwardPanel();
                    }
                    else
                    {
                        int reB = reLife ? 1 : 0;
                        MainGame.Instance.RequestJiebaoCalc(1, JinbiNum, YuanbaoNum, HongbaoNum, BaoxiangNum, reB, AlljinbiNum, ConfirmExit);
                    }
                }
                );

                isPlay = false;
            }
        }
    }

    private void GameInit()
    {
        if (gameDrops.Count > 0)
        {
            // Walking backwards keeps each Remove from shifting entries that have not been visited
            // yet.
            for (int i = gameDrops.Count - 1; i >= 0; i--)
            {
                gameDrops[i].Delete();
                gameDrops.Remove(gameDrops[i]);
            }
        }
        gameDrops.Clear();

        float left = UnityEngine.Random.Range(bossMove_min, bossMove_max);
        boss.anchoredPosition = new Vector2(left, 27f);
        player.anchoredPosition = new Vector2(340f, 66f);
        playerWudi = 0f;
        JinbiNum = 0;
        YuanbaoNum = 0;
        HongbaoNum = 0;
        BaoxiangNum = 0;
        AlljinbiNum = 0;
        gameTime = vc42;
        isKeepLong = false;
        reLife = false;
        isPlay = false;
        // A robber still waiting from the last round leaves with it, so it throws nothing at the next start.
        StopAllCoroutines();
        robber.gameObject.SetActive(false);
        twMove?.Kill();
        isLife = true;
        playerWudi = 0f;
        playerTu[0].sprite = playerSprite[0];
        playerTu[1].gameObject.SetActive(true);
        playerTu[2].gameObject.SetActive(true);
        for (int i = 0; i < playerTu.Length; i++)
        {
            if (twPlayer[i] != null)
            {
                // Kill leaves the image at whatever shade it had reached, so the colour is forced
                // back to white afterwards.
                twPlayer[i].ChangeEndValue(Color.white, -1f);
                twPlayer[i].Kill();
                playerTu[i].color = Color.white;
            }
        }
        shijian.text = Utility.GetTimeStr(gameTime, true);
        startBtn.gameObject.SetActive(true);
        // The start sprite shows whether any plays remain, the same count that GameStart checks.
        if (MainGame.Instance.JieBaoNum <= 0)
        {
            startBtn.image.sprite = startSprite[1];
        }
        else
        {
            startBtn.image.sprite = startSprite[0];
        }

        // The label reads remaining plays over the configured limit, e.g. "3/5".
        gameNum.text = MainGame.Instance.JieBaoNum + "/" + int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(36).configure);
    }

    /// <summary>
    /// With plays left, this creates the countdown timer, hides the start button and starts the
    /// boss. With none, it opens the add-plays dialog, whose confirm asks MainGame for an ad ticket
    /// and resets the view.
    /// </summary>
    private void GameStart()
    {
        if (MainGame.Instance.JieBaoNum > 0)
        {
            timer = new Timer(1f);
            timer.Elapsed = UpdateTime;
            isPlay = true;
            startBtn.gameObject.SetActive(false);
            SingleTonBase<AudioController>.Instance.SoundPlay("Audio/UI_kaishiwabao", 0.8f);
            BossMove();
        }
        else
        {
            addGameNumUI.Open(() =>
            {
                DebugUtil.Log("加接宝次数！", null);
                MainGame.Instance.RequestJiebaoAdTicket();
                GameInit();
            }, MainGame.Instance.JieBaoAdNum, int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(37).configure), 2);

        }
    }

    private void OnJieBaoNumChanged()
    {
        if (MainGame.Instance.JieBaoNum <= 0)
        {
            startBtn.image.sprite = startSprite[1];
        }
        else
        {
            startBtn.image.sprite = startSprite[0];
        }

        gameNum.text = MainGame.Instance.JieBaoNum + "/" + int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(36).configure);
    }

    /// <summary>
    /// Duration comes from distance at constant speed: moving from x 90 to 330 takes 240 / 120 = 2
    /// s. Each completion chains another move while isPlay holds, so a pause ends the chain and
    /// ReturnGame restarts it.
    /// </summary>
    private void BossMove()
    {
        float left = UnityEngine.Random.Range(bossMove_min, bossMove_max);
        float t = Mathf.Abs(left - boss.anchoredPosition.x) / bossSpeed;
        twMove = boss.DOAnchorPosX(left, t).OnComplete(delegate
        {
            if (isPlay)
            {
                BossMove();
            }
        });
    }

    private void InitDrop(int type = -1)
    {
        // With a roll r in 0..1: r > 0.3 gives type 0 (about 70%), 0.15 < r ≤ 0.3 gives type 1
        // (15%), 0.05 < r ≤ 0.15 gives type 2 (10%) and the rest give type 3 (5%). Type 4 only
        // arrives as an argument from ShowRobber.
        if (type == -1)
        {
            float num = UnityEngine.Random.Range(0f, 1f);
            if (num > 0.3f)
            {
                type = 0;
            }
            else if (num <= 0.3f && num > 0.15f)
            {
                type = 1;
            }
            else if (num <= 0.15f && num > 0.05f)
            {
                type = 2;
            }
            else
            {
                type = 3;
            }
        }

        GameObject pre = UnityEngine.Object.Instantiate(dropPre[type], dropGrid);
        GameDrop gameDrop = pre.GetComponent<GameDrop>();
        pre.SetActive(true);
        // Robber drops start from the robber's x position and all others from the boss's.
        if (type == 4)
        {
            SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_2_touzhi_2", 0.8f);
            gameDrop.Init(robber.anchoredPosition.x, type, DropMoveEnd, DropCollision);
        }
        else
        {
            SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_2_touzhi_1", 0.8f);
            gameDrop.Init(boss.anchoredPosition.x, type, DropMoveEnd, DropCollision);
        }
        gameDrops.Add(gameDrop);
    }

    /// <summary>
    /// In 80% of cases the robber is placed at a random x, otherwise at the player's current x. It
    /// rises over 0.3 s, throws one type-4 drop and is hidden 0.4 s later.
    /// </summary>
    private IEnumerator ShowRobber()
    {
        float left = player.anchoredPosition.x;
        float top = -135f;
        if (UnityEngine.Random.Range(0f, 1f) > 0.2f)
        {
            left = UnityEngine.Random.Range(bossMove_min, bossMove_max);
        }
        robber.anchoredPosition = new Vector2(left, top);
        robber.gameObject.SetActive(true);
        robber.DOAnchorPosY(-5f, 0.3f);
        yield return new WaitForSeconds(0.3f);
        // Holds the throw while the round is paused, so no robber drop appears during a dialog.
        while (!isPlay)
        {
            yield return null;
        }
        InitDrop(4);
        yield return new WaitForSeconds(0.2f);
        robber.DOAnchorPosY(top, 0.2f);
        yield return new WaitForSeconds(0.2f);
        robber.gameObject.SetActive(false);
    }

    private void DropMoveEnd(GameDrop gameDrop)
    {
        gameDrops.Remove(gameDrop);
        gameDrop.Delete();
    }

    /// <summary>
    /// Types 0 to 3 add to their counter. Type 4 kills the player unless invulnerable: a first
    /// death offers the revive dialog, and a death after a revive opens the award panel one second
    /// later. The total is recomputed after every catch.
    /// </summary>
    private void DropCollision(GameDrop gameDrop)
    {
        int num = gameDrop.type;
        switch (num)
        {
            case 0:
                JinbiNum++;
                SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_jinbi", 0.8f);
                break;
            case 1:
                YuanbaoNum++;
                SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_yuanbao", 0.8f);
                break;
            case 2:
                HongbaoNum++;
                SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_hongbao", 0.8f);
                break;
            case 3:
                BaoxiangNum++;
                SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_baoxiang", 0.8f);
                break;
            case 4:
                if (playerWudi <= 0f)
                {
                    SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_2_siwang", 0.8f);
                    GameObject gameObject = UnityEngine.Object.Instantiate(bombPre, bombGrid);
                    gameObject.SetActive(true);
                    OnPause();
                    isLife = false;
                    playerTu[0].sprite = playerSprite[1];
                    playerTu[1].gameObject.SetActive(false);
                    playerTu[2].gameObject.SetActive(false);
                    if (reLife)
                    {
                        StartCoroutine(DelayShowAwardPanel());

                    }
                    else
                    {
                        roleDeadUI.Open(delegate
                        {
                            OpenAwardPanel();
                        }, AdAddLifeComplete,2);
                    }

                }
                break;
        }
        // The weighted sum is truncated toward zero and then capped at vc49. For example, 3 type-0
        // catches and nothing else, with a weight of 1.5, gives 4.5, stored as 4.
        AlljinbiNum = (int)(((float)jinbiNum * vc44) + ((float)yuanbaoNum * vc45) + ((float)hongbaoNum * vc46) + ((float)baoxiangNum * vc47));
        AlljinbiNum = ((AlljinbiNum > vc49) ? vc49 : AlljinbiNum);
        gameDrops.Remove(gameDrop);
        gameDrop.Delete();
    }

    /// <summary>
    /// Freezes the round by stopping the countdown, every drop and the boss tween. It relies on
    /// GameStart having created timer.
    /// </summary>
    private void OnPause()
    {
        isPlay = false;
        timer.Enabled = false;
        for (int i = 0; i < gameDrops.Count; i++)
        {
            gameDrops[i].Pause();
        }
        if (twMove != null)
        {
            twMove.Pause();
        }
    }

    /// <summary>
    /// Resumes after a pause by killing the boss tween, so BossMove restarts from the boss's
    /// current position. With wudi, it restores the living sprites, starts an endless gray flash on
    /// each image and grants timeWudi seconds of invulnerability.
    /// </summary>
    private void ReturnGame(bool wudi)
    {
        twMove.Kill();
        isPlay = true;
        isLife = true;
        timer.Enabled = true;
        for (int i = 0; i < gameDrops.Count; i++)
        {
            gameDrops[i].Play();
        }
        player.GetComponent<Image>();
        if (wudi)
        {
            playerTu[0].sprite = playerSprite[0];
            playerTu[1].gameObject.SetActive(true);
            playerTu[2].gameObject.SetActive(true);
            for (int j = 0; j < playerTu.Length; j++)
            {
                twPlayer[j] = playerTu[j].DOColor(new Color(0.5f, 0.5f, 0.5f), 1f);
                twPlayer[j].SetEase(curve);
                twPlayer[j].SetLoops(-1);
            }
            playerWudi = timeWudi;
        }
        BossMove();
    }

    /// <summary>
    /// Each tick removes one from gameTime while playing. At zero the timer stops, the display is
    /// pinned to zero and the award panel opens.
    /// </summary>
    private void UpdateTime( Timer timer)
    {
        if (isPlay)
        {
            gameTime--;
            shijian.text = Utility.GetTimeStr(gameTime, true);
            if (gameTime <= 0L)
            {
                timer.Stop();
                gameTime = 0L;
                shijian.text = Utility.GetTimeStr(gameTime, true);
                OnPause();
                OpenAwardPanel();
            }
        }
    }

    /// <summary>
    /// A tap moves one frame's worth of distance: 220 × deltaTime, about 3.7 units at 60 fps.
    /// </summary>
    private void OnLeftBtnClick()
    {
        if (isPlay)
        {
            PlayerMove((0f - Time.deltaTime) * playerMoveSpeed);
        }
    }

    private void OnRightBtnClick()
    {
        if (isPlay)
        {
            PlayerMove(Time.deltaTime * playerMoveSpeed);
        }
    }

    /// <summary>
    /// The button's GameObject name picks the direction: "l" moves left and any other name moves
    /// right. The first held button keeps control until release.
    /// </summary>
    private void OnBtnLong(GameObject go)
    {
        if (!isKeepLong)
        {
            moveVec = ((go.name == "l") ? (-1) : 1);
            isKeepLong = true;
        }
    }

    private void OnLongUp(GameObject go)
    {
        isKeepLong = false;
    }

    private void Update()
    {
        if (isPlay)
        {
            if (time >= interval)
            {
                InitDrop();
                time = 0f;
            }
            else
            {
                time += Time.deltaTime;
            }
            if (robber_time >= robber_interval)
            {
                StartCoroutine(ShowRobber());
                robber_time = 0f;
            }
            else
            {
                robber_time += Time.deltaTime;
            }
            if (isKeepLong)
            {
                PlayerMove(Time.deltaTime * playerMoveSpeed * (float)moveVec);
            }
            // This countdown only runs while isPlay is set, so invulnerability is not spent while
            // a dialog holds the round.
            if (playerWudi > 0f)
            {
                playerWudi -= Time.deltaTime;
                DebugUtil.Log("playerWudi ===========" + playerWudi, null);
                if (playerWudi <= 0f)
                {
                    for (int i = 0; i < playerTu.Length; i++)
                    {
                        if (twPlayer[i] != null)
                        {
                            twPlayer[i].ChangeEndValue(Color.white, -1f);
                            twPlayer[i].Kill();
                            playerTu[i].color = Color.white;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clamps x to 72..650: x 640 plus mx 20 gives 660, which is stored as 650.
    /// </summary>
    private void PlayerMove(float mx)
    {
        float num = player.anchoredPosition.x + mx;
        float y = player.anchoredPosition.y;
        num = ((num < (float)playerMove_min) ? ((float)playerMove_min) : num);
        num = ((num > (float)playerMove_max) ? ((float)playerMove_max) : num);
        player.anchoredPosition = new Vector2(num, y);
    }

    /// <summary>
    /// Both award choices send the four counters, the revive flag and the total, and ConfirmExit
    /// resets the view when MainGame replies.
    /// </summary>
    private void OpenAwardPanel()
    {
        awardUI.Open(AlljinbiNum, PutongLingqu, DuobeiLingqu,2);
    }

    private void PutongLingqu()
    {
        int reB = reLife ? 1 : 0;
        MainGame.Instance.RequestJiebaoCalc(1, JinbiNum, YuanbaoNum, HongbaoNum, BaoxiangNum, reB, AlljinbiNum, ConfirmExit);
    }

    /// <summary>
    /// Same request as PutongLingqu, but with 2 as the first argument.
    /// </summary>
    private void DuobeiLingqu()
    {
        int reB = reLife ? 1 : 0;
        MainGame.Instance.RequestJiebaoCalc(2, JinbiNum, YuanbaoNum, HongbaoNum, BaoxiangNum, reB, AlljinbiNum, ConfirmExit);
    }

    private void ConfirmExit()
    {
        GameInit();
    }

    /// <summary>
    /// Revive from the death dialog: marks the single revive as used and resumes with
    /// invulnerability.
    /// </summary>
    private void AdAddLifeComplete()
    {
        reLife = true;
        ReturnGame(true);
    }

    private IEnumerator DelayShowAwardPanel()
    {
        yield return new WaitForSeconds(1f);
        OpenAwardPanel();
    }
}

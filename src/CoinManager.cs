/*
 * Keeps the ground coins and turns ground money into collected gold sent to the server. Update
 * accrues GroundMoney from the producer's daily pool, and coins are pooled spawns placed at booth
 * watch points. Pressing on a coin starts a drag; while the press is held, coins near the touched
 * one fly to the target, and Collect moves their value from GroundMoney into CollectGoldNum. On
 * release, or on the periodic tick, RequestCollectCoin sends the sum. collectCoin marks a drag in
 * progress and holds requests back; collecting blocks a second request.
 */
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinManager : SingleTonBase<CoinManager>
{
    private List<Coin> coins = new List<Coin>();
    private SpawnPool pool;
    public Transform coinTarget;
    [SerializeField]
    private GameObject coin;
    /// <summary>
    /// Caps the coins on the ground and divides Ground to set the coin value. CalculateGoldNum
    /// resets it to 20 per exhibition id.
    /// </summary>
    private int limmitNum = 500;
    /// <summary>
    /// Multiplier used by RefreshCoin: a request needs more than ten coins' worth collected.
    /// </summary>
    private long goldNum = 10;
    private float goldAddSpeed;
    public Action OnCollectGoldAdd;

    //获得之后底层的收益
    public long CoinRes
    {
        get
        {
            //真正总收益
            long num = MainGame.Instance.GroundMoney;
            // Example: GroundMoney 50000, coin value 1000, 20 coins out and exhibition 3 give (50
            // - 20) * 3 = 90.
            return (num / goldWorth - coins.Count) * MainGame.Instance.ExhibitionInfo.exhibitionId;
        }
    }

    //单价
    private int goldWorth
    {
        get
        {
            // Example: Ground 100000 with limmitNum 100 gives 1000; a small Ground falls back to
            // 10.
            return Mathf.Max(10, (int)(MainGame.Instance.MoneyProducer.Ground / limmitNum));
        }
    }

    //累计金额
    private long collectGoldNum;

    //收集中
    private bool collecting;

    private bool collectCoin;

    public long CollectGoldNum
    {
        get
        {
            return collectGoldNum;
        }
        set
        {
            // Every assignment notifies listeners, including the subtraction after a request.
            collectGoldNum = value;

            if (OnCollectGoldAdd != null)
            {
                OnCollectGoldAdd.Invoke();
            }
        }
    }

    //刷新金币收集
    private void RefreshCoin()
    {
        if (CollectGoldNum > goldNum * goldWorth && !collectCoin)
        {
            RequestCollectCoin();
        }
    }

    public void RequestCollectCoin()
    {
        // Only one request may be in flight. Gold collected meanwhile keeps adding, and the
        // callback takes off only the amount that was sent.
        if (collecting)
        {
            return;
        }

        collecting = true;
        // If 3000 is sent and 1000 more is collected before the reply, 1000 remains afterwards.
        long num = CollectGoldNum;
        Debug.Log("收金币：" + num);
        MainGame.Instance.RequestCollectGold(num, () =>
        {
            collecting = false;
            CollectGoldNum -= num;
            if (OnCollectGoldAdd != null)
            {
                OnCollectGoldAdd.Invoke();
            }
        });
    }

    // Use this for initialization
    private void Start()
    {
        PoolManager.Pools.TryGetValue("poolManager", out pool);
        // Coin value, cap and accrual rate are recomputed whenever the money producer changes.
        MainGame.Instance.moneyProducerChanged += CalculateGoldNum;
        CalculateGoldNum();

        StartCoroutine(CreatePreCreateCoin());
    }

    //预生成
    private IEnumerator CreatePreCreateCoin()
    {
        // Example: Ground 100000 at a coin value of 1000 gives 80 coins up front.
        int preCreateNum = (int)((MainGame.Instance.MoneyProducer.Ground / goldWorth) * 0.8f);

        if (preCreateNum * 0.8f > 0)
        {
            List<Booth> booth = BoothManager.Instance.booths;
            while (preCreateNum > 0)
            {
                // One coin per eligible booth per frame. Eligible booths come before the current
                // exhibition, or are the current one once it holds items. The counter drops even
                // when CreateCoin spawns nothing.
                for (int i = 0; i < booth.Count; i++)
                {
                    if (booth[i].id < MainGame.Instance.ExhibitionInfo.exhibitionId)
                    {
                        CreateCoin(booth[i].GetWatchPos());
                        preCreateNum--;
                    }
                    else if (booth[i].id == MainGame.Instance.ExhibitionInfo.exhibitionId)
                    {
                        if (MainGame.Instance.ExhibitionInfo.items.Count > 0)
                        {
                            CreateCoin(booth[i].GetWatchPos());
                            preCreateNum--;
                        }
                    }
                }
                yield return null;
            }
        }
    }

    private float timeCount;

    // Update is called once per frame
    private void Update()
    {
        timeCount += Time.deltaTime;
        // Money accrues in batches of at least 5 seconds worth more than one coin. goldAddSpeed is
        // Pool / 86400 per second, so Pool 864000 gives 10 per second, and a coin value of 1000
        // needs over 100 seconds.
        if (timeCount > 5 && timeCount * goldAddSpeed > goldWorth)
        {
            MainGame.Instance.GroundMoney += (long)(timeCount * goldAddSpeed);

            if (TimeManager.Instance.CurMillisecond > MainGame.Instance.MoneyProducer.EndTimestamp)
            {
                MainGame.Instance.RequestMoneyFroducerInfo();
            }
            if (CollectGoldNum > 0 && !collectCoin)
            {
                RequestCollectCoin();
            }
            timeCount = 0;
        }

        // Only touch handling is skipped while a window is open; the accrual above keeps running.
        if (UIWindowManager.Instance.IsOpenUI())
            return;

        if (Input.GetMouseButtonDown(0))
        {
            if (!UIWindowManager.Instance.IsTouchUI())
            {
                //射线检测
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    if (hit.collider.gameObject.tag == "coin")
                    {
                        collectCoin = true;
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            collectCoin = false;
            RefreshCoin();
        }

        if (Input.GetMouseButton(0) && collectCoin)
        {
            //射线检测
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                if (hit.collider.gameObject.tag == "coin")
                {
                    //收集这颗金币周边的金币
                    hit.collider.gameObject.TryGetComponent(out Coin coin);
                    // Coins already flying were removed from the list, so they are not collected
                    // twice.
                    if (coins.Contains(coin))
                    {
                        SingleTonBase<AudioController>.Instance.SoundPlay("Audio/jinbi", 0.5f);
                        // Runs backwards so RemoveAt does not skip entries; the touched coin
                        // itself is in range at distance 0.
                        for (int i = coins.Count - 1; i >= 0; i--)
                        {
                            if (Vector3.Distance(coins[i].transform.position, coin.transform.position) < 0.2f)
                            {
                                coins[i].Collect(Collect);
                                coins.RemoveAt(i);
                            }
                        }
                    }
                }
            }
        }
    }

    //收集金币
    private void Collect(Coin coin)
    {
        pool.Despawn(coin.transform);

        // The last coin takes only what is left: GroundMoney 600 at a coin value of 1000 adds 600
        // and leaves 0.
        if (MainGame.Instance.GroundMoney > goldWorth)
        {
            CollectGoldNum += goldWorth;
            MainGame.Instance.GroundMoney -= goldWorth;
        }
        else
        {
            CollectGoldNum += MainGame.Instance.GroundMoney;
            MainGame.Instance.GroundMoney = 0;
        }
    }

    //计算进度
    private void CalculateGoldNum()
    {
        //金币上限量
        limmitNum = 20 * MainGame.Instance.ExhibitionInfo.exhibitionId;
        //每秒金币
        goldAddSpeed = (float)(MainGame.Instance.MoneyProducer.Pool) / 86400;

        Debug.LogError("地上金币数量" + coins.Count + "   价值：" + goldWorth);
        Debug.LogError("ground:" + MainGame.Instance.MoneyProducer.Ground);
        Debug.LogError("chizi:" + MainGame.Instance.MoneyProducer.Pool);
    }

    public void CreateCoin(Vector3 position)
    {
        // Spawns only under the cap and while GroundMoney exceeds one coin's value. Spawning
        // deducts no money; collecting does.
        if (coins.Count < limmitNum)
        {
            if (MainGame.Instance.GroundMoney > goldWorth)
            {
                Coin coin = pool.Spawn(this.coin, transform).GetComponent<Coin>();
                coin.transform.localScale = Vector3.one;
                coins.Add(coin);
                coin.SetPosition(position);
            }
        }
    }

    public Vector3 GetCoinMovePos()
    {
        Vector3 pos = coinTarget.position;

        Vector3 pos2 = UIWindowManager.Instance.GetWorldToScreenPoint(coinTarget.position);
        // Returns the target's world position unless its screen point differs, in which case that
        // screen point is mapped onto the background through MapTouchController.
        if (pos != pos2)
        {
            pos = MapTouchController.Instance.GetPosBgForScreenPoint(pos2);
        }

        return pos;
    }
}

/*
 * Lets the player pick a four-digit number for a timed draw and place it after a rewarded ad.
 * MainGame supplies the pool, the deadline, the status and any number already placed.
 * OnIdentifyInfoChange turns these into an open or closed betting state and raises the result
 * panel when LotteryResultInfo is set. A one-second timer shows the time left and requests fresh
 * info when betting should close. Digits are kept ones-first in jianbaoNumber, and
 * SetJianbaoNumber and SetCurrentIndex both update the matching button sprite.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JianbaoUI : UIBaseView
{
    [SerializeField]
    private Text totalGold;

    [SerializeField]
    private Text leftTimeText;

    [SerializeField]
    private Button btn_confirm;

    [SerializeField]
    private JianbaoRewardUI rewardUI;

    [SerializeField]
    private Button[] selectBtns = new Button[4];

    [SerializeField]
    private Button randomBtn;

    [SerializeField]
    private GameObject gob_tips;

    /// <summary>
    /// Digit slot that the number picker writes into, set by whichever select button opened it.
    /// </summary>
    private int currentIndex;

    private int[] jianbaoNumber = new int[4];

    [SerializeField]
    private SelectJianbaoNumberUI selectUI;

    protected override void Start()
    {
        base.Start();
        selectUI.onSelect = SetCurrentIndex;
        for (int i = 0; i < selectBtns.Length; i++)
        {
            // Copied on each pass so every listener captures its own slot rather than the final
            // loop value.
            int index = i;
            selectBtns[i].AddListener(delegate
            {
                currentIndex = index;
                OnSelectBtnClick();
            },"Audio/UI_tongyong");
        }
        Timer timer = new Timer(1f);
        timer.Elapsed += OnTimeUpdate;
        // Called once directly so the countdown shows before the first tick.
        OnTimeUpdate(timer);
        btn_confirm.AddListener(OnIdentifyBtnClick, "Audio/UI_tongyong");
        randomBtn.AddListener(RandomNumber, "Audio/UI_tongyong");
        MainGame.Instance.IdentifyInfoChange += OnIdentifyInfoChange;
        OnIdentifyInfoChange();
    }

    private void OnTimeUpdate(Timer timer)
    {
        // Seconds left until the deadline; IdentifyStamp is divided by 1000 to match CurUnixTime.
        long num = MainGame.Instance.IdentifyStamp / 1000L - TimeManager.Instance.CurUnixTime;
        if (num <= 0)
        {
            // Hiding the text makes this branch fire once per expiry instead of requesting info on
            // every tick.
            if (leftTimeText.gameObject.activeInHierarchy)
            {
                leftTimeText.gameObject.SetActive(value: false);
                MainGame.Instance.RequestIdentifyInfo();
            }
            return;
        }
        leftTimeText.gameObject.SetActive(value: true);
       
        string currTime = Utility.GetTimeStr(num, true);
        leftTimeText.text =currTime;
        // Betting closes 600 seconds before the deadline if it is still open.
        if (num <= 600 && btn_confirm.interactable)
        {
            CloseBet();
            MainGame.Instance.RequestIdentifyInfo();
        }
    }

    private void OnIdentifyInfoChange()
    {
        totalGold.text = MainGame.Instance.IdentifyPoolAmount.ToString();
        // Status 1 with no number placed (-1) opens betting and suggests a random number.
        // Otherwise betting stays closed, and the tip shows once a number exists.
        if (MainGame.Instance.IdentifyStatus == 1 && MainGame.Instance.IdentifyNumber == -1)
        {
            gob_tips.SetActive(value: false);
            RandomNumber();
            OpenBet();
        }
        else
        {
            if (MainGame.Instance.IdentifyNumber != -1)
            {
                gob_tips.SetActive(value: true);
            }
            CloseBet();
        }
        // -1 is shown as 0000. Digits are split ones-first: 4027 puts 7 in slot 0 and 4 in slot 3.
        int num = MainGame.Instance.IdentifyNumber;
        if (num == -1)
        {
            num = 0;
        }
        for (int i = 0; i < 4; i++)
        {
            int value = num % 10;
            num /= 10;
            SetJianbaoNumber(i, value);
        }
        DebugUtil.Log("下注号：" + num, null);
        if (MainGame.Instance.LotteryResultInfo != null)
        {
            rewardUI.Open();
        }
    }

    private void Update()
    {

    }

    public override void Open()
    {
        base.Open();
        MainGame.Instance.RequestIdentifyInfo();
    }

    public void SetJianbaoNumber(int index, int value)
    {
        jianbaoNumber[index] = value;
        selectBtns[index].image.sprite = selectUI.GetSprite(value);
    }

    /// <summary>
    /// Picker callback in which index is the chosen digit, stored into the slot at currentIndex.
    /// </summary>
    public void SetCurrentIndex(int index, Sprite sprite)
    {
        jianbaoNumber[currentIndex] = index;
        selectBtns[currentIndex].image.sprite = sprite;
    }

    public void OnSelectBtnClick()
    {
        DebugUtil.Log("当前index = " + currentIndex, null);
        selectUI.Open(currentIndex);
    }

    private void OnIdentifyBtnClick()
    {
        SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.IDENTIFYBET, OnIdenfifyAdComplete, 1, true);
    }

    private void OnIdenfifyAdComplete(UnionAdType adType, int ad)
    {
        IdentifyBet();
    }

    /// <summary>
    /// Rebuilds the number from slot 3 down to slot 0, the inverse of the split: {7,2,0,4} gives 4,
    /// 40, 402, 4027.
    /// </summary>
    private void IdentifyBet()
    {
        int num = 0;
        for (int num2 = jianbaoNumber.Length - 1; num2 >= 0; num2--)
        {
            num *= 10;
            num += jianbaoNumber[num2];
        }
        MainGame.Instance.IdentifyBet(num);
        CloseBet();
    }

    private void OpenBet()
    {
        btn_confirm.interactable = true;
        btn_confirm.image.material = null;
        randomBtn.interactable = true;
        randomBtn.image.material = null;
        for (int i = 0; i < selectBtns.Length; i++)
        {
            selectBtns[i].interactable = true;
        }
    }

    private void CloseBet()
    {
        // A digit shuffle still running would turn the buttons back on.
        StopAllCoroutines();
        btn_confirm.interactable = false;
        randomBtn.interactable = false;
        randomBtn.image.material = SingleTonBase<UIWindowManager>.Instance.gray;
        btn_confirm.image.material = SingleTonBase<UIWindowManager>.Instance.gray;
        for (int i = 0; i < selectBtns.Length; i++)
        {
            selectBtns[i].interactable = false;
        }
    }

    private void RandomNumber()
    {
        StartCoroutine(RandomNumberIE());
    }

    /// <summary>
    /// Ten rounds 0.05 s apart, about half a second; Random.Range(0, 10) yields digits 0 to 9.
    /// </summary>
    private IEnumerator RandomNumberIE()
    {
        btn_confirm.interactable = false;
        randomBtn.interactable = false;
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                SetJianbaoNumber(j, UnityEngine.Random.Range(0, 10));
            }
            yield return new WaitForSeconds(0.05f);
        }
        btn_confirm.interactable = true;
        randomBtn.interactable = true;
    }
}

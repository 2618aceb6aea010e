/*
 * Shows the latest draw result from MainGame.LotteryResultInfo: win or lose text, the winner count
 * and bonus, the draw time and the winning digits as sprites. A losing result is shown only once
 * per draw, because its WinTime is remembered in PlayerPrefs. A winning result shows a confirm
 * button instead of close; confirming hides the panel and claims the bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class JianbaoRewardUI : MonoBehaviour
{
    private const string jianbaoResult = "jianbaoResult";

    [SerializeField]
    private Button btnClose;

    [SerializeField]
    private Button btnConfirm;

    [SerializeField]
    private Image[] winNumberImage;

    [SerializeField]
    private Text identifyTime;

    [SerializeField]
    private Text identifyStatus;

    [SerializeField]
    private Text identifyDes;

    [SerializeField]
    private Sprite[] sprites;

    private void Start()
    {
        btnClose.AddListener(Close, "Audio/UI_tongyong");
        btnConfirm.AddListener(GetReward, "Audio/UI_tongyong");
    }

    private void Update()
    {
    }

    /// <summary>
    /// WinTime is divided by 1000 before the Unix conversion, so it is in milliseconds. Digits fill
    /// the images ones-first: WinNumber 4027 with four images shows 7, 2, 0, 4 from the first image
    /// on, the same order JianbaoUI uses.
    /// </summary>
    public void Open()
    {
        LotteryResult lotteryResultInfo = MainGame.Instance.LotteryResultInfo;
        if (lotteryResultInfo.YourResult == 0 && PlayerPrefs.GetString(jianbaoResult) == lotteryResultInfo.WinTime.ToString())
        {
            return;
        }
        gameObject.SetActive(true);
        identifyStatus.text = ((lotteryResultInfo.YourResult == 1) ? DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1578) : DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1579));
        identifyDes.text = string.Format(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1580), lotteryResultInfo.WinnerCount, lotteryResultInfo.WinnerBonus);
        identifyTime.text = TimeManager.ConvertUnix2DateTime(lotteryResultInfo.WinTime / 1000).ToString();
        int winNumber = lotteryResultInfo.WinNumber;
        int num = 0;
        while (num < winNumberImage.Length)
        {
            int num2 = winNumber % 10;
            winNumber /= 10;
            winNumberImage[num].sprite = sprites[num2];
            num++;
        }
        btnClose.gameObject.SetActive(lotteryResultInfo.YourResult == 0);
        btnConfirm.gameObject.SetActive(lotteryResultInfo.YourResult == 1);
        if (lotteryResultInfo.YourResult == 0)
        {
            PlayerPrefs.SetString(jianbaoResult, lotteryResultInfo.WinTime.ToString());
        }
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }

    private void GetReward()
    {
        Close();
        MainGame.Instance.GetIdentifyBonus();
    }
}

/*
 * Displays the player's gold and a tip about the next exchange tier. Start shows the current gold
 * and subscribes to MainGame's gold and exchange-info events. Each gold change refreshes the text,
 * unless lockText is set, and recomputes the tip.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 展示金币
/// </summary>
public class PlayerCoinShow : MonoBehaviour
{
    [SerializeField]
    private Text uiText;
    [SerializeField]
    private Text tixianTips;

    private long gold;
    // 金币增加值
    private long goldAdd = 0;

    // 赋值协程的开关
    private bool lockText = false;
    private float CountTime;                                                  // 总时间

    void Start()
    {
        DOTween.SetTweensCapacity(500, 50);  //Dotween最大容纳数
        MainGame.Instance.OnGoldChange += OnValueChange;
        uiText.text = MainGame.Instance.Gold.ToString();
        gold = MainGame.Instance.Gold;

        MainGame.Instance.onExchangeInfoChanged += ShowTixianTips;
        ShowTixianTips();
        // Tip visibility is fixed here by IsOpenBtn; later refreshes only change its text.
        tixianTips.gameObject.SetActive(MainGame.Instance.IsOpenBtn);
    }

    public void OnValueChange()
    {
        if (!lockText)
        {
            gold = MainGame.Instance.Gold;
            uiText.text = MainGame.Instance.Gold.ToString();
        }

        ShowTixianTips();
    }

    /// <summary>
    /// 提现tips
    /// </summary>
    private void ShowTixianTips()
    {
        if (MainGame.Instance.exchangeTimes != null)
        {
            // The first tier that still costs more than the current gold wins: with needMoney 5000
            // and Gold 3200, the tip shows 1800, and a getMoney of 300 is scaled to 3.
            for (int i = 0; i < MainGame.Instance.exchangeTimes.Count; i++)
            {
                if (DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.TryGetExchangeData(MainGame.Instance.exchangeTimes[i].id, MainGame.Instance.exchangeTimes[i].index, out ExchangeData e))
                {
                    if ((e.needMoney - MainGame.Instance.Gold) > 0)
                    {
                        tixianTips.text = string.Format(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1801), e.needMoney - MainGame.Instance.Gold, e.getMoney * 0.01f);
                        return;
                    }
                    else
                    {
                        // An affordable tier clears the text and the loop moves on, so if every
                        // tier is affordable or lacks data, the tip ends empty.
                        tixianTips.text = "";
                        continue;
                    }
                }
                else
                {
                    tixianTips.text = "";
                }
            }
        }
        else
        {
            tixianTips.text = "";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (goldAdd > 0)
        {
            long temp = gold + (long)(goldAdd * (CountTime += Time.deltaTime));   //CoutTime为动画的进度值

            if (temp <= MainGame.Instance.Gold)
            {
                uiText.text = temp.ToString();
            }
            else
            {
                gold = MainGame.Instance.Gold;
                uiText.text = MainGame.Instance.Gold.ToString();
                lockText = false;
                goldAdd = 0;
            }
        }
    }
}

/*
 * Shows a booth's collection progress with its unlock or dig actions, and plays the flight of
 * newly dug items into the booth artwork. Open(Booth) builds the booth instance, progress bar and
 * fragment pieces and sets targetPos. Open(items) runs it for the current exhibition first;
 * DoCollectAni then flies the items to targetPos and asks MainGame to refresh the exhibition info,
 * and ProgressAdd animates the bar and adds any new pieces. RefreshStatus chooses between the
 * unlock button and the dig button and colours each cost by what the player can afford. Guide
 * steps start from OpenBoothUI, the end of the collect animation and Close, depending on
 * MainGame.PlayerGuide.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BoothProgressUI : UIBaseView
{

    [SerializeField] private Transform boothRoot;
    [SerializeField] private Image progress;
    [SerializeField] private Text progressText;
    [SerializeField] private Text exhibitionName;
    [SerializeField] private GameObject unlockEffect;
    [SerializeField] private Button btn_confirm;
    [SerializeField] private Text unlockNeed;
    [SerializeField] private Transform[] itemRoots;
    [SerializeField] private GameObject newTag;
    [SerializeField] private GameObject backLight;
    [SerializeField] private WakengManager wakengUI;
    [SerializeField] private Transform diamondTarget;
    [SerializeField] private Transform diamondEffect;
    [SerializeField] private Button btn_dig;
    [SerializeField] private Text digCost;
    [SerializeField] private GameObject[] unlock_gobs;
    [SerializeField] private Text ulock_reward;
    [SerializeField] private GameObject gob_map;
    [SerializeField] private ActorRoleCreator creator;

    /// <summary>
    /// Booth prefab instance under boothRoot. It is replaced on every Open and is the parent of the
    /// fragment piece images.
    /// </summary>
    private GameObject gob_booth;
    private Vector3 targetPos;
    private List<Image> images;
    /// <summary>
    /// Id of the booth being shown, which can be an earlier, finished booth rather than the current
    /// exhibition.
    /// </summary>
    private int boothId;
    /// <summary>
    /// Set by OpenBoothUI and cleared by Update, so GuideDig runs once on the next Update after the
    /// booth opens.
    /// </summary>
    private bool checkGuide;
    protected override void Start()
    {
        base.Start();
        closeBtn.AddListener(CloseUI);
        btn_confirm.AddListener(OnConfirmBtnClick);
        btn_dig.AddListener(OnDigbtnClick);
    }
    /// <summary>
    /// The current exhibition's booth is opened first so that targetPos and the piece list exist
    /// before DoCollectAni uses them; an empty list only shows the booth.
    /// </summary>
    public void Open(List<ItemData> items)
    {
        Open(SingleTonBase<BoothManager>.Instance.GetBooth(MainGame.Instance.ExhibitionInfo.exhibitionId));
        if (items.Count > 0)
        {
            StartCoroutine(DoCollectAni(items));
        }
    }

    //是否晋级
    private bool IsUpgrade(List<ItemData> digItems)
    {
        // Reports whether the dug items complete the current exhibition. Duplicate ids are dropped
        // first, then only ids not yet owned that appear in fragmentId are counted. Example: 10
        // fragments, 8 owned, dug ids a, a, b with a and b new fragments; the copy becomes a, b,
        // needNum is 2, and 8 + 2 >= 10 sends the analytics event and returns true.
        var itemsTempNoRep = new List<ItemData>(digItems);

        // Walks backwards so RemoveAt(i) never shifts an index still to be visited; an item is
        // removed when an earlier one shares its id, which keeps the first of each.
        for (var i = itemsTempNoRep.Count - 1; i >= 0 ; i--)
        {
            for (var j = 0; j < i; j++)
            {
                if (itemsTempNoRep[j].id == itemsTempNoRep[i].id)
                {
                    itemsTempNoRep.RemoveAt(i);
                    break;
                }
            }
        }

        var needNum = 0;
        for (var i = 0; i < itemsTempNoRep.Count; i++)
        {
            if (MainGame.Instance.ExhibitionInfo.items.Contains(itemsTempNoRep[i].id)) continue;
            for (var j = 0; j < MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId.Length; j++)
            {
                if (MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId[j] != itemsTempNoRep[i].id) continue;
                needNum++;
                break;
            }
        }
        if (MainGame.Instance.ExhibitionInfo.items.Count + needNum >=
            MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId.Length)
        {
            TalkingDataGameAnalyticsSDK.DiamondWithFinishBoothPoint(MainGame.Instance.ExhibitionInfo.exhibitionId, MainGame.Instance.ExhibitionInfo.ExhibitionData.gatherTogetherProceeds);
            return true;
        }

        return false;
    }
    private IEnumerator DoCollectAni(List<ItemData> items)
    {
        // Both buttons stay disabled until the sequence ends, and the dig button is hidden
        // outright when IsUpgrade reports completion.
        closeBtn.interactable = false;
        btn_dig.interactable = false;
        btn_dig.gameObject.SetActive(!IsUpgrade(items));
        var tranes = new List<Transform>();
        for (var i = 0; i < itemRoots.Length; i++)
        {
            // Only as many items as there are itemRoots slots are shown, each 0.2 s after the
            // previous one; slots past items.Count are skipped.
            if (i >= items.Count) continue;
            yield return new WaitForSeconds(0.2f);
            var rewardTrans = Instantiate(Resources.Load(DataManagerBase<ModelDataManager, ModelVO>.Instance.GetModelData(items[i].icon).model)) as GameObject;
            rewardTrans.transform.SetParent(itemRoots[i].transform);
            rewardTrans.transform.localPosition = Vector3.zero;
            rewardTrans.transform.localScale = Vector3.one;
            rewardTrans.SetActive(true);
            // The model starts transparent and fades in over 2 s once it is wrapped below.
            rewardTrans.GetComponent<Image>().color = new Color(255, 255, 255, 0);

            // An item not yet owned gets newTag if its id is a fragment of this exhibition,
            // otherwise backLight; owned items always get backLight.
            if (!MainGame.Instance.ExhibitionInfo.items.Contains(items[i].id)) ////没包含在藏品数组中
            {
                var isStr = false;
                for (var j = 0; j < MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId.Length; j++)
                {
                    if (MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId[j] != items[i].id) continue;
                    isStr = true;
                    break;
                }
                var backLightTrans = Instantiate(isStr ? newTag : backLight, itemRoots[i].transform);
                backLightTrans.transform.position = rewardTrans.transform.position;
                backLightTrans.SetActive(true);
                rewardTrans.GetComponent<Image>().DOFade(1, 2);
                // Putting the model under the wrapper lets the later move, fade and Destroy treat
                // both as one, and rewardTrans then points at the wrapper, which is what goes into
                // tranes.
                rewardTrans.transform.SetParent(backLightTrans.transform);
                // Places the model after the first child of the newTag copy.
                rewardTrans.transform.SetSiblingIndex(1);
                rewardTrans = backLightTrans;
            }
            else
            {
                var backLightTrans = Instantiate(backLight, itemRoots[i].transform);
                backLightTrans.transform.position = rewardTrans.transform.position;
                backLightTrans.SetActive(true);
                rewardTrans.GetComponent<Image>().DOFade(1, 2);
                rewardTrans.transform.SetParent(backLightTrans.transform);
                rewardTrans = backLightTrans;
            }

            SingleTonBase<AudioController>.Instance.SoundPlay("Audio/jiesuanzhanshi");
            tranes.Add(rewardTrans.transform);
        }
        // Timing: after this 1.5 s wait items fly for 0.8 s and then fade for 1 s, so fades finish
        // 1.8 s after the flight starts, just before the Destroy loop runs at 2 s (0.5 + 1.5).
        yield return new WaitForSeconds(1.5f);

        for (var i = 0; i < tranes.Count; i++)
        {
            var trans = tranes[i];
            // targetPos is the booth artwork's position, where every fragment image sits, so every
            // item flies to the same point.
            trans.DOMove(targetPos, 0.8f).OnComplete(() =>
            {
                foreach (var image in trans.GetComponentsInChildren<Image>())
                {
                    image.DOFade(0, 1);
                }
            });
        }

        yield return new WaitForSeconds(0.5f);

        SingleTonBase<AudioController>.Instance.SoundPlay("Audio/jiesuanhecheng");
        yield return new WaitForSeconds(1.5f);

        for (var i = 0; i < tranes.Count; i++)
        {
            Destroy(tranes[i].gameObject);
        }

        // The refresh calls OnExhibitionInfoChanged, which starts ProgressAdd with the updated
        // item count.
        MainGame.Instance.RequestExhibitionInfo(OnExhibitionInfoChanged);

        closeBtn.interactable = true;
        btn_dig.interactable = true;
        
        //展台引导关闭挖掘按钮
        if (MainGame.Instance.PlayerGuide == 0)
        {
            // The layout group is turned off so it stops repositioning the button while the guide
            // points at it; StopGuideDig turns it back on.
            closeBtn.GetComponentInParent<HorizontalLayoutGroup>().enabled = false;
            SingleTonBase<GuideManager>.Instance.Guide(closeBtn.transform, true, 0);
        }
    }

    private void CloseUI()
    {
        Close();

        if (MainGame.Instance.PlayerGuide == 0)
        {
            SingleTonBase<MapTouchController>.Instance.SecondDigCameraMove(
                SingleTonBase<UIWindowManager>.Instance.mainUI.GuideDig);
        }
        
        //挖掘引导关闭展台界面，打开挖掘引导
        if (MainGame.Instance.ExhibitionInfo.exhibitionId == 2 &&
            MainGame.Instance.ExhibitionInfo.unlock == false)
        {
            SingleTonBase<UIWindowManager>.Instance.mainUI.GuideDig();
        }
    }

    protected override void Close()
    {
        // Close also runs from the dig button's callback, so the guide is stopped on either path
        // while PlayerGuide is 0.
        if (MainGame.Instance.PlayerGuide == 0)
        {
            StopGuideDig();
        }
        
        base.Close();
        SingleTonBase<UIWindowManager>.Instance.ClearOpenNum();
    }

    private void OnExhibitionInfoChanged()
    {
        StartCoroutine(ProgressAdd());
    }
    private IEnumerator ProgressAdd()
    {
        //创建角色
        if (MainGame.Instance.PlayerGuide == 0)
        {
            creator.CreateRole();
        }
        
        // Target fill is 1 when the shown booth is no longer the current exhibition after the
        // refresh, the same way Open treats earlier booths; otherwise it is owned over total, e.g.
        // 3 of 10 gives 0.3.
        var temp = 0f;
        if (boothId != MainGame.Instance.ExhibitionInfo.exhibitionId)
        {
            temp = 1;
        }
        else
        {
            temp = (float)MainGame.Instance.ExhibitionInfo.items.Count / MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId.Length;
        }

        // Only a rise is animated; a target at or below the current fill leaves the bar as it is.
        if (progress.fillAmount < temp)
        {
            var timeCount = 0f;
            var currentProgress = progress.fillAmount;
            while (progress.fillAmount != temp)
            {
                timeCount += Time.deltaTime;
                // Lerp's t is elapsed seconds, so the bar moves from its start value to the target
                // over about one second.
                progress.fillAmount = Mathf.Lerp(currentProgress, temp, timeCount);
                // The percent text truncates, e.g. a fill of 0.375 shows 37%.
                progressText.text = (int)(progress.fillAmount * 100) + "%";
                if (progress.fillAmount == 1)
                {
                    SingleTonBase<AudioController>.Instance.SoundPlay("Audio/wancheng");
                }
                yield return null;
            }

            if (progress.fillAmount == 1)
            {
                // A full bar sends diamondEffect from just below the booth to diamondTarget over
                // 1.5 s and hides it on arrival.
                diamondEffect.gameObject.SetActive(true);
                diamondEffect.localPosition = new Vector3(0, -20, 0);
                diamondEffect.DOMove(diamondTarget.position, 1.5f).OnComplete(() =>
                {
                    diamondEffect.gameObject.SetActive(false);
                });
            }
        }

        // Piece count is the fill in tenths, truncated, but at least 1 once any item is owned:
        // 0.35 gives 3, 0.05 with one item gives 1, and 1 gives 10.
        var i = (int)(progress.fillAmount * 10);
        if (i == 0 && MainGame.Instance.ExhibitionInfo.items.Count > 0)
        {
            i = 1;
        }

        // Uses boothId's data, so the pieces match the booth on screen even after the current
        // exhibition has moved on.
        var exhibitData = DataManagerBase<ExhibitionDataManager, ExhibitionVO>.Instance.GetExhibitionData(boothId);
        for (var index = 0; index < i; index++)
        {
            // Indexes below images.Count were already made by Open; only later pieces are created
            // here, and each fades in over 2 s.
            if (index >= images.Count)
            {
                // Sprite names are the 1-based index padded to two digits: index 0 loads 01 and
                // index 9 loads 10.
                var numberString = (index + 1).ToString();
                if (numberString.Length < 2) numberString = "0" + numberString;
                var imageGO = new GameObject().AddComponent<Image>();
                
                imageGO.transform.SetParent(gob_booth.transform);
                imageGO.transform.localScale = Vector3.one * exhibitData.scale;
                imageGO.transform.localPosition = new Vector3(exhibitData.offsetX * 100, exhibitData.offsetY * 100, 0);
                imageGO.sprite = Resources.Load<Sprite>("Exhibition/" + exhibitData.mapName + "/" + numberString);
                imageGO.SetNativeSize();
                targetPos = imageGO.transform.position;
                imageGO.color = new Color(255, 255, 255, 0);
                imageGO.DOFade(1, 2);
            }
        }
    }

    public void OpenBoothUI(Booth booth)
    {
        // Only this entry sets checkGuide; Open(items) opens the booth without running GuideDig.
        checkGuide = true;
        Open(booth);
    }
    private void Open(Booth booth)
    {
        base.Open();

        closeBtn.transform.SetAsFirstSibling();

        boothId = booth.id;
        diamondEffect.gameObject.SetActive(false);
        unlockEffect.SetActive(false);
        ulock_reward.gameObject.SetActive(false);
        
        SingleTonBase<AudioController>.Instance.SoundPlay("Audio/dakaizhantai");

        // The previous booth instance is destroyed together with its child piece images before the
        // new one is made.
        if (gob_booth != null) Destroy(gob_booth);
        gob_booth = Instantiate(booth.boothType, boothRoot);
        gob_booth.transform.localPosition = Vector3.zero;
        gob_booth.transform.position = transform.position;
        gob_booth.transform.SetAsFirstSibling();

        ExhibitionData exhibitionData;
        // Booths before the current exhibition count as complete: full bar, open sprite and their
        // own table data. The current or a later booth shows owned over total, e.g. 4 of 8 gives
        // 0.5 and 50%, with the sprite picked by the unlock flag.
        if (booth.id < MainGame.Instance.ExhibitionInfo.exhibitionId)
        {
            progress.fillAmount = 1;
            progressText.text = "100%";
            gob_booth.GetComponentInChildren<Image>().sprite = gob_booth.GetComponent<BoothForUI>().openSprite;
            exhibitionData = DataManagerBase<ExhibitionDataManager, ExhibitionVO>.Instance.GetExhibitionData(booth.id);
        }
        else
        {
            var v = (float)MainGame.Instance.ExhibitionInfo.items.Count / MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId.Length;
            progress.fillAmount = v;
            progressText.text = (int)(v * 100) + "%";
            exhibitionData = MainGame.Instance.ExhibitionInfo.ExhibitionData;

            if (MainGame.Instance.ExhibitionInfo.unlock)
            {
                gob_booth.GetComponentInChildren<Image>().sprite = gob_booth.GetComponent<BoothForUI>().openSprite;
            }
            else
            {
                gob_booth.GetComponentInChildren<Image>().sprite = gob_booth.GetComponent<BoothForUI>().closeSprite;

            }

        }
        exhibitionName.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(exhibitionData.name);

        // Same piece count rule as in ProgressAdd.
        var i = (int)(progress.fillAmount * 10);

        if (i == 0 && MainGame.Instance.ExhibitionInfo.items.Count > 0)
        {
            i = 1;
        }
        // images is rebuilt on each open, and ProgressAdd uses its count to skip pieces that
        // already exist. The pieces all sit at the artwork's offset, which is where items fly,
        // even before the first piece exists.
        targetPos = gob_booth.transform.TransformPoint(new Vector3(exhibitionData.offsetX * 100, exhibitionData.offsetY * 100, 0));
        images = new List<Image>();
        for (var index = 0; index < i; index++)
        {
            var numberString = (index + 1).ToString();
            if (numberString.Length < 2) numberString = "0" + numberString;
            var imageGO = new GameObject().AddComponent<Image>();
            imageGO.transform.SetParent(gob_booth.transform);
            imageGO.transform.localScale = Vector3.one * exhibitionData.scale;
            imageGO.transform.localPosition = new Vector3(exhibitionData.offsetX * 100, exhibitionData.offsetY * 100, 0);
            imageGO.sprite = Resources.Load<Sprite>("Exhibition/" + exhibitionData.mapName + "/" + numberString);
            imageGO.SetNativeSize();
            targetPos = imageGO.transform.position;
            images.Add(imageGO);
        }

        // RefreshStatus sets the booth sprite again along with the button state.
        RefreshStatus(booth);
    }

    void Update()
    {
        // One GuideDig per OpenBoothUI call.
        if(!checkGuide)return;
        checkGuide = false;
        GuideDig();
    }

    private void GuideDig()
    {
        //挖掘引导
        if (MainGame.Instance.PlayerGuide == 0)
        {
            btn_dig.GetComponentInParent<HorizontalLayoutGroup>().enabled = false;
            SingleTonBase<GuideManager>.Instance.Guide(btn_dig.transform, true, 0);
        }
        
        //公园解锁引导
        if (MainGame.Instance.ExhibitionInfo.exhibitionId == 2 &&
            MainGame.Instance.ExhibitionInfo.unlock == false &&
            btn_confirm.IsActive())
        {
            
            btn_confirm.GetComponentInParent<HorizontalLayoutGroup>().enabled = false;
            SingleTonBase<GuideManager>.Instance.Guide(btn_confirm.transform, true, 0);
        }
    }

    private void StopGuideDig()
    {
        // Only the close button's parent layout group is re-enabled here.
        SingleTonBase<GuideManager>.Instance.StopGuide();
        closeBtn.GetComponentInParent<HorizontalLayoutGroup>().enabled = true;
    }

    private void RefreshStatus(Booth booth)
    {
        // A locked current booth shows its unlock cost, and affordability counts Gold plus
        // CoinManager.CollectGoldNum. Example: cost 500, Gold 300, CollectGoldNum 250; 500 is not
        // above 550, so the button is enabled, and because 500 > 300 a coin collection is
        // requested. With CollectGoldNum 100 the cost turns red and the button is disabled.
        if (booth.id == MainGame.Instance.ExhibitionInfo.exhibitionId && !MainGame.Instance.ExhibitionInfo.unlock)
        {
            unlockNeed.text = MainGame.Instance.ExhibitionInfo.ExhibitionData.unlockExhibitionGold.ToString();
            if (MainGame.Instance.ExhibitionInfo.ExhibitionData.unlockExhibitionGold >
                MainGame.Instance.Gold + SingleTonBase<CoinManager>.Instance.CollectGoldNum)
            {
                unlockNeed.color = Color.red;
                btn_confirm.interactable = false;
            }
            else
            {
                if (MainGame.Instance.ExhibitionInfo.ExhibitionData.unlockExhibitionGold > MainGame.Instance.Gold)
                {
                    SingleTonBase<CoinManager>.Instance.RequestCollectCoin();
                }
                unlockNeed.color = Color.white;
                btn_confirm.interactable = true;
            }

            btn_confirm.gameObject.SetActive(true);
            for (var i = 0; i < unlock_gobs.Length; i++)
            {
                unlock_gobs[i].SetActive(true);
            }

            // No digging until the booth is unlocked.
            btn_dig.gameObject.SetActive(false);
            gob_booth.GetComponentInChildren<Image>().sprite = gob_booth.GetComponent<BoothForUI>().closeSprite;
        }
        else
        {
            btn_confirm.gameObject.SetActive(false);
            for (var i = 0; i < unlock_gobs.Length; i++)
            {
                unlock_gobs[i].SetActive(false);
            }

            // On an unlocked current booth the dig cost is goldBase times excavationCost,
            // truncated, e.g. 120 × 1.5 = 180. The same affordability and collect rule as for the
            // unlock cost applies.
            if (booth.id == MainGame.Instance.ExhibitionInfo.exhibitionId)
            {
                btn_dig.gameObject.SetActive(true);
                var cost =
                    (int)(MainGame.Instance.ExhibitionInfo.ExhibitionData.goldBase *
                          MainGame.Instance.ExhibitionInfo.ExhibitionData.excavationCost);
                digCost.text = $"{cost}";
                if (cost > MainGame.Instance.Gold + SingleTonBase<CoinManager>.Instance.CollectGoldNum)
                {
                    digCost.color = Color.red;
                    btn_dig.interactable = false;
                }
                else
                {
                    if (cost > MainGame.Instance.Gold)
                    {
                        SingleTonBase<CoinManager>.Instance.RequestCollectCoin();
                    }
                    digCost.color = Color.white;
                    btn_dig.interactable = true;
                }

                ulock_reward.gameObject.SetActive(true);
                // Language entry 2087 is used as a format string and filled with
                // gatherTogetherProceeds.
                ulock_reward.text = string.Format(
                    DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(2087),
                    MainGame.Instance.ExhibitionInfo.ExhibitionData.gatherTogetherProceeds);
            }
            else
            {
                // Any other booth offers no dig.
                btn_dig.gameObject.SetActive(false);
            }

            gob_booth.GetComponentInChildren<Image>().sprite = gob_booth.GetComponent<BoothForUI>().openSprite;
        }
    }

    private void OnDigbtnClick()
    {
        // The view closes and wakengUI opens only inside the success callback of RequestCreateRep.
        MainGame.Instance.RequestCreateRep(() =>
        {
            Close();
            wakengUI.Open();
        });
    }

    private void OnConfirmBtnClick()
    {
        // On unlock success the guide stops and the unlock sound plays. ShowDigMap shows the
        // effect, waits 1.5 s, shows the map and reruns RefreshStatus for the current exhibition's
        // booth.
        MainGame.Instance.RequestExhibitionUnlock(() =>
        {
            StopGuideDig();
            SingleTonBase<AudioController>.Instance.SoundPlay("Audio/zhantaijiesuo");
            StartCoroutine(ShowDigMap());
        });
    }

    private IEnumerator ShowDigMap()
    {
        unlockEffect.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        gob_map.SetActive(true);
        RefreshStatus(SingleTonBase<BoothManager>.Instance.GetBooth(MainGame.Instance.ExhibitionInfo.exhibitionId));
    }
}

/*
 * Plays the pick-up animations for dug rewards: items pop up with their name and fly to
 * itemTarget, while diamonds and other currencies fly to their counters. addItems counts the
 * animations still running, so ItemsAniEnd is true only when none is. Each animation calls its
 * callback when it finishes. Enabling the object resets the count and clears itemRoot.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DigCollectItem : MonoBehaviour
{
    [SerializeField] private Transform itemTarget;
    [SerializeField] private Transform goldTarget;
    [SerializeField] private Transform diamondTarget;
    [SerializeField] private Transform gold;
    [SerializeField] private Transform diamond;
    [SerializeField] private Transform itemTransPrefab;
    [SerializeField] private AnimationCurve curve;
    [SerializeField] private Transform itemRoot;

    /// <summary>
    /// Incremented when an animation starts and decremented just before its callback runs.
    /// </summary>
    private int addItems = 0;

    public bool ItemsAniEnd => addItems == 0;

    void Start()
    {
	
    }

    private void OnEnable()
    {
        addItems = 0;
        Utility.DestoryAllChild(itemRoot);
    }

    void Update ()
	{
	 
	}

    public void StartCollectItem(ItemData itemData, Vector2 pos, System.Action onComplete)
    {
        // Only ItemTypeEnum.Item gets the named pop-up; every other type goes to the currency
        // flight.
        if (itemData.type == (int)ItemTypeEnum.Item)
        {
            StartCoroutine(CollectShow(itemData, pos, onComplete));
        }
        else
        {
            CollectCurrencyShow(itemData, pos, onComplete);
        }
    }

    private IEnumerator CollectShow(ItemData itemData, Vector2 pos, System.Action callback)
    {
        addItems++;
        SingleTonBase<AudioController>.Instance.SoundPlay("Audio/wabao_item");
        var itemTrans = Instantiate(itemTransPrefab, itemRoot);
        itemTrans.position = pos;
        var itemShow = Instantiate(Resources.Load(DataManagerBase<ModelDataManager, ModelVO>.Instance.GetModelData(itemData.icon).model)) as GameObject;
        itemShow.transform.SetParent(itemTrans);
        itemShow.transform.localPosition = Vector3.zero;
        itemShow.transform.localScale = Vector3.one;
        // Raycasts are off so the shown model does not catch clicks.
        itemShow.GetComponent<Image>().raycastTarget = false;
        itemShow.SetActive(true);


        var itemNameText = itemTrans.GetComponentInChildren<Text>();
        itemNameText.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(itemData.name);
        itemNameText.gameObject.SetActive(false);

        itemTrans.gameObject.SetActive(true);
        itemTrans.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        itemTrans.DOScale(new Vector3(1, 1, 1), 0.8f);
        // Sequence: 0.8 s growing from half to full size, then a 0.8 s move to a local offset 113
        // below, after which the name appears with a short shake. The 1.6 s wait covers the move
        // plus 0.8 s of the name on show.
        yield return new WaitForSeconds(0.8f);
        itemTrans.DOLocalMove(new Vector3(0, -113, 0), 0.8f).OnComplete(() =>
        {
            itemNameText.gameObject.SetActive(true);
            itemNameText.transform.DOShakeScale(0.1f, 0.15f, 10, 90, true);

        });
        yield return new WaitForSeconds(1.6f);
        itemNameText.gameObject.SetActive(false) ;
        itemTrans.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.8f);
        // X and Y are tweened separately, with Y eased by curve, so the path to itemTarget bends
        // instead of running straight; the X tween destroys the object when it ends.
        itemTrans.DOMoveY(itemTarget.position.y, 0.8f).SetEase(curve);
        itemTrans.DOMoveX(itemTarget.position.x, 0.8f).OnComplete(()=> { Destroy((itemTrans.gameObject)); });

        // The wait matches the 0.8 s flight, so the count drops and the callback fires as the item
        // reaches its target.
        yield return new WaitForSeconds(0.8f);
        addItems--;
        callback();
    }

    private void CollectCurrencyShow(ItemData itemData, Vector2 pos, System.Action callback)
    {
        addItems++;
        switch (itemData.type)
        {
            case (int) ItemTypeEnum.Diamond:
                SingleTonBase<AudioController>.Instance.SoundPlay("Audio/shijian_zuanshi");
                break;
            case (int)ItemTypeEnum.Coin:
            case (int)ItemTypeEnum.YaoQian:
                SingleTonBase<AudioController>.Instance.SoundPlay("Audio/jinbi");
                break;
        }
        // Diamonds use the diamond prefab and diamondTarget; any other type, including types with
        // no sound above, uses gold and goldTarget.
        var itemTrans = Instantiate(itemData.type == (int)ItemTypeEnum.Diamond ? diamond : gold,  itemRoot);
        itemTrans.position = pos;
        itemTrans.gameObject.SetActive(true);
        itemTrans.localScale = Vector3.one ;
        itemTrans.DOMove(itemData.type == (int)ItemTypeEnum.Diamond ? diamondTarget.position : goldTarget.position, 1.5f).OnComplete(() =>
        {
            Destroy(itemTrans.gameObject);
            // The count and the callback run only from the tween's OnComplete, after 1.5 s.
            addItems--;
            callback();
        });
    }
}

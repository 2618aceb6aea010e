/*
 * Shop window that groups items by star level 1 to 5 into lists sorted by price and shows one list
 * at a time in a circular scroll view, chosen by five toggles.
 */
using System.Collections.Generic;
using CircularScrollView;
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : UIBaseView
{

    /// <summary>
    /// Index 0 holds star 1 items, up to index 4 for star 5; toggle i selects list i.
    /// </summary>
    private List<List<ItemData>> itemListList = new List<List<ItemData>>();
    [SerializeField]
    private UICircularScrollView scrollView;
    [SerializeField]
    private ScrollRect scrollRect;

    [SerializeField]
    private Toggle[] toggles;


    private List<ItemData> _currentItemList;
    /// <summary>
    /// Setting a list stops scrolling, snaps the content to the origin and rebuilds the view with
    /// the new count.
    /// </summary>
    private List<ItemData> CurrentItemList
    {
        set
        {
            _currentItemList = value;
            scrollRect.StopMovement();
            scrollRect.content.localPosition = Vector3.zero;
            scrollView.ShowList(_currentItemList.Count);
        }
        get
        {
            return _currentItemList;
        }
    }

    protected override void Start()
    {
        base.Start();

        InitItemDataList();

        scrollView.Init(NormalCallBack);

        for (int i = 0; i < 5; i++)
        {
            // A per-iteration copy, so each lambda captures its own index rather than the final
            // loop value.
            int index = i;
            toggles[index].AddListener((select) => { if (select) OnToggleSelect(index); },"Audio/UI_tongyong");
        }

        // Selects the star 5 list first; the listener fires only if the toggle was off.
        toggles[4].isOn = true;
    }

    void InitItemDataList()
    {

        for (int i = 1; i <= 5; i++)
        {
            var list = DataManagerBase<ItemDataManager, ItemVO>.Instance.GetItemDataListByStar(i);
            // Sorted in place by descending price.
            list.Sort((ItemData i1, ItemData i2) => { return i2.price.CompareTo(i1.price); });
            itemListList.Add(list);
        }
    }

    void OnToggleSelect(int index)
    {
        CurrentItemList = itemListList[index];
    }


    void NormalCallBack(GameObject cell, int index)
    {
        // The view's index is treated as 1-based: cell index 1 shows item 0.
        cell.GetComponent<ShopItem>().InitData(CurrentItemList[index - 1]);
    }

    

    

    // Update is called once per frame
    void Update()
    {

    }
}

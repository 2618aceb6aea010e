/*
 * Exchange history list: Open clears the existing rows and requests history, and each
 * history-change event adds one row per record from a template.
 */
using Protobuf;
using System.Collections.Generic;
using UnityEngine;

public class TixianRecordUI : UIBaseView
{
    [SerializeField]
    private RecordItem gobRecordItem;
    [SerializeField]
    private Transform recordRoot;
    [SerializeField]
    private GameObject gobNoneRecord;
    protected override void Start()
    {
        base.Start();
        MainGame.Instance.onExchangeHisChange += AddItems;
    }

    private void OnDestroy()
    {
        MainGame.Instance.onExchangeHisChange -= AddItems;
    }

    public override void Open()
    {
        base.Open();
        // Destroy is deferred to the end of the frame, so childCount stays constant while this
        // loop runs.
        for (int i = recordRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(recordRoot.GetChild(i).gameObject);
        }
        MainGame.Instance.RequestExchangeHis();
    }
    /// <summary>
    /// Appends without clearing, so rows are reset only by Open; a null or empty list shows the
    /// no-record object.
    /// </summary>
    public void AddItems()
    {
        List<ExchangeHis> hisList = MainGame.Instance.exchangeHis;
        if (hisList == null || hisList.Count == 0)
        {
            gobNoneRecord.SetActive(true);
        }
        else
        {
            gobNoneRecord.SetActive(false);
            // Walks backward so the last list entry becomes the first row.
            for (int m = hisList.Count - 1; m >= 0; m--)
            {
                GameObject cell = Instantiate(gobRecordItem.gameObject, recordRoot);
                cell.GetComponent<RecordItem>().InitData(hisList[m]);
                cell.SetActive(true);
            }
        }
    }
}

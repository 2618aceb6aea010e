/*
 * Builds the client-side record of one display cabinet from a server reply by copying its id, item
 * list and unlock flag, then fetching its static configuration by that id.
 */
using System.Collections.Generic;
using Protobuf;

/// <summary>
/// 展柜信息
/// </summary>
public class ExhibitionInfo
{
    public int exhibitionId; // 展柜id
    public ExhibitionData ExhibitionData { get; set; }

    public List<int> items; // 展柜里的物品

    public bool unlock;

    public ExhibitionInfo(ResExhibitionInfo resExhibitionInfo)
    {
        exhibitionId = resExhibitionInfo.ExhibitionId;
        items = new List<int>(resExhibitionInfo.Items);
        unlock = resExhibitionInfo.Unlock;
        ExhibitionData = DataManagerBase<ExhibitionDataManager, ExhibitionVO>.Instance.GetExhibitionData(exhibitionId);
    }
}

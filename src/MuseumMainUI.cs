/*
 * Main museum screen. It points the guide hand at the booth of the player's current exhibition,
 * and it shows or hides the cash-out button object.
 */
using UnityEngine;

/// <summary>
/// 博物馆主界面
/// </summary>
public class MuseumMainUI : MonoBehaviour
{
    [SerializeField]
    private GameObject gob_tixian;  //提现按钮

    /// <summary>
    /// 挖掘引导：手指指向当前展台
    /// </summary>
    public void GuideDig()
    {
        Booth booth = SingleTonBase<BoothManager>.Instance.GetBooth(MainGame.Instance.ExhibitionInfo.exhibitionId);
        SingleTonBase<GuideManager>.Instance.Guide(booth.transform, false, 1);
    }

    /// <summary>
    /// 挖宝时隐藏提现按钮，结束后再显示
    /// </summary>
    public void SetTixianBtnOpen(bool isOpen)
    {
        gob_tixian.SetActive(isOpen);
    }
}

/*
 * Reward popup for a finished dig task. Open keeps the task and lists its items. The confirm
 * button claims that task's reward through MainGame, then closes the popup.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 领奖界面：显示挖完的挖宝任务的奖励，确认后领取
/// </summary>
public class LingjiangUI : UIBaseView
{
    [SerializeField]
    private Button btnConfirm;
    [SerializeField]
    private Text rewardText;

    private DigTaskEntity role;

    protected override void Start()
    {
        base.Start();
        btnConfirm.AddListener(OnConfirmBtnClick, "Audio/UI_lingjiang");
    }

    public void Open(DigTaskEntity role)
    {
        this.role = role;
        // Each item is its localized name, then X, then its count, all joined by spaces. For
        // example, names A and B with counts 100 and 5 give "AX100 BX5".
        rewardText.text = string.Join(" ", role.items.Select(i => DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(DataManagerBase<ItemDataManager, ItemVO>.Instance.GetItemData(i.id).name) + "X" + i.count));
        Open();
    }

    private void OnConfirmBtnClick()
    {
        MainGame.Instance.TaskReward(role.taskNo);
        Close();
    }
}

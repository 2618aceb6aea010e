/*
 * Fills one exchange/withdrawal record row: InitData divides the record's millisecond timestamp by
 * 1000 before converting it for display, and shows the exchange config's getMoney scaled by 0.01
 * through language entry 75 as the format string; for example, getMoney 500 is shown as 5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 领取记录项控制脚本（单条兑换/提现记录的UI展示）
/// </summary>
public class RecordItem : MonoBehaviour
{
    // ------------------- UI组件引用 -------------------
    /// <summary> 记录关联的金额文本（显示兑换/提现的人民币金额） </summary>
    [SerializeField] private Text gold;
    /// <summary> 记录时间文本（显示兑换/提现的具体时间） </summary>
    [SerializeField] private Text recordTime;

    // ------------------- 生命周期方法 -------------------
    private void Start()
    {
    }

    /// <summary>
    /// Update is empty, so the row only changes when InitData is called again.
    /// </summary>
    private void Update()
    {
    }

    // ------------------- 核心业务方法 -------------------
    /// <summary>
    /// 初始化记录数据并更新UI展示
    /// </summary>
    /// <param name="data">兑换/提现记录数据实体（包含时间戳、兑换ID等核心信息）</param>
    public void InitData(ExchangeHis data)
    {
        // 将毫秒级时间戳转换为秒级时间戳，并格式化显示时间
        recordTime.text = TimeManager.ConvertUnix2DateTime(data.exchangeTime / 1000).ToString();

        // 根据兑换ID取得兑换配置，金额按 getMoney×0.01 显示
        gold.text = string.Format(
            DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(75),
            DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.GetExchangeData(data.exchangeId).getMoney * 0.01f
        );
    }
}

/// <summary>
/// 初始化数据类
/// </summary>
public class InitInfo
{
    /// <summary>
    /// ndid
    /// </summary>
    public string ndid;

    /// <summary>
    /// udid
    /// </summary>
    public string udid;

    /// <summary>
    /// 初始化是否成功
    /// </summary>
    public string succee;
}

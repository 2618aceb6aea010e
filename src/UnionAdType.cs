/// <summary>
/// 微信横幅广告枚举
/// </summary>
public enum UnionAdType : short
{
    /// <summary>
    /// Zero, so a default or unset UnionAdType means no ad reason.
    /// </summary>
    NONE,
    /// <summary>
    /// 增加体力
    /// </summary>
    ADDSTRENGTH,
    /// <summary>
    /// 匹配对局
    /// </summary>
    IDENTIFYBET,
    /// <summary>
    /// 地图探险寻宝
    /// </summary>
    MAPTREASURE,


}

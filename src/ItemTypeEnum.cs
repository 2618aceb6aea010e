/// <summary>
/// 道具类型（ItemData.type）
/// </summary>
public enum ItemTypeEnum
{
    Coin = 1,       //金币
    Diamond = 2,    //钻石
    YaoQian = 3,    //摇钱树金币
    /// <summary>
    /// The gaps between values are kept. The numbers must match the type column of the item table.
    /// </summary>
    Item = 10,      //展品碎片
}

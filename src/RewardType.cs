/// <summary>
/// Four reward kinds, zero to three; GOLD is the default value.
/// </summary>
public enum RewardType
{
    GOLD = 0,
    YUANBAO = 1,
    BAOXIANG = 2,
    HONGBAO = 3,
}

/*
 * Player profile copied from the server's human info. The constructor sets uuid, name and avatar
 * and leaves gold at 0.
 */
using Protobuf;

/// <summary>
/// 玩家信息（金币由 MainGame.HumanInfoChanged 写入）
/// </summary>
public class PlayerData
{
    public long gold;
    public string uuid;
    public string name;
    public string avatar;   //头像地址

    public PlayerData(ResHumanInfo humanInfo)
    {
        uuid = humanInfo.Uuid;
        name = humanInfo.Name;
        avatar = humanInfo.Avatar;
    }
}

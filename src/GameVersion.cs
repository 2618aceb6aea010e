/// <summary>
/// 启动时读取的版本文件与服务器列表地址
/// </summary>
public static class GameVersion
{
    /// <summary>
    /// Both addresses default to a local loopback server, and the setters let startup code change
    /// them.
    /// </summary>
    public static string VersionInfoURL { get; set; } = "http://127.0.0.1:7770/version.json";

    public static string ServerListJsonURL { get; set; } = "http://127.0.0.1:7770/serverlist.json";
}

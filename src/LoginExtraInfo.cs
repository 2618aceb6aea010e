/// <summary>
/// Plain data holder of public fields with no logic; unset strings stay null and ram stays zero.
/// </summary>
public class LoginExtraInfo {
    public string device;
    public string lang;
    public string udid;
    public string idfa;
    public string model;
    public string os;
    public int ram;
    public string avatarUrl;
    public string androidid;
    public string tdid;
}

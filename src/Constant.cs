/// <summary>
/// Holds compile-time constants: two numbers, and two strings that each equal their own field name.
/// </summary>
public class Constant
{
    public const int MapLayer = 10;
    public const float DragStartDis = 0.05f;
    public const string BGMVolume = "BGMVolume";
    public const string SoundEffectVolume = "SoundEffectVolume";
}

/*
 * Copies a Unity Touch's position, finger id, raw position and phase into a settable object.
 */
using UnityEngine;

public class PlayTouch
{
    /// <summary>
    /// 根据屏幕的缩放比重新计算了触控位置
    /// </summary>
    public Vector3 Position { get; set; }

    /// <summary>
    /// 包含了触点对应的GameObject需要了解触点对应的Object。
    /// 在处理多点触控场景时面非常重要，比如当用户用两个手指去点击同一个物体Object的时候，这个物体就会接受到2个触控消息Touch。
    /// 此时只有通过FingerId的才能判断这两个触控消息Touch是由那根手指产生的。
    /// </summary>
    public int FingerId { get; set; }

    /// <summary>
    /// 屏幕的点击位置。
    /// (0,0)代表屏幕的左下角，(Screen.width,Screen.height)代表屏幕的右上角
    /// </summary>
    public Vector2 RawPosition { get; set; }

    public TouchPhase Phase { get; set; }

    /// <summary>
    /// FingerId -1 marks a touch with no finger, and Position stays zero.
    /// </summary>
    public PlayTouch()
    {
        FingerId = -1;
        RawPosition = Vector2.zero;
    }

    /// <summary>
    /// Position is copied from touch.position as given, widened to a Vector3 with z 0.
    /// </summary>
    public static PlayTouch FromTouch(Touch touch)
    {
        
        return new PlayTouch(){ Position = touch.position, FingerId = touch.fingerId, RawPosition = touch.rawPosition,Phase = touch.phase};
    }
}

/*
 * Sets the CanvasScaler match once at start: heightRate when the screen is no taller for its width
 * than the reference resolution, otherwise widthRate.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScreenMatch : MonoBehaviour
{
    public float heightRate = 1;
    private CanvasScaler canvasScaler;

    public float widthRate;
    private void Start()
    {
        canvasScaler = GetComponent<CanvasScaler>();
        var rate = canvasScaler.referenceResolution.y / canvasScaler.referenceResolution.x;
        var screenRate = Screen.height / (float)Screen.width;
        canvasScaler.matchWidthOrHeight = rate >= screenRate ? heightRate : widthRate;
    }
}

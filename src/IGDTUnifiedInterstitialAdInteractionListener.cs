/// <summary>
/// Callbacks for an interstitial ad's error code, show, expose, click, video-complete and close
/// events.
/// </summary>
public interface IGDTUnifiedInterstitialAdInteractionListener
{
    void OnError(int code);
    void OnADShow();
    void OnADExpose();
    void OnADClick();
    void OnVideoComplete();
    void OnADClose();
}

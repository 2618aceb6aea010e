/*
 * A disconnect panel registered as a scene-wide instance: Awake sets Instance and OnDestroy clears
 * it, so Instance is null while no panel exists. Open shows the panel, and its button returns to
 * the Start scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DG.Tweening;

public class NetDisconnect : MonoBehaviour
{
    [SerializeField]
    private Button btnRelogin;
    [SerializeField]
    private GameObject gob_panel;

    protected static NetDisconnect _instance;
    public static NetDisconnect Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    // Start is called before the first frame update
    void Start()
    {
        btnRelogin.AddListener(Relogin, "Audio/tongyongdianji");
    }

    private void Relogin()
    {
        // LoadScene finishes on a later frame, so the two calls below still run within this click.
        SceneManager.LoadScene("Start");

        MainGame.Instance.Dispose();

        SDKManager.SetLoginType(GameLoginType.Selection);
    }

    public void Open()
    {
        gob_panel.SetActive(true);
    }
}

/*
 * Login screen whose buttons stay hidden from Start until the game start manager reports init
 * complete or a login failure. Guest login sets the guest type and hides both buttons. The other
 * button registers CloseLoginBtn as the login-success handler before authorizing. Which buttons
 * appear depends on the server state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginManager : MonoBehaviour
{
    [SerializeField]
    private Button btnVisitor;
    [SerializeField]
    private Button btnWeChat;
    [SerializeField]
    private GameStart gameStartManager;
    private string _userName;
    /// <summary>
    /// Reads PlayerPrefs lazily while the cached name is empty and writes through on set, so an
    /// empty name is re-read on every get.
    /// </summary>
    public string UserName
    {
        get
        {
            if (string.IsNullOrEmpty(_userName))
            {
                _userName = PlayerPrefs.GetString("username", "");
            }
            return _userName;
        }
        set
        {
            PlayerPrefs.SetString("username", value);
            _userName = value;

        }
    }
    void Start()
    {
        btnVisitor.AddListener(OnVisitBtnClick, "Audio/tongyongdianji");
        btnWeChat.AddListener(OnWeChatBtnClick, "Audio/tongyongdianji");

        gameStartManager.onGameInitComplete += OnGameInitCompelete;

        gameStartManager.onLoginFailed += OnLoginFailed;
        SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop_1");

        // The buttons stay hidden until OnGameInitCompelete or OnLoginFailed calls OpenLoginBtn.
        CloseLoginBtn();
    }
    private void OnVisitBtnClick()
    {
        SDKManager.SetLoginType(GameLoginType.Guest);
        
        SDKManager.LoginGuest();
        btnVisitor.interactable = false;
        btnVisitor.gameObject.SetActive(false);
        btnWeChat.gameObject.SetActive(false);
    }

    private void OnWeChatBtnClick()
    {
        // Plain assignment, so it replaces any earlier success handler.
        SDKManager.Instance.onLoginSuccess = CloseLoginBtn;
        SDKManager.WXAuthorizeLogin();
    }

    void Update()
    {

    }

    private void OnGameInitCompelete()
    {
        DebugUtil.Log("UserName   1111111111111===="+ UserName+ "@@@@@");

        // Buttons appear after init only for a player who has not chosen a login type yet.
        if (SDKManager.Instance.LoginType==GameLoginType.Selection)
        {
            DebugUtil.Log("OpenLoginBtn =======");

            OpenLoginBtn();
        }
    }
    private void OnLoginFailed()
    {
        DebugUtil.Log("33333333333-OnLoginFailed");

        // A failed login reopens the buttons whatever the login type is.
        OpenLoginBtn();
    }

    private void OpenLoginBtn()
    {
        // Only server state "2" shows the guest button; any other state shows just the other login
        // button.
        if (gameStartManager.serverList._serverState=="2")
        {
            btnVisitor.gameObject.SetActive(true);
            btnVisitor.interactable = true;
            btnWeChat.gameObject.SetActive(true);
            btnWeChat.interactable = true;
        }
        else
        {
            btnVisitor.gameObject.SetActive(false);
            btnWeChat.gameObject.SetActive(true);
            btnWeChat.interactable = true;
        }
       
    }
    public void CloseLoginBtn()
    {
        btnVisitor.gameObject.SetActive(false);
        btnWeChat.gameObject.SetActive(false);
    }
}

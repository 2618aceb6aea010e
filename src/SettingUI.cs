/*
 * A settings window. Open copies the current volumes into the sliders, clears the change flags,
 * and shows the user name and login status. Moving a slider applies its volume at once and sets a
 * flag, and Close saves only the volumes whose flag is set. Quitting login resets the login type,
 * blanks the saved username, stops music and returns to the Start scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingUI : UIBaseView
{
    [SerializeField]
    private Slider musicVolume;
    [SerializeField]
    private Slider soundEffectVolume;
    [SerializeField]
    private Button btnQuitLogin;
    [SerializeField]
    private Text txtName;
    [SerializeField]
    private Text txtStatus;

    private bool sounfEffectChanged;
    private bool bgmChanged;

    protected override void Start()
    {
        base.Start();
        musicVolume.onValueChanged.AddListener(MusicVolumeChanged);
        soundEffectVolume.onValueChanged.AddListener(SoundEffectVolumeChanged);

        btnQuitLogin.AddListener(BtnQuitLoginClick, "Audio/tongyongdianji");
    }

    private void SoundEffectVolumeChanged(float volume)
    {
        sounfEffectChanged = true;
        SingleTonBase<AudioController>.Instance.SoundEffectSetVolume(volume);
    }

    private void MusicVolumeChanged(float volume)
    {
        bgmChanged = true;
        SingleTonBase<AudioController>.Instance.BGMSetVolume(volume);
    }

    public override void Open()
    {
        base.Open();

        musicVolume.value = SingleTonBase<AudioController>.Instance.GetBGMVolume();
        soundEffectVolume.value = SingleTonBase<AudioController>.Instance.GetSoundEffectVolume();
        // The flags are cleared after the sliders are set, because assigning a new slider value
        // fires onValueChanged and would otherwise mark both volumes as changed.
        sounfEffectChanged = false;
        bgmChanged = false;

        txtName.text = MainGame.Instance.UserName;

        // Selection, Guest and Develop share one status text; Wechat has another; other login
        // types leave the text unchanged.
        switch (SDKManager.Instance.LoginType)
        {
            case GameLoginType.Selection:
            case GameLoginType.Guest:
            case GameLoginType.Develop:
                txtStatus.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(16);
                break;
            case GameLoginType.Wechat:
                txtStatus.text = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(15);
                break;
        }
    }

    private void BtnQuitLoginClick()
    {
        SDKManager.SetLoginType(GameLoginType.Selection);

        //清理游戏账号
        PlayerPrefs.SetString("username", "");

        SingleTonBase<AudioController>.Instance.BGMStop();  //关闭bgm
        // LoadScene completes on a later frame, so MainGame is still disposed within this click.
        SceneManager.LoadScene("Start");
        MainGame.Instance.Dispose();
    }

    protected override void Close()
    {
        base.Close();
        // For example, opening the window, dragging only the music slider and closing saves just
        // the BGM volume.
        if(sounfEffectChanged)
        {
            SingleTonBase<AudioController>.Instance.SaveSoundEffectVolume();
        }

        if (bgmChanged)
        {
            SingleTonBase<AudioController>.Instance.SaveBGMVolume();
        }
    }
}

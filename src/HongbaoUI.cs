/*
 * Exchange wallet view showing the player's name, diamonds and downloaded avatar, with one toggle
 * per exchange tier. InitData runs on every Open and on each exchange-info change; it enables the
 * tiers the exchange data accepts and keeps one selected. The confirm button opens ConfirmUI with
 * the tier's money, and ConfirmUI's OnConfirm runs ConfirmTixian to send the exchange request.
 * Other buttons open the record list and the agreement texts, or log out back to the Start scene.
 */
using Protobuf;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HongbaoUI : UIBaseView
{
    [SerializeField]
    private RawImage head;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text txtMyDiamod;
    [SerializeField]
    private Button exitWechatBtn;
    [SerializeField]
    private Button tixianBtn;
    [SerializeField]
    private Button tixianJiluBtn;
    [SerializeField]
    private TixianRecordUI tixianUI;
    [SerializeField]
    private Toggle[] toggles;
    [SerializeField]
    private Text[] txtGetMoney;
    [SerializeField]
    private Text[] txtNeedZuanDes;

    [SerializeField]
    private ConfirmUI confirmUI;

    [SerializeField]
    private Button btn_fuwu;
    [SerializeField]
    private Button btn_yinsi;

    [SerializeField]
    private TextScrollUI fuwu;
    [SerializeField]
    private TextScrollUI yinsi;

    private Toggle currentIndex = null;

    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < toggles.Length; i++)//价格赋值选中刷新
        {
            var t = toggles[i];
            // t is a per-iteration copy, so each listener reports its own toggle; deselection
            // events are ignored.
            toggles[i].AddListener((bool select) =>
            {
                if (select)
                {
                    OnToggleSelect(t);
                }
            }, "Audio/tongyongdianji");
        }
        for (int i = 0; i < txtNeedZuanDes.Length; i++)
        {
            // Label i shows stage id i + 1, and txtGetMoney needs at least as many entries as
            // txtNeedZuanDes. getMoney is scaled by 0.01, so 250 displays as 2.5 followed by the
            // unit.
            ExchangeData exchangeData = DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.GetExchangeDataByStageId(i + 1);
            txtGetMoney[i].text =exchangeData.getMoney*0.01f + "元";
            txtNeedZuanDes[i].text = string.Format(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(76), exchangeData.needMoney);
        }
        tixianBtn.AddListener(OnConfirmBtnClick, "Audio/tongyongdianji");
        exitWechatBtn.AddListener(UnLoginAccount, "Audio/tongyongdianji");
        tixianJiluBtn.AddListener(OpenTixianjiluUI, "Audio/tongyongdianji");

        confirmUI.OnConfirm += ConfirmTixian;
        btn_fuwu.onClick.AddListener(OnFuwuxieyiClick);
        btn_yinsi.onClick.AddListener(OnyinsiClick);

        MainGame.Instance.onExchangeInfoChanged += InitData;

        numOfRetry = 10;
        // numOfRetry caps how many times a missing avatar triggers a fresh player-info request
        // before loading is tried again.
        UnityWebRequestHelper.CreateRequest(this, MainGame.Instance.Avatar, RequestCallBack, numOfRetry);
    }

    private void OnDestroy()
    {
        MainGame.Instance.onExchangeInfoChanged -= InitData;
    }

    short numOfRetry = 0;
    private void RequestCallBack(UnityWebRequest request)
    {
        if (request != null)
        {
            DebugUtil.LogError("33333333333");
            Texture2D texture_gameObject = new Texture2D(80, 80, TextureFormat.RGB24, false);
            // LoadImage resizes the texture to the downloaded image, so the 80 by 80 size is only
            // the starting size.
            texture_gameObject.LoadImage(request.downloadHandler.data);
            head.texture = texture_gameObject;
        }
        else
        {
            if (numOfRetry > 0)
            {
                numOfRetry--;
                DebugUtil.LogError("头像链接为空，重新获取");
                MainGame.Instance.RequestHumanInfo(CallResult);
            }
        }
    }
    private void CallResult()
    {
        UnityWebRequestHelper.CreateRequest(this, MainGame.Instance.Avatar, RequestCallBack, 10);
    }
    protected override void Close()
    {
        base.Close();
        // Stops any avatar request still running for this view once it closes.
        UnityWebRequestHelper.StopRequest(this);
    }

    private void OnyinsiClick()
    {
        yinsi.Open();
    }

    private void OnFuwuxieyiClick()
    {
        fuwu.Open();
    }


    private void OpenTixianjiluUI()
    {
        tixianUI.Open();
    }



    private void OnToggleSelect(Toggle toggle)
    {
        currentIndex = toggle;
        DebugUtil.Log("当前选中：" + toggle.name);
    }

    private void InitData()
    {
        nameText.text = MainGame.Instance.UserName;
        txtMyDiamod.text = MainGame.Instance.Diamond.ToString();
        if (MainGame.Instance.exchangeTimes != null)
        {
            bool couldExchange = false;
            // Switch-off is allowed first so the unavailable toggles below can be turned off; it
            // is locked again once any tier is available, which keeps one toggle on.
            toggles[0].group.allowSwitchOff = true;
            for (int i = 0; i < MainGame.Instance.exchangeTimes.Count; i++)
            {
                ExchangeData data;
                // Toggles are matched to exchangeTimes by position, so toggle i stands for entry
                // i, and toggles must be at least as long as exchangeTimes.
                if (DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.TryGetExchangeData(MainGame.Instance.exchangeTimes[i].id, MainGame.Instance.exchangeTimes[i].index, out data))
                {
                    toggles[i].interactable = true;
                    couldExchange = true;
                    toggles[i].group.allowSwitchOff = false;
                }
                else
                {
                    toggles[i].interactable = false;
                    toggles[i].isOn = false;
                    toggles[i].image.material = UIWindowManager.Instance.gray;
                }
            }

            // Keeps the previous selection if it is still available; otherwise the first
            // interactable toggle is selected.
            if (currentIndex != null && currentIndex.interactable)
            {
                currentIndex.isOn = true;
            }
            else
            {
                SetToggleOn();
            }
            if (!couldExchange)
            {
                tixianBtn.image.material = UIWindowManager.Instance.gray;
            }
            tixianBtn.interactable = couldExchange;
        }
        else
        {
            tixianBtn.interactable = false;
        }
    }

    private void SetToggleOn()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].interactable)
            {
                toggles[i].isOn = true;
                OnToggleSelect(toggles[i]);
                break;
            }
        }
    }

    public override void Open()
    {
        base.Open();
        InitData();
    }
    void Update()
    {

    }
   
    void UnLoginAccount()
    {
        // Resetting the login type to Selection and clearing the saved username makes the Start
        // scene show the login buttons again after init.
        SDKManager.SetLoginType(GameLoginType.Selection);
        PlayerPrefs.SetString("username", "");
        SceneManager.LoadScene("Start");
        MainGame.Instance.Dispose();
    }
    private void OnConfirmBtnClick()
    {
        // Toggle names must be the numeric exchange ids, and a toggle must be selected; the entry
        // matching the selected toggle supplies the amount shown in the confirm text.
        for (int i = 0; i < MainGame.Instance.exchangeTimes.Count; i++)
        {
            if (MainGame.Instance.exchangeTimes[i].id == int.Parse(currentIndex.name))
            {
                string des = string.Format(DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(73), (DataManagerBase<ExchangeDataManager, ExchangeVO>.Instance.GetExchangeDataByStageId(MainGame.Instance.exchangeTimes[i].id).getMoney*0.01f));
                confirmUI.Open(des);
                return;
            }
        }
    }

    private void ConfirmTixian()
    {
        MainGame.Instance.RequestExchangeOperate(int.Parse(currentIndex.name));
        // The button stays disabled until the next exchange-info change reruns InitData.
        tixianBtn.interactable = false;
    }
}

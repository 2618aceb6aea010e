/*
 * Runs the dart view. Each option button checks the cooldown and the dart count, then shows that
 * option's description in a confirm panel. Confirming requests a rewarded ad, whose completion
 * callback closes the panel and calls MainGame.DartAward. A one-second timer keeps the cooldown
 * label current, and the MainGame dart event refreshes the "(count/limit)" text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeibiaoUI : UIBaseView
{
	[SerializeField]
	private Button[] btns;

	[SerializeField]
	private Button dartConfirm;

	[SerializeField]
	private Button dartCancel;

	[SerializeField]
	private GameObject feibiaoPanel;

	[SerializeField]
	private Text feibiaoLeftTime;

	[SerializeField]
	private Text feibiaoNumText;

	private int dartLimmit;

	[SerializeField]
	private Text desText;

	protected override void Start()
	{
		base.Start();
		Button[] array = btns;
		foreach (Button btn in array)
		{
			// Each loop pass captures its own btn, so every listener reports the button it was
			// attached to.
			btn.AddListener(delegate
			{
				OnBtnClick(btn.gameObject);
			}, "Audio/UI_tongyong");
		}
		dartConfirm.AddListener(OnDartConfirmBtnClick, "Audio/UI_tongyong");
		dartCancel.AddListener(OnDarCancelBtnClick, "Audio/UI_tongyong");
		Timer t = new Timer(1f);
		t.Elapsed += OnTimeUpdate;
		// Called once directly so the countdown is right before the first tick.
		OnTimeUpdate(t);
		dartLimmit = int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(11).configure);
		MainGame.Instance.OnDartsChange += RefreshDarNum;
		RefreshDarNum();
	}

	private void RefreshDarNum()
	{
		feibiaoNumText.text = "(" + MainGame.Instance.Dart + "/" + dartLimmit + ")";
	}

	private void OnTimeUpdate(Timer timer)
	{
		// DartCoolDown is in milliseconds, so dividing by 1000 gives Unix seconds. Example: 90
		// seconds ahead of CurUnixTime gives num 90, which is shown; at 0 or below the label is
		// hidden.
		long num = MainGame.Instance.DartCoolDown / 1000 - TimeManager.Instance.CurUnixTime;
		if (num <= 0)
		{
			feibiaoLeftTime.gameObject.SetActive(value: false);
			return;
		}
		feibiaoLeftTime.gameObject.SetActive(value: true);
		string timeStr = Utility.GetTimeStr(num, true);
		feibiaoLeftTime.text = timeStr;
	}

	private void OnBtnClick(GameObject gob)
	{
		// The same cooldown test as OnTimeUpdate, compared in milliseconds.
		if (MainGame.Instance.DartCoolDown > TimeManager.Instance.CurMillisecond)
		{
			SingleTonBase<MessageShow>.Instance.ShowMessage(1606);
		}
		else if (MainGame.Instance.Dart <= 0)
		{
			SingleTonBase<MessageShow>.Instance.ShowMessage(1603);
		}
		else
		{
			desText.text = gob.GetComponentInChildren<FeibiaoItem>().des;
			OpenFeibiaoPanel();
		}
	}

	private void OpenFeibiaoPanel()
	{
		feibiaoPanel.SetActive(value: true);
	}

	private void CloseFeibiaoPanel()
	{
		feibiaoPanel.SetActive(value: false);
	}

	private void OnDartConfirmBtnClick()
	{
		if (MainGame.Instance.Dart <= 0)
		{
			SingleTonBase<MessageShow>.Instance.ShowMessage(1603);
		}
		else
		{
			SingleTonBase<UnionPlatformSDK>.Instance.LoadRewardAd(UnionAdType.ADDSTRENGTH, OnAdFinish, 1, true);
		}
	}

	private void OnDarCancelBtnClick()
	{
		CloseFeibiaoPanel();
	}

	protected override void Close()
	{
		base.Close();
		CloseFeibiaoPanel();
	}

	private void OnAdFinish(UnionAdType adType, int ad)
	{
		CloseFeibiaoPanel();
		MainGame.Instance.DartAward();
	}

	public override void Open()
	{
		base.Open();
		CloseFeibiaoPanel();
	}

	private void Update()
	{
	}
}

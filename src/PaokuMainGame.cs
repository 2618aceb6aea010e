/*
 * Drives the two-lane run. Update raises speed and distance, and MoveDistance is the per-frame
 * step read by the background, spawners and objects. Collected rewards raise per-type counts and a
 * capped coin total. On death one ad revive is offered. After that, or when leaving a started run,
 * the award panel settles the run through MainGame.RequestPaokuCalc, with ResetGame as its
 * callback. Open resets the run at 30 fps, and closing before a start restores 60 fps and the
 * background music.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaokuMainGame : UIBaseView
{
	[SerializeField]
	private Text gold;

	[SerializeField]
	private Text hongbao;

	[SerializeField]
	private Text baoxiang;

	[SerializeField]
	private Text yuanbao;

	[SerializeField]
	private Text coin;

	[SerializeField]
	private Text time;

	[SerializeField]
	private Button startBtn;

	[SerializeField]
	private Sprite startBtnNormal;

	[SerializeField]
	private Sprite startBtnLess;

	[SerializeField]
	private Text strengthText;

	[SerializeField]
	private Runner runner;

	[SerializeField]
	private GameAwardUI awardUI;

	[SerializeField]
	private RoleDeadUI roleDeadUI;

	[SerializeField]
	private AddGameNumUI addGameNumUI;

	[SerializeField]
	private ExitUI exitUI;

	private int coinLimmit;

	private bool reLife;

	private float speed = 500f;

	private float speedAdd = 20f;

	private float totalDistance;

	private float moveDistance;

	private string distanceStr;

	private bool isStart;

	private bool pause;

	private float goldConvers;

	private int goldNum;

	private float yuanbaoConvers;

	private int yuanbaoNum;

	private float baoxiangConvers;

	private int baoxiangNum;

	private float hongbaoConvers;

	private int hongbaoNum;

	private int totalCoin;

	private float TotalDistance
	{
		get
		{
			return totalDistance;
		}
		set
		{
			totalDistance = value;
			// Every write refreshes the label with the whole-number distance followed by the
			// localized unit text.
			time.text = (int)totalDistance + DistanceStr;
		}
	}

	private string DistanceStr
	{
		get
		{
			// Language entry 1827 is fetched once and cached. An empty result is fetched again on
			// the next read.
			if (string.IsNullOrEmpty(distanceStr))
			{
				distanceStr = DataManagerBase<LanguageDataManager, LanguageVO>.Instance.GetLanguage(1827);
			}
			return distanceStr;
		}
	}

	public float MoveDistance
	{
		get
		{
			// Returns zero while paused, so everything scrolled by this value stops together.
			if (!Pause)
			{
				return moveDistance;
			}
			return 0f;
		}
	}

	public bool IsStart
	{
		get
		{
			return isStart;
		}
		set
		{
			isStart = value;
		}
	}

	public bool Pause
	{
		get
		{
			return pause;
		}
		set
		{
			pause = value;
			// A dead runner keeps its death animation. Only a live runner is switched between idle
			// and running.
			if (!runner.IsDead)
			{
				if (value)
				{
					runner.Pause();
				}
				else
				{
					runner.Run();
				}
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		// Entries 38–41 are the per-item coin rates used in AddReward.
		goldConvers = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(38).configure);
		yuanbaoConvers = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(39).configure);
		hongbaoConvers = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(40).configure);
		baoxiangConvers = float.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(41).configure);
		MainGame.Instance.OnPaoKuNumChanged += OnPaoKunNumChanged;
		startBtn.AddListener(StartGame, "Audio/UI_tongyong");
		Pause = true;
		// Runner.IsDead invokes this when set to true.
		runner.onDead = OnRunnerDead;
		coinLimmit = int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(48).configure);
	}

	private void OnRunnerDead()
	{
		Pause = true;
		// A death after the ad revive skips the revive offer and shows the award panel one second
		// later.
		if (reLife)
		{
			StartCoroutine(DelayShowAwardPanel());
		}
		else
		{
			roleDeadUI.Open(OpenAwardPanel, AdAddLifeComplete, 1);
		}
	}

	private System.Collections.IEnumerator DelayShowAwardPanel()
	{
		yield return new WaitForSeconds(1f);
		OpenAwardPanel();
	}

	private void OpenAwardPanel()
	{
		awardUI.Open(TotalCoin, PutongLingqu, DuobeiLingqu, 1);
	}

	private void PutongLingqu()
	{
		// Passes mode 1 here and mode 2 in DuobeiLingqu. The revive flag goes as 1 or 0.
		MainGame.Instance.RequestPaokuCalc(1, GoldNum, YuanbaoNum, HongbaoNum, BaoxiangNum, reLife ? 1 : 0, TotalCoin, ResetGame);
	}

	private void DuobeiLingqu()
	{
		MainGame.Instance.RequestPaokuCalc(2, GoldNum, YuanbaoNum, HongbaoNum, BaoxiangNum, reLife ? 1 : 0, TotalCoin, ResetGame);
	}

	private void AdAddLifeComplete()
	{
		// Clearing IsDead during a started run sets the running animation. Invi then gives three
		// seconds of bandit immunity before ReturnGame unpauses.
		reLife = true;
		runner.IsDead = false;
		runner.Invi = true;
		ReturnGame();
	}

	private void StartGame()
	{
		// A run needs a remaining play count. Otherwise the add-plays dialog opens with the ad
		// count and config entry 37.
		if (MainGame.Instance.PaoKuNum > 0)
		{
			Pause = false;
			IsStart = true;
			startBtn.gameObject.SetActive(value: false);
			SingleTonBase<AudioController>.Instance.SoundPlay("Audio/UI_kaishiwabao", 0.8f);
			runner.Run();
		}
		else
		{
			addGameNumUI.Open(delegate
			{
				Debug.Log("加跑酷次数！");
				MainGame.Instance.RequestPaoKuAdTicket();
			}, MainGame.Instance.PaokuAdNum, int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(37).configure), 1);
		}
	}

	public override void Open()
	{
		base.Open();
		ResetGame();
		Application.targetFrameRate = 30;
	}

	protected override void Close()
	{
		// Before a start, closing exits at once. While the runner is dead, close is ignored
		// because the death flow handles the exit. Otherwise the run pauses behind an exit dialog.
		if (!IsStart)
		{
			ConfirmExit();
			return;
		}
		if (runner.IsDead)
		{
			return;
		}
		Pause = true;
		exitUI.Open(delegate
		{
			ReturnGame();
		}, delegate
		{
			// With no coins there is nothing to award, so the run is settled directly in mode 1.
			if (TotalCoin > 0)
			{
				OpenAwardPanel();
			}
			else
			{
				MainGame.Instance.RequestPaokuCalc(1, GoldNum, YuanbaoNum, HongbaoNum, BaoxiangNum, reLife ? 1 : 0, TotalCoin, ResetGame);
			}
		});
	}

	private void ConfirmExit()
	{
		base.Close();
		SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop", 1f, true);
		Application.targetFrameRate = 60;
	}

	private void ReturnGame()
	{
		if (IsStart && !runner.IsDead)
		{
			Pause = false;
		}
	}

	private void Update()
	{
		if (!pause)
		{
			// Speed starts at 500 and grows by 20 per second until it reaches 1500, about 50
			// seconds of play. Example at 30 fps: 500 × 0.033 ≈ 16.7 units per frame, which adds
			// about 0.17 to TotalDistance, roughly 5 per second.
			if (speed < 1500f)
			{
				speed += speedAdd * Time.deltaTime;
			}
			moveDistance = speed * Time.deltaTime;
			TotalDistance += moveDistance * 0.01f;
		}
	}

	private int GoldNum
	{
		get
		{
			return goldNum;
		}
		set
		{
			goldNum = value;
			gold.text = "X" + goldNum;
		}
	}

	private int YuanbaoNum
	{
		get
		{
			return yuanbaoNum;
		}
		set
		{
			yuanbaoNum = value;
			yuanbao.text = "X" + yuanbaoNum;
		}
	}

	private int BaoxiangNum
	{
		get
		{
			return baoxiangNum;
		}
		set
		{
			baoxiangNum = value;
			baoxiang.text = "X" + baoxiangNum;
		}
	}

	private int HongbaoNum
	{
		get
		{
			return hongbaoNum;
		}
		set
		{
			hongbaoNum = value;
			hongbao.text = "X" + hongbaoNum;
		}
	}

	private int TotalCoin
	{
		get
		{
			return totalCoin;
		}
		set
		{
			totalCoin = value;
			// Clamped to the limit from config entry 48.
			totalCoin = Mathf.Min(coinLimmit, value);
			coin.text = "X" + totalCoin;
		}
	}

	public void AddReward(RewardType type)
	{
		switch (type)
		{
		case RewardType.GOLD:
			GoldNum++;
			SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_jinbi", 0.8f);
			break;
		case RewardType.YUANBAO:
			YuanbaoNum++;
			SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_yuanbao", 0.8f);
			break;
		case RewardType.BAOXIANG:
			BaoxiangNum++;
			SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_baoxiang", 0.8f);
			break;
		case RewardType.HONGBAO:
			HongbaoNum++;
			SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_hongbao", 0.8f);
			break;
		}
		// Recomputed from all counts on each pickup, then truncated. Example: 3 golds at a rate of
		// 2.5 give 7.5, stored as 7.
		TotalCoin = (int)((float)GoldNum * goldConvers + (float)YuanbaoNum * yuanbaoConvers + (float)BaoxiangNum * baoxiangConvers + (float)HongbaoNum * hongbaoConvers);
	}

	public void ResetGame()
	{
		SingleTonBase<AudioController>.Instance.BGMPlay("Audio/game_1_yinyue", 1f, true);
		GoldNum = 0;
		YuanbaoNum = 0;
		BaoxiangNum = 0;
		HongbaoNum = 0;
		TotalDistance = 0f;
		TotalCoin = 0;
		startBtn.gameObject.SetActive(value: true);
		strengthText.text = MainGame.Instance.PaoKuNum + "/" + int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(36).configure);
		// IsStart is cleared before runner.IsDead is reset, so the runner picks the idle animation
		// instead of the running one.
		IsStart = false;
		Pause = true;
		reLife = false;
		speed = 500f;
		runner.IsDead = false;
		OnPaoKunNumChanged();
	}

	private void OnPaoKunNumChanged()
	{
		if (MainGame.Instance.PaoKuNum <= 0)
		{
			// The depleted sprite only changes the look. A click still reaches StartGame, which
			// then opens the add-plays dialog.
			startBtn.image.sprite = startBtnLess;
		}
		else
		{
			startBtn.image.sprite = startBtnNormal;
		}
		strengthText.text = MainGame.Instance.PaoKuNum + "/" + int.Parse(DataManagerBase<ConfigueDataManager, ConfigureVO>.Instance.GetConfigueData(36).configure);
	}
}

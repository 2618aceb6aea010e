/*
 * Runs a dig-for-treasure view. Open sizes and fills a grid of DigBoxItem cells from the
 * exhibition's map size and plays an intro. Each cell click goes through CountEvent, which
 * decrements the remaining cell count and asks MainGame for a dig result. DigComplete then plays
 * the collect animation, and CheckDigEnd decides whether to continue, offer a reward ad for more
 * shovels, or finish. gameLock blocks clicks while a dig request is pending. Both the game-over
 * path and a confirmed close open the booth progress UI with the collected type-10 items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WakengManager : UIBaseView
{
	[SerializeField]
	private GridLayoutGroup tuGrid;

	[SerializeField]
	private RectTransform tuTrans;

	[SerializeField]
	private GameObject pref;

	[SerializeField]
	private Material matOrigin;

	private int allCount;

	[SerializeField]
	private Text shovelVolumeText;

	[SerializeField]
	private Image shovelVolumeProgress;

	[SerializeField]
	private Sprite redSprite;

	[SerializeField]
	private Sprite greenSprite;

	private float shovelVolumeTotalNum;

	[SerializeField]
	private AdAddDigNum adAddDigNumUI;

	[SerializeField]
	private GameObject gob_start;

	[SerializeField]
	private GameObject gob_end;

	[SerializeField]
	private Digscene digscene;

	[SerializeField]
	private ExitConfirmUI exitConfirmUI;

	[SerializeField]
	private DigCollectItem digCollectItem;

	[SerializeField]
	private Transform boxGaizi;

	private List<ItemData> digItems;

	private bool AdAdded;

	private bool gameLock;

	private float fillAmount;

	private int guideId;

	protected override void Start()
	{
		base.Start();
		MainGame.Instance.onShovelVolumeChanged += OnShovelVolumeTextChanged;
	}

	/// <summary>
	/// The highest shovel count seen since Open is the bar's full value, so fillAmount is num over
	/// that peak; with a peak of 10 and num 4 it is 0.4.
	/// </summary>
	private void OnShovelVolumeTextChanged(int num)
	{
		shovelVolumeText.text = num.ToString();
		if (shovelVolumeTotalNum < (float)num)
		{
			shovelVolumeTotalNum = num;
		}
		fillAmount = (float)num / shovelVolumeTotalNum;
		closeBtn.interactable = num != 0;
	}

	private void Update()
	{
		// Eases the bar toward fillAmount by three times deltaTime per frame, and uses the red
		// sprite at three shovels or fewer.
		if (shovelVolumeProgress.fillAmount != fillAmount)
		{
			if (MainGame.Instance.ShovelVolume > 3)
			{
				shovelVolumeProgress.sprite = greenSprite;
			}
			else
			{
				shovelVolumeProgress.sprite = redSprite;
			}
			shovelVolumeProgress.fillAmount = Mathf.Lerp(shovelVolumeProgress.fillAmount, fillAmount, Time.deltaTime * 3f);
		}
	}

	/// <summary>
	/// Resets per-session state before building the grid. shovelVolumeTotalNum must be cleared
	/// before OnShovelVolumeTextChanged runs, so that the current count becomes the new full value.
	/// </summary>
	public override void Open()
	{
		base.Open();
		// guideId is captured before RequestAddGuideNum can change PlayerGuide, so StartGuide
		// still sees the value from opening.
		guideId = MainGame.Instance.PlayerGuide;
		// On guide step zero, with exhibition items already held, the ad offer is marked as used
		// so that CheckDigEnd will not show it.
		if (MainGame.Instance.PlayerGuide == 0 && MainGame.Instance.ExhibitionInfo.items.Count > 0)
		{
			AdAdded = true;
			MainGame.Instance.RequestAddGuideNum(1, null);
		}
		else
		{
			AdAdded = false;
		}
		gameLock = false;
		exitConfirmUI.gameObject.SetActive(false);
		boxGaizi.gameObject.SetActive(false);
		closeBtn.interactable = true;
		gob_end.SetActive(false);
		gob_start.SetActive(false);
		SingleTonBase<UIWindowManager>.Instance.mainUI.SetTixianBtnOpen(isOpen: false);
		digItems = new List<ItemData>();
		shovelVolumeTotalNum = 0f;
		digscene.RandomScene();
		SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop_2", 1f, true);
		OnShovelVolumeTextChanged(MainGame.Instance.ShovelVolume);
		Utility.DestoryAllChild(tuGrid.transform);
		// mapSize[0] becomes the grid's constraint count, and allCount is its product with
		// mapSize[1]; 5 and 4 give 20 cells.
		tuGrid.constraintCount = MainGame.Instance.ExhibitionInfo.ExhibitionData.mapSize[0];
		allCount = tuGrid.constraintCount * MainGame.Instance.ExhibitionInfo.ExhibitionData.mapSize[1];
		for (int i = 0; i < allCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(pref, tuGrid.transform);
			gameObject.SetActive(value: true);
			// Each cell receives CountEvent as its click callback, along with the shared source
			// material.
			gameObject.GetComponent<DigBoxItem>().Init(CountEvent, matOrigin);
			gameObject.name = i.ToString();
		}
		// The panel gets 60 units per mapSize[0] step plus 20, and 45 per mapSize[1] step plus 16;
		// 5 by 4 gives 320 by 196.
		tuTrans.sizeDelta = new Vector2(MainGame.Instance.ExhibitionInfo.ExhibitionData.mapSize[0] * 60 + 20, MainGame.Instance.ExhibitionInfo.ExhibitionData.mapSize[1] * 45 + 16);
		StartCoroutine(GameStart());
	}

	/// <summary>
	/// Points the guide at a random cell that is not dissolving, using the guide value captured at
	/// Open, and disables close while the guide runs.
	/// </summary>
	private void StartGuide()
	{
		if (guideId == 0)
		{
			DigBoxItem[] componentsInChildren = tuGrid.GetComponentsInChildren<DigBoxItem>();
			List<DigBoxItem> list = new List<DigBoxItem>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (!componentsInChildren[i].PlayDissolve)
				{
					list.Add(componentsInChildren[i]);
				}
			}
			SingleTonBase<GuideManager>.Instance.Guide(list[UnityEngine.Random.Range(0, list.Count)].transform, false, 0);
			closeBtn.interactable = false;
		}
	}

	/// <summary>
	/// Shows the start banner for two seconds in total and starts the guide half a second in.
	/// </summary>
	private IEnumerator GameStart()
	{
		gob_start.SetActive(value: true);
		yield return new WaitForSeconds(0.5f);
		StartGuide();
		yield return new WaitForSeconds(1.5f);
		gob_start.SetActive(value: false);
	}

	/// <summary>
	/// Stops any guide first. A click is refused while a dig is pending, and when no cells remain
	/// the game ends. With shovels left, it decrements allCount, locks input until DigComplete
	/// runs, and returns true.
	/// </summary>
	private bool CountEvent(Vector2 pos)
	{
		SingleTonBase<GuideManager>.Instance.StopGuide();
		if (gameLock)
		{
			DebugUtil.LogError("状态锁定！", null);
			return false;
		}
		if (allCount == 0)
		{
			DebugUtil.LogError("格子不足！", null);
			GameOver();
			return false;
		}
		if (MainGame.Instance.ShovelVolume > 0)
		{
			allCount--;
			gameLock = true;
			MainGame.Instance.RequestDigTreasure(delegate(int itemId, int itemCount)
			{
				DigComplete(itemId, itemCount, pos);
			});
			return true;
		}
		DebugUtil.LogError("次数不足！", null);
		return false;
	}

	/// <summary>
	/// Declining the offer, having no prepared ad, or a failed shovel request ends the game.
	/// Otherwise the offer is marked as used, so it appears once per Open, and the reward ad plays
	/// before an extra shovel is requested.
	/// </summary>
	private void AdAddDigCallback(bool result)
	{
		if (result)
		{
			if (!SingleTonBase<GDTUnionSDK>.Instance.AdPrepared)
			{
				GameOver();
				return;
			}
			AdAdded = true;
			SingleTonBase<GDTUnionSDK>.Instance.LoadGDTRewardAd(delegate
			{
				TalkingDataGameAnalyticsSDK.RewardAdPoint("加挖宝次数");
				MainGame.Instance.RequestAddShovel(delegate(bool _result)
				{
					if (!_result)
					{
						GameOver();
					}
				});
			});
		}
		else
		{
			GameOver();
		}
	}

	/// <summary>
	/// Unlocks clicks and re-points the guide while more than four shovels remain. Type-10 items
	/// are recorded for the final report.
	/// </summary>
	private void DigComplete(int itemId, int itemCount, Vector2 pos)
	{
		gameLock = false;
		Debug.Log("挖宝道具id：" + itemId);
		Debug.Log("挖宝道具数量：" + itemCount);
		if (MainGame.Instance.ShovelVolume > 4)
		{
			StartGuide();
		}
		// CheckDigEnd runs after the collect animation, or immediately when no item was dug.
		if (itemId > 0)
		{
			ItemData itemData = DataManagerBase<ItemDataManager, ItemVO>.Instance.GetItemData(itemId);
			if (itemData.type == 10)
			{
				digItems.Add(itemData);
			}
			digCollectItem.StartCollectItem(itemData, pos, delegate
			{
				CheckDigEnd();
			});
		}
		else
		{
			CheckDigEnd();
		}
	}

	private void CheckDigEnd()
	{
		// While digCollectItem.ItemsAniEnd is false this returns early, so the decision is left to
		// a later animation callback.
		if (!digCollectItem.ItemsAniEnd)
		{
			return;
		}
		if (MainGame.Instance.ShovelVolume <= 0)
		{
			// With no shovels left, the ad is offered once per Open if its cooldown has ended, ad
			// uses remain and the guide is past step zero; otherwise the game ends.
			if (!AdAdded && MainGame.Instance.IsDigShovelAdCdEnd && MainGame.Instance.DigShovelAdCount > 0 && MainGame.Instance.PlayerGuide != 0)
			{
				adAddDigNumUI.Open(AdAddDigCallback);
				return;
			}
			GameOver();
			return;
		}
		// Removes duplicates on a copy and keeps first occurrences: each index, scanned from the
		// end, is removed when a lower index holds the same id; ids 7,3,7 become 7,3.
		List<ItemData> list = new List<ItemData>(digItems);
		for (int i = list.Count - 1; i >= 0; i--)
		{
			for (int j = 0; j < i; j++)
			{
				if (list[j].id == list[i].id)
				{
					list.RemoveAt(i);
					break;
				}
			}
		}
		// Counts distinct dug ids that are exhibition fragments not already owned; with 5
		// fragments, 3 owned and 2 new ones dug, the total reaches 5 and the game ends.
		int newFragmentCount = 0;
		int[] fragmentId = MainGame.Instance.ExhibitionInfo.ExhibitionData.fragmentId;
		for (int k = 0; k < list.Count; k++)
		{
			if (MainGame.Instance.ExhibitionInfo.items.Contains(list[k].id))
			{
				continue;
			}
			for (int l = 0; l < fragmentId.Length; l++)
			{
				if (fragmentId[l] == list[k].id)
				{
					newFragmentCount++;
				}
			}
		}
		if (MainGame.Instance.ExhibitionInfo.items.Count + newFragmentCount >= fragmentId.Length)
		{
			GameOver();
		}
	}

	private void GameOver()
	{
		DebugUtil.LogError("GameOver", null);
		StartCoroutine(GameOverIE());
	}

	private IEnumerator GameOverIE()
	{
		// Shows the end banner and drops the lid from y 110 to 22 over 0.4 seconds, keeping close
		// disabled for two seconds.
		gob_end.SetActive(value: true);
		SingleTonBase<AudioController>.Instance.SoundPlay("Audio/wabao_over", 1f);
		closeBtn.interactable = false;
		boxGaizi.gameObject.SetActive(value: true);
		boxGaizi.localPosition = new Vector3(0f, 110f, 0f);
		boxGaizi.DOLocalMoveY(22f, 0.4f);
		yield return new WaitForSeconds(2f);
		closeBtn.interactable = true;
		gob_end.SetActive(value: false);
		// base.Close calls the UIBaseView version directly, which skips the confirmation dialog of
		// the overridden Close.
		base.Close();
		SingleTonBase<UIWindowManager>.Instance.mainUI.SetTixianBtnOpen(isOpen: true);
		SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop_1", 1f, true);
		SingleTonBase<UIWindowManager>.Instance.OpenBoothProgressUI(digItems);
	}

	/// <summary>
	/// Asks for confirmation before closing. On confirm, it performs the same teardown as the
	/// game-over path, without the end animation.
	/// </summary>
	protected override void Close()
	{
		exitConfirmUI.Open(22, delegate(bool confirm)
		{
			if (confirm)
			{
				base.Close();
				SingleTonBase<AudioController>.Instance.BGMPlay("Audio/Backdrop_1", 1f, true);
				SingleTonBase<UIWindowManager>.Instance.OpenBoothProgressUI(digItems);
				SingleTonBase<UIWindowManager>.Instance.mainUI.SetTixianBtnOpen(isOpen: true);
			}
		});
	}
}

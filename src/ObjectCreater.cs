/*
 * Spawns rewards and bandits into two lanes as the run scrolls. Move distance is summed until it
 * passes createDistance, then a six-way roll picks no spawn, one lane, or both lanes. CreateObject
 * sets the next gap and updates the gold-streak and balance counters. CreateExtraObject, used for
 * the second lane, changes neither.
 */
using UnityEngine;

public class ObjectCreater : MonoBehaviour
{
	[SerializeField]
	private Transform leftPos;

	[SerializeField]
	private Transform rightPos;

	[SerializeField]
	private GameObject gob_daozei;

	[SerializeField]
	private GameObject gob_gold;

	[SerializeField]
	private GameObject gob_yuanbao;

	[SerializeField]
	private GameObject gob_baoxiang;

	[SerializeField]
	private GameObject gob_hongbao;

	[SerializeField]
	private PaokuMainGame paokuMainGame;

	private float createDistance = 200f;

	private float distance;

	private float jinbi = 20f;

	private float shanzei = 75f;

	private float yuanbao = 87f;

	private float baoxiang = 92f;

	private int lianxujinbi;

	private int createNum;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		distance += paokuMainGame.MoveDistance;
		if (!(distance > createDistance))
		{
			return;
		}
		distance = 0f;
		// Rolls 0–5: 0 skips (1 in 6), 1–2 spawn left only, 3–4 right only, and 5 falls through to
		// fill both lanes.
		switch (Random.Range(0, 6))
		{
		case 0:
			return;
		case 1:
		case 2:
			CreateObject(leftPos);
			return;
		case 3:
		case 4:
			CreateObject(rightPos);
			return;
		}
		if (Random.Range(0, 2) == 0)
		{
			CreateObject(leftPos);
			CreateExtraObject(rightPos);
		}
		else
		{
			CreateObject(rightPos);
			CreateExtraObject(leftPos);
		}
	}

	private void CreateObject(Transform trans)
	{
		float num = Random.Range(0f, 101f);
		GameObject gob;
		// An active gold streak forces gold whatever the roll. A fresh streak draws 0–9 follow-up
		// golds, each spaced by the gold prefab's limmitDistance. The gap is 300 once the streak
		// ends.
		if (num < jinbi || lianxujinbi > 0)
		{
			if (lianxujinbi > 0)
			{
				lianxujinbi--;
			}
			else
			{
				lianxujinbi = Random.Range(0, 10);
			}
			gob = gob_gold;
			gob = Object.Instantiate(gob, trans);
			gob.SetActive(value: true);
			gob.transform.localPosition = Vector3.zero;
			if (lianxujinbi > 0)
			{
				createDistance = gob.GetComponent<ObjectBase>().limmitDistance;
			}
			else
			{
				createDistance = 300f;
			}
			createNum++;
			return;
		}
		// createNum rises with each reward and falls with each bandit, which widens or narrows the
		// bandit band. Example: after 4 rewards createNum is 4, so rolls from 20 up to 79 give a
		// bandit, and yuanbao shrinks to 79–87.
		if (num < shanzei + (float)createNum)
		{
			createNum--;
			gob = gob_daozei;
		}
		else if (num < yuanbao)
		{
			gob = gob_yuanbao;
			createNum++;
		}
		else if (num < baoxiang)
		{
			gob = gob_baoxiang;
			createNum++;
		}
		else
		{
			gob = gob_hongbao;
			createNum++;
		}
		gob = Object.Instantiate(gob, trans);
		gob.SetActive(value: true);
		gob.transform.localPosition = Vector3.zero;
		createDistance = gob.GetComponent<ObjectBase>().limmitDistance;
	}

	/// <summary>
	/// The second lane never gets a bandit. The roll range is 0-46, and the thresholds are moved
	/// down by the bandit share, giving 20/12/5 bands and the rest for envelopes.
	/// </summary>
	private void CreateExtraObject(Transform trans)
	{
		float num = Random.Range(0f, 101f - shanzei + jinbi);
		GameObject gob;
		if (num < jinbi)
		{
			gob = gob_gold;
		}
		else if (num < yuanbao - shanzei + jinbi)
		{
			gob = gob_yuanbao;
		}
		else if (num < baoxiang - shanzei + jinbi)
		{
			gob = gob_baoxiang;
		}
		else
		{
			gob = gob_hongbao;
		}
		gob = Object.Instantiate(gob, trans);
		gob.SetActive(value: true);
		gob.transform.localPosition = Vector3.zero;
	}
}

/*
 * When the Runner touches it, credits its reward type to the run and destroys itself.
 */
using UnityEngine;

public class Reward : ObjectBase
{
	[SerializeField]
	private int goldNum;

	[SerializeField]
	private RewardType rewardType;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.GetComponent<Runner>() != null)
		{
			paokuMainGame.AddReward(rewardType);
			Object.Destroy(base.gameObject);
		}
	}
}

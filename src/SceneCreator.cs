/*
 * Spawns random gob_daozei prefabs at one point as the run scrolls. Each time the summed move
 * distance passes createDistance, there is a two-in-three chance to spawn.
 */
using UnityEngine;

public class SceneCreator : MonoBehaviour
{
	[SerializeField]
	private Transform creatPos;

	[SerializeField]
	private GameObject[] gob_daozei;

	public PaokuMainGame paokuMainGame;

	private float createDistance = 200f;

	private float distance;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		distance += paokuMainGame.MoveDistance;
		if (distance > createDistance)
		{
			distance = 0f;
			if (Random.Range(0, 3) != 0)
			{
				CreateObject(creatPos);
			}
		}
	}

	private void CreateObject(Transform trans)
	{
		Random.Range(0, 5);
		GameObject original = gob_daozei[Random.Range(0, gob_daozei.Length)];
		original = Object.Instantiate(original, trans);
		original.SetActive(value: true);
		original.transform.localPosition = Vector3.zero;
		// Example: limmitDistance 300 makes the next gap anywhere from 300 to 600.
		createDistance = original.GetComponent<ObjectBase>().limmitDistance * Random.Range(1f, 2f);
	}
}

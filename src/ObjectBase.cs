/*
 * Base for objects in the run. Each LateUpdate moves the object down by the run's move distance.
 * It is destroyed when the run is not started or when it falls below destroyPos. Spawners read
 * limmitDistance as the gap before their next spawn.
 */
using UnityEngine;

public class ObjectBase : MonoBehaviour
{
	public float limmitDistance = 300f;

	public float destroyPos = -2000f;

	[SerializeField]
	protected PaokuMainGame paokuMainGame;

	private Transform trans;

	private void Start()
	{
		trans = base.transform;
	}

	protected virtual void LateUpdate()
	{
		if (!paokuMainGame.IsStart)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		if (trans.localPosition.y < destroyPos)
		{
			Object.Destroy(base.gameObject);
		}
		trans.localPosition += Vector3.down * paokuMainGame.MoveDistance;
	}
}

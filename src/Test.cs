/*
 * Empty MonoBehaviour that exposes an ActorAnimator field in the Inspector.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	public ActorAnimator actor;

	private void Start()
	{
	}

	private void Update()
	{
	}
}

/*
 * Coroutine body that waits five seconds, then logs an error.
 */
using System.Collections;
using UnityEngine;

public class TestAction
{
	public IEnumerator Test()
	{
		yield return new WaitForSeconds(5f);
		Debug.LogError("ssssssssssssssssssss");
	}
}

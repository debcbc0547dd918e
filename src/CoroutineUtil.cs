/*
 * Coroutine that waits the given number of real seconds one frame at a time; it ignores
 * Time.timeScale, so it still ends while time is scaled to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CoroutineUtil
{
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}
}

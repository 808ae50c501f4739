/*
 * Ready-made coroutines: DoFor reports progress from 0 to 1 over a duration and ends on exactly 1,
 * DoIn runs an action after a delay in scaled time, DoInNextFrame on the next frame. Execute runs
 * a routine on this component, for callers that have none of their own to run it on.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineHelper : MonoBehaviour
{
	public delegate void DoForAction(float progress);

	public static IEnumerator DoFor(DoForAction action, float duration, bool unscaledTime = false)
	{
		for (float time = 0; time < duration; time += unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime)
		{
			action(time / duration);
			yield return null;
		}

		action(1);
	}

	public static IEnumerator DoIn(Action action, float delay)
	{
		yield return new WaitForSeconds(delay);
		action();
	}

	public static IEnumerator DoInNextFrame(Action action)
	{
		yield return null;
		action();
	}

	public Coroutine Execute(IEnumerator routine)
	{
		return StartCoroutine(routine);
	}
}

/*
 * Keeps static per-frame copies of Unity time values, refreshed by an instance's Update, plus
 * helpers to run an action after a delay and to time repeated calls.
 */
using System;
using System.Collections;
using UnityEngine;

public class Tool : MonoBehaviour
{
	/// <summary>
	/// These stay at zero until an instance has updated. Other scripts may read this frame's values
	/// or the previous frame's values, depending on script execution order.
	/// </summary>
	public static float DeltaTime;

	public static float UnscaledDeltaTime;

	public static float FrameCount;

	/// <summary>
	/// Must be run through StartCoroutine; the action runs once after delayTime scaled seconds.
	/// </summary>
	public static IEnumerator GetDelay(Action action, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		action();
	}

	public static void SetCheckEfficiency(Action action, int Num)
	{
		float startTime = Time.realtimeSinceStartup;
		for (int i = 0; i < Num; i++)
		{
			action();
		}
		print("效率检测" + (Time.realtimeSinceStartup - startTime));
	}

	/// <summary>
	/// Calls the action one million times and logs the elapsed real time in seconds.
	/// </summary>
	public static void SetCheckEfficiency(Action action)
	{
		float startTime = Time.realtimeSinceStartup;
		for (int i = 0; i < 1000000; i++)
		{
			action();
		}
		print("效率检测" + (Time.realtimeSinceStartup - startTime));
	}

	private void Update()
	{
		DeltaTime = Time.deltaTime;
		UnscaledDeltaTime = Time.unscaledDeltaTime;
		FrameCount = Time.frameCount;
	}
}

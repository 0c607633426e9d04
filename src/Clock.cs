/*
 * Frame-driven stopwatch: while it runs, Update accumulates Time.deltaTime, and getTime formats
 * the whole seconds as mm:ss. stopClock resets every counter, while pauseClock and resumeClock
 * only toggle the flag.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts paused. Only whole seconds are counted in secondsPassed; getMiliSeconds returns
/// timePassed, the raw elapsed time in seconds, not milliseconds.
/// </summary>
[Serializable]
public class Clock : MonoBehaviour
{
	private int ONE_SECOND;

	private int secondsPassed;

	private float timePassed;

	private float currentTime;

	private bool isPaused;

	public Clock()
	{
		ONE_SECOND = 1;
		isPaused = true;
	}

	public virtual void Update()
	{
		if (!isPaused)
		{
			currentTime += Time.deltaTime;
			timePassed += Time.deltaTime;
			// At most one second is counted per frame. A 2.5 s frame adds 1 and leaves 1.5
			// pending, which later frames count.
			if (!(currentTime < ONE_SECOND))
			{
				secondsPassed++;
				currentTime -= ONE_SECOND;
			}
		}
	}

	public virtual void startClock()
	{
		if ((bool)base.gameObject)
		{
			isPaused = false;
		}
		else
		{
			global::UnityEngine.MonoBehaviour.print("WARNING !!! you must to add this script to GameObject on your scene!");
		}
	}

	public virtual void stopClock()
	{
		isPaused = true;
		currentTime = 0f;
		secondsPassed = 0;
		timePassed = 0f;
	}

	public virtual void pauseClock()
	{
		isPaused = true;
	}

	public virtual void resumeClock()
	{
		isPaused = false;
	}

	public virtual int getSeconds()
	{
		return secondsPassed;
	}

	public virtual float getMiliSeconds()
	{
		return timePassed;
	}

	public static string getTime(int time)
	{
		string result;
		// Zero and negative inputs both give 00:00.
		if (time <= 0)
		{
			result = "00:00";
		}
		else
		{
			// Example: 125 gives 2 minutes and 5 seconds, padded to 02:05. Past 99 minutes, the
			// minutes grow to three digits.
			int minutes = time / 60;
			int seconds = time - minutes * 60;
			result = ((minutes < 10) ? "0" : string.Empty) + minutes + ":" + ((seconds < 10) ? "0" : string.Empty) + seconds;
		}
		return result;
	}

	public virtual string getTime()
	{
		return Clock.getTime(getSeconds());
	}

	public virtual void Main()
	{
	}
}

/*
 * Measures wall-clock time between Start and Stop. While it runs, it measures up to the current
 * moment instead.
 */
using UnityEngine;
using System;

public class Timer
{
	private DateTime startTime;
	private DateTime stopTime;
	private bool running;

	public void Start ()
	{
		startTime = DateTime.Now;
		running = true;
	}
	
	public void Stop ()
	{
		stopTime = DateTime.Now;
		running = false;
	}
	
	/// <summary>
	/// Returns milliseconds. GetElapsedTimeSecs uses the same rule but returns seconds.
	/// </summary>
	public double GetElapsedTime ()
	{
		TimeSpan timeSpan;
		if (running)
		{
			timeSpan = DateTime.Now - startTime;
		}
		else
		{
			timeSpan = stopTime - startTime;
		}
		return timeSpan.TotalMilliseconds;
	}
	
	public double GetElapsedTimeSecs ()
	{
		TimeSpan timeSpan;
		if (running)
		{
			timeSpan = DateTime.Now - startTime;
		}
		else
		{
			timeSpan = stopTime - startTime;
		}
		return timeSpan.TotalSeconds;
	}
	
	// Reset the timer without changing the running status.
	public void Clear()
	{
		// When stopped, elapsed time becomes 0. When running, timing restarts from now.
		startTime = DateTime.Now;
		stopTime = startTime;
	}
	
	public bool GetIsRunning()
	{
		return running;
	}
}

/*
 * Supplies TimeService with system clocks and Unity's frame delta; setting TimeScale changes
 * Unity's global timeScale.
 */
using System;
using UnityEngine;

public class UnityTimeProvider : ITimeProvider
{
	public DateTime Now => DateTime.Now;
	public DateTime UtcNow => DateTime.UtcNow;
	public float DeltaTime => Time.deltaTime;

	public float TimeScale
	{
		get => Time.timeScale;
		set => Time.timeScale = value;
	}
}

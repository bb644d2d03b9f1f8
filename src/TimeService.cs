/*
 * Exposes the clock, frame delta and time scale of a swappable ITimeProvider through a static
 * Instance, and formats spans using their two largest units.
 */
using System;

public class TimeService
{
	public static TimeService Instance;
	private readonly ITimeProvider _timeProvider;
	public string D = "d";
	public string H = "h";
	public string M = "m";
	public string S = "s";

	public TimeService(ITimeProvider timeProvider)
	{
		_timeProvider = timeProvider;
	}

	public DateTime Now => _timeProvider.Now;
	public DateTime UtcNow => _timeProvider.UtcNow;
	public float DeltaTime => _timeProvider.DeltaTime;

	public float TimeScale
	{
		get => _timeProvider.TimeScale;
		set => _timeProvider.TimeScale = value;
	}

	public string GetReadableTimeSpan(DateTime startDate, DateTime endDate)
	{
		var timeSpan = endDate - startDate;

		// Examples: 1 day 5 h 20 min gives "1d 5h"; 90 s gives "1m 30s"; a negative span skips
		// every branch and is clamped to "0s".
		if(timeSpan.TotalDays >= 1)
		{
			return (int) timeSpan.TotalDays + D + " " + timeSpan.Hours + H;
		}

		if(timeSpan.TotalHours >= 1)
		{
			return (int) timeSpan.TotalHours + H + " " + timeSpan.Minutes + M;
		}

		if(timeSpan.TotalMinutes >= 1)
		{
			return (int) timeSpan.TotalMinutes + M + " " + timeSpan.Seconds + S;
		}

		return Math.Max(0, timeSpan.Seconds) + S;
	}
}

public static class MathUtils
{
	/// <summary>
	/// Countdown text rounded to its two largest units: "1h 05m", "4m 10s", "9s". Zero or less
	/// shows "0s". The flag is not used (callers pass false).
	/// </summary>
	public static string RoundedTimeString(int seconds, bool flag)
	{
		if (seconds <= 0)
		{
			return "0s";
		}
		int minutes = seconds / 60;
		int hours = minutes / 60;
		if (hours > 0)
		{
			return string.Format("{0}h {1:00}m", hours, minutes % 60);
		}
		if (minutes > 0)
		{
			return string.Format("{0}m {1:00}s", minutes, seconds % 60);
		}
		return string.Format("{0}s", seconds);
	}
}

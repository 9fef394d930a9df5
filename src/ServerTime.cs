using System;

/// <summary>
/// Time in Unix seconds, with local-day helpers.
/// </summary>
public class ServerTime
{
    public static int CurrentSecond
    {
        get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }

    /// <summary>
    /// The last second of the local day that holds time t.
    /// </summary>
    public static int TodayEndTime(int t)
    {
        DateTime nextDay = DateTimeOffset.FromUnixTimeSeconds(t).LocalDateTime.Date.AddDays(1);
        return (int)new DateTimeOffset(nextDay).ToUnixTimeSeconds() - 1;
    }

    public static bool IsToday(int t)
    {
        return TodayEndTime(t) == TodayEndTime(CurrentSecond);
    }
}

using System;

/// <summary>
/// Wall-clock times in milliseconds since the Unix epoch.
/// </summary>
public static class timer
{
    public static ulong now()
    {
        return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// The end of today: the next local midnight.
    /// </summary>
    public static ulong last_time_today()
    {
        return (ulong)new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
    }
}

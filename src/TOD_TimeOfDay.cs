using UnityEngine;
using System;

/// <summary>
/// Cycle parameters such as time and date.
/// </summary>
[Serializable]
public class TOD_CycleParameters
{
    /// <summary>
    /// Hour from 0 to 24.
    /// </summary>
    public float Hour = 12.0f;

    /// <summary>
    /// Day of the month.
    /// </summary>
    public int Day = 15;

    /// <summary>
    /// Month of the year.
    /// </summary>
    public int Month = 6;

    /// <summary>
    /// Year.
    /// </summary>
    public int Year = 2000;

    /// <summary>
    /// Convert to and from DateTime.
    /// </summary>
    public DateTime DateTime
    {
        get
        {
            // Starting from 1 January of year 1 and adding each field lets out-of-range values
            // roll over. Month 13 becomes January of the next year, and Hour 25 becomes 01:00 the
            // next day. The defaults give 15 June 2000 at 12:00 UTC. A Year below 1 throws.
            return new DateTime(0, DateTimeKind.Utc).AddYears(Year - 1).AddMonths(Month - 1).AddDays(Day - 1).AddHours(Hour);
        }
        set
        {
            Year = value.Year;
            Month = value.Month;
            Day = value.Day;
            // Minutes, seconds and milliseconds fold into a fractional hour, so 13:30:00 becomes
            // 13.5.
            Hour = (float)value.Hour + (float)value.Minute / 60.0f + (float)value.Second / 3600.0f + (float)value.Millisecond / 3600000.0f;
        }
    }

    /// <summary>
    /// Convert to and from ticks.
    /// </summary>
    public long Ticks
    {
        get
        {
            return DateTime.Ticks;
        }
        set
        {
            // Ticks are always read as UTC.
            DateTime = new DateTime(value, DateTimeKind.Utc);
        }
    }

    /// <summary>
    /// Check value ranges.
    /// </summary>
    public void CheckRange()
    {
        // Just fix the range
        DateTime = DateTime;
    }
}

/// <summary>
/// World parameters such as altitude and latitude.
/// </summary>
[Serializable]
public class TOD_WorldParameters
{
    /// <summary>
    /// Global zero level.
    /// </summary>
    public float ZeroLevel;

    /// <summary>
    /// Latitude value from -90 to +90.
    /// </summary>
    public float Latitude;

    /// <summary>
    /// Longitude value from -180 to +180.
    /// </summary>
    public float Longitude;

    /// <summary>
    /// UTC time zone.
    /// </summary>
    public float UTC;

    /// <summary>
    /// The horizon type to use.
    /// </summary>
    public TOD_HorizonType Horizon;

    /// <summary>
    /// Check value ranges.
    /// </summary>
    public void CheckRange()
    {
        // Values are clamped, not wrapped, so a longitude of 190 becomes 180 rather than -170.
        Longitude = Mathf.Clamp(Longitude, -180.0f, +180.0f);
        Latitude = Mathf.Clamp(Latitude, -90.0f, +90.0f);
    }
}

/*
 * Time helpers that work on millisecond timestamps counted from the base DateTime built in each
 * method. Multiplying by 10000 turns milliseconds into 100-nanosecond DateTime ticks, and dividing
 * by 10000 turns ticks back into milliseconds. The current time comes from ServerData.SystemTime,
 * except in GetNextDayTime, which reads ServerData.ServerTime. Some formatters add
 * MoblieInterFace.PluginTimeZone() hours while others stay on the unshifted clock. Span methods
 * return whole counts of tenths, hundredths or thousandths of a second, or of seconds, and an MD5
 * helper hashes strings to hex.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class TimeTools
{
    public static string Md5Sum(string input)
    {

        // Convert the input string to a byte array and compute the hash.
        MD5 md5Hash = MD5.Create();
        // ASCII encoding turns each non-ASCII character into '?', so different non-ASCII strings
        // can give the same hash. The "X2" format gives uppercase hex, 32 characters for the
        // 16-byte digest.
        byte[] data = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5Hash.ComputeHash(data);

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < hash.Length; ++i)
        {
            sBuilder.Append(hash[i].ToString("X2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    public static int GetSecSpanToZeroClock()
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        // Adding a day and truncating to midnight gives the next midnight on the unshifted clock.
        // For example, 22:30:00 yields a span of 1:30:00, returned as 5400. Milliseconds are
        // dropped, so 22:30:00.700 returns 5399.
        long nowsec = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(nowsec);

        DateTime zerotime = nowtime.AddDays(1);
        DateTime realztime = new DateTime(zerotime.Year, zerotime.Month, zerotime.Day, 0, 0, 0);

        TimeSpan span = realztime.Subtract(nowtime);
        return span.Seconds + span.Minutes * 60 + span.Hours * 60 * 60 + span.Days * 60 * 60 * 24;
    }

    public static int GetZeroClock()
    {
        // Positive offsets pass through unchanged. Zero or negative offsets are moved up by 24, so
        // -5 gives 19 and 0 gives 24.
        if (MoblieInterFace.PluginTimeZone() > 0)
        {
            return MoblieInterFace.PluginTimeZone();
        }
        return 24 + MoblieInterFace.PluginTimeZone();
    }

    //服务器时间
    public static string GetServerTime()
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long nowsec = basetime.Ticks+ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(nowsec);
        // Milliseconds use the "00" format, which means at least two digits: 5 ms prints "05" and
        // 123 ms prints "123".
        return nowtime.Hour.ToString("00")+ ":" + nowtime.Minute.ToString("00") + ":" +  nowtime.Second.ToString("00")+ ":" + nowtime.Millisecond.ToString("00"); ;
    }

	//时间
	public static string GetTime (long longtime)
	{
		DateTime basetime = new DateTime (1970, 1, 1);
		long st = basetime.Ticks + longtime * 10000;
		DateTime st1 = new DateTime (st);
        // Shifts by the plugin's hour offset before formatting. Month and day are not padded,
        // while hour and minute always have two digits.
        st1 = st1.AddHours(MoblieInterFace.PluginTimeZone());
        return st1.Month + "-" + st1.Day + " " + st1.Hour.ToString("00") + ":" + st1.Minute.ToString("00");
    }

    //时间2
    public static string GetTime2(long longtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longtime * 10000;
        DateTime st1 = new DateTime(st);
        st1 = st1.AddHours(MoblieInterFace.PluginTimeZone());
        return st1.Year + "-" + st1.Month + "-" + st1.Day + " " + st1.Hour.ToString("00") + ":" + st1.Minute.ToString("00") + ":" + st1.Second.ToString("00");
    }

    //时间3
    public static string GetTime3(long longtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longtime * 10000;
        DateTime st1 = new DateTime(st);
        // No time-zone shift here, unlike GetTime and GetTime2.
        return st1.Year + "-" + st1.Month + "-" + st1.Day + " " + st1.Hour.ToString("00") + ":" + st1.Minute.ToString("00") + ":" + st1.Second.ToString("00");
    }

    //时间4
    public static string GetTime4(long longtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longtime * 10000;
        DateTime st1 = new DateTime(st);
        return st1.Day.ToString();
    }

    /// <summary>
    /// GetTimeY, GetTimeMo and GetTimeD each read one calendar field of the unshifted time.
    /// </summary>
    public static int GetTimeY(long longtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longtime * 10000;
        DateTime st1 = new DateTime(st);
        return st1.Year;
    }
    public static int GetTimeMo(long longtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longtime * 10000;
        DateTime st1 = new DateTime(st);
        return st1.Month;
    }

    public static int GetTimeD(long longtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longtime * 10000;
        DateTime st1 = new DateTime(st);
        return st1.Day;
    }

    //时间差
    public static int GetSpanTime(long longTime)
    {
        // Non-positive timestamps return -1. Otherwise the result is tenths of a second from
        // server now to longTime, with leftover milliseconds rounded up: 2 s 340 ms gives 20 +
        // ceil(3.4) = 24. A time in the past gives a negative count, because every TimeSpan
        // component is then negative.
        if (longTime <= 0)
        {
            return  -1;
        }
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longTime * 10000;
        DateTime st1 = new DateTime(st);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        TimeSpan span = st1.Subtract(nowtime);
        
        return Mathf.CeilToInt(span.Milliseconds / 100f)
            + span.Seconds * 10 + span.Minutes * 60 * 10 + span.Hours * 60 * 60 * 10 + span.Days * 60 * 60 * 24 * 10;
    }

    //时间差
    public static int GetSpanTime(long starttime, int subSec)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + starttime * 10000;
        DateTime st1 = new DateTime(st);
        // subSec is in tenths of a second (×100 ms), so a start plus 50 means 5 s later. If the
        // start was 1 s ago, the result is 40.
        st1 = st1.AddMilliseconds(subSec * 100);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        TimeSpan span = st1.Subtract(nowtime);

        return Mathf.CeilToInt(span.Milliseconds / 100f) + span.Seconds * 10 + span.Minutes * 60 * 10 + span.Hours * 60 * 60 * 10 + span.Days * 60 * 60 * 24 * 10;
    }

    //时间差
    public static int GetSpanTime(long starttime, long endtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + starttime * 10000;
        DateTime st1 = new DateTime(st);

        long et = basetime.Ticks + endtime * 10000;
        DateTime et1 = new DateTime(et);
        // Tenths of a second from start to end, with the millisecond part rounded up in the same
        // way.
        TimeSpan span = et1.Subtract(st1);

        return Mathf.CeilToInt(span.Milliseconds / 100f) + span.Seconds * 10 + span.Minutes * 60 * 10 + span.Hours * 60 * 60 * 10 + span.Days * 60 * 60 * 24 * 10;
    }
    //时间差 s
    public static int GetsecSpanTime(long starttime, long endtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + starttime * 10000;
        DateTime st1 = new DateTime(st);

        long et = basetime.Ticks + endtime * 10000;
        DateTime et1 = new DateTime(et);
        TimeSpan span = et1.Subtract(st1);

        // Whole seconds only. The millisecond part is discarded, so 1.9 s gives 1.
        return span.Seconds + span.Minutes * 60 + span.Hours * 60 * 60 + span.Days * 60 * 60 * 24;
    }

    public static int GetSpanTime2(long longTime)
    {
        if (longTime <= 0)
        {
            return -1;
        }
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longTime * 10000;
        DateTime st1 = new DateTime(st);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        TimeSpan span = st1.Subtract(nowtime);

        // Hundredths of a second: 2 s 345 ms gives 200 + ceil(34.5) = 235.
        return Mathf.CeilToInt(span.Milliseconds / 10f) + span.Seconds * 100 + span.Minutes * 60 * 100 + span.Hours * 60 * 60 * 100 + span.Days * 60 * 60 * 24 * 100;
    }
    public static int GetSpanTime3(long longTime)
    {
        if (longTime <= 0)
        {
            return -1;
        }
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longTime * 10000;
        DateTime st1 = new DateTime(st);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        TimeSpan span = st1.Subtract(nowtime);

        // Milliseconds. An int holds only spans up to about 24.8 days before the Days * 86400000
        // term overflows.
        return Mathf.CeilToInt(span.Milliseconds) + span.Seconds * 1000 + span.Minutes * 60 * 1000 + span.Hours * 60 * 60 * 1000 + span.Days * 60 * 60 * 24 * 1000;
    }
    //时间差
    public static int GetSpanTime2(long starttime, int subSec)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + starttime * 10000;
        DateTime st1 = new DateTime(st);
        // Same deadline as GetSpanTime(long, int), with subSec in tenths of a second, but the
        // remaining time is counted in hundredths.
        st1 = st1.AddMilliseconds(subSec * 100);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        TimeSpan span = st1.Subtract(nowtime);

        return Mathf.CeilToInt(span.Milliseconds / 10f) + span.Seconds * 100 + span.Minutes * 60 * 100 + span.Hours * 60 * 60 * 100 + span.Days * 60 * 60 * 24 * 100;
    }

    public static long GetTimeAfterSubSecs(int subSecs)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        // subSecs counts tenths of a second, so 15 moves now 1500 ms ahead. The result is back in
        // milliseconds.
        nowtime = nowtime.AddMilliseconds(subSecs * 100);
 
        return (nowtime.Ticks - basetime.Ticks) / 10000;
    }

    public static long GetTimeAfterSubSecs(long starttime, int subSec)
    {
        // A negative start returns -1; zero is accepted.
        if (starttime < 0)
            return -1;
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + starttime * 10000;
        DateTime st1 = new DateTime(st);
        st1 = st1.AddMilliseconds(subSec * 100);
        return (st1.Ticks - basetime.Ticks) / 10000;
    }

    public static long GetTimeBeforeSubSecs(long endtime, int subSec)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long et = basetime.Ticks + endtime * 10000;
        DateTime et1 = new DateTime(et);
        // Subtracts subSec tenths of a second from endtime.
        et1 = et1.AddMilliseconds(-subSec * 100);
        return (et1.Ticks - basetime.Ticks) / 10000;
    }

    public static long GetTimeNow()
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long now = basetime.Ticks + ServerData.SystemTime * 10000;
        DateTime nowtime = new DateTime(now);
        // Round-trips SystemTime through DateTime, so for any value DateTime can hold it returns
        // the same millisecond count.
        return (nowtime.Ticks - basetime.Ticks) / 10000;
    }

    public static void ShowTime(long longTime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + longTime * 10000;
        DateTime st1 = new DateTime(st);
        st1 = st1.AddHours(MoblieInterFace.PluginTimeZone());
        // Logs the zone-shifted hour:minute:second, unpadded, at error level.
        Debug.LogError(st1.Hour+":"+ st1.Minute+":"+ st1.Second);
    }

    //时间差(精确到天)
    public static int GetDaysFromSpanTime(long starttime, long endtime)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long st = basetime.Ticks + starttime * 10000;
        DateTime st1 = new DateTime(st);

        long et = basetime.Ticks + endtime * 10000;
        DateTime et1 = new DateTime(et);
        // Across a year boundary the calendar-date difference is used, so the last day of one year
        // to the first of the next gives 1. Within one year the DayOfYear difference ignores the
        // time of day, so 23:59 to 00:01 the next day also gives 1.
        if(et1.Year>st1.Year)
        return (et1.Date - st1.Date).Days;

        return et1.DayOfYear - st1.DayOfYear;
    }


    public static long GetAddSecTimeTic(long time, int addsec)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        long t1 = basetime.Ticks + time * 10000;
        DateTime dt = new DateTime(t1);
        // addsec counts whole seconds here, not tenths.
        dt = dt.AddSeconds(addsec);
        return (dt.Ticks - basetime.Ticks) / 10000;
    }

    public static long GetTimeTic(int y,int mo,int d,int h,int m,int s)
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        // Calendar fields are used as given, with no zone shift. Invalid values such as month 13
        // make the DateTime constructor throw ArgumentOutOfRangeException.
        DateTime dt = new DateTime(y,mo,d,h,m,s);
        return (dt.Ticks - basetime.Ticks) / 10000;
    }

    public static long GetNextDayTime()
    {
        DateTime basetime = new DateTime(1970, 1, 1);
        // Reads ServerData.ServerTime rather than SystemTime. Returns the millisecond timestamp of
        // the next midnight after that time.
        long now = basetime.Ticks + ServerData.ServerTime * 10000;
        DateTime nowtime = new DateTime(now);
        nowtime = nowtime.AddDays(1);
        DateTime realztime = new DateTime(nowtime.Year, nowtime.Month, nowtime.Day, 0, 0, 0);
        return (realztime.Ticks - basetime.Ticks) / 10000;
    }
}

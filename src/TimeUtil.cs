/*
 * Converts Unix-epoch counts to and from DateTime, and formats durations and dates as text.
 * ServerTime2DateTime multiplies seconds by 1000 and passes the result to GetDateTime, which adds
 * those milliseconds to the 1970 epoch and, by default, adds 9 hours for JST. GetUnixTime converts
 * in the other direction, working from UTC. Time2String splits a count of seconds into days,
 * hours, minutes and seconds and lays them out according to TIME_TYPE.
 */
using System;

public class TimeUtil
{
    public enum TIME_TYPE {
        HHHMMSS,
        HHMMSS,
        MMSS,
        DHHMMSS,
        DHHMM,
        AUTO_TOP,
    }
    public enum DATE_TYPE {
        DATETIME,
        DATETIME_S,
        DATE,
        TIME_S,
        TIME,
    }

    /// <summary>
    /// This value has Unspecified kind, so subtracting it from a UTC time compares raw ticks only.
    /// </summary>
    static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

    public TimeUtil() {
    }

    public static DateTime ServerTime2DateTime(long server_tm, bool jst = true) {
        // Example: 3600 becomes 3,600,000 ms, which gives 1970-01-01 01:00 and, after the JST
        // shift, 10:00.
        return GetDateTime(server_tm * 1000, jst);
    }

    public static DateTime GetDateTime(long millisecond, bool jst = true) {

        // The result keeps Unspecified kind, so it is marked as neither UTC nor local.
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
        dt = dt.AddMilliseconds(millisecond);
        if (jst) {
            dt = dt.AddHours(9);
        }

        return dt;
    }

    /// <summary>
    /// unix時刻をミリ秒で返す
    /// </summary>
    /// <param name="get_time">取得時間</param>
    /// <returns>ミリ秒</returns>
    public static long GetUnixTime(DateTime get_time, bool isMilliSec = true)
    {
        // By .NET rules, a value of Unspecified kind is treated as local time when converted here.
        get_time = get_time.ToUniversalTime();
        TimeSpan tSpan = get_time - UNIX_EPOCH;
        // Both casts truncate fractional milliseconds or seconds.
        return isMilliSec ? (long)tSpan.TotalMilliseconds : (long)tSpan.TotalSeconds;
    }


    public static string Time2String(long time, TIME_TYPE time_type) {
        // day and hour are totals. hourPlus is the hour within the day, min is the minute within
        // the hour and sec is the second within the minute. Example: 90061 gives day 1, hour 25,
        // hourPlus 1, min 1 and sec 1.
        long day       = time / (24 * 3600);
        long hour      = time / (60 * 60);
        long hourPlus  = hour - (day * 24);
        long min       = time / 60 - 60 * hour;
        long sec       = time - (60 * 60 * hour + 60 * (min));

        // Negative input clamps each part to zero. For example, -5 formats as 00:00:00 in HHMMSS.
        if (hour < 0)      hour   = 0;
        if (hourPlus < 0)  hourPlus = 0;
        if (min < 0)       min  = 0;
        if (sec < 0)       sec  = 0;
        if (day < 0)       day  = 0;

        switch (time_type) {
            case TIME_TYPE.HHHMMSS:
                // Uses total hours padded to three digits, growing wider past 999.
                return hour.ToString("000") + ":" + min.ToString("00") + ":" + sec.ToString("00");
            case TIME_TYPE.HHMMSS:
                return hour.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
            case TIME_TYPE.DHHMMSS:
                // The day prefix appears only when day is positive. For example, 90061 gives "1日
                // 01:01:01" and 3661 gives "01:01:01".
                return ( day > 0 ? day.ToString("0")+"日 " : string.Empty) + hourPlus.ToString("00") + ":" + min.ToString("00") + ":" + sec.ToString("00");
            case TIME_TYPE.DHHMM:
                return ( day > 0 ? day.ToString("0")+"日 " : string.Empty) + hourPlus.ToString("00") + ":" + min.ToString("00");
            // Shows only the largest nonzero unit, truncated. For example, 90061 gives "1日" and 0
            // gives an empty string.
            case TIME_TYPE.AUTO_TOP:
                string returnStr = string.Empty;
                if (day > 0) {
                    returnStr = day.ToString() + "日";
                } else if (hourPlus > 0) {
                    returnStr = hourPlus.ToString() + "時間";
                } else if (min > 0) {
                    returnStr = min.ToString() + "分";
                } else if (sec > 0) {
                    returnStr = sec.ToString() + "秒";
                }
                return returnStr;
            default :
                // MMSS and any unlisted type land here, with total hours shown only when positive.
                // For example, 3725 gives "1:02:05" and 65 gives "01:05".
                return (hour > 0 ? hour.ToString("0")+":" : string.Empty) + min.ToString("00") + ":" + sec.ToString("00");
        }
    }

    public static string Date2String(DateTime dateTime, DATE_TYPE date_type) {
        string formatStr = string.Empty;
        switch (date_type) {
            // DATETIME and any undefined value share the minute-precision format.
            case DATE_TYPE.DATETIME  :
            default :
                formatStr = "yyyy/MM/dd HH:mm";
                break;
            case DATE_TYPE.DATETIME_S:
                formatStr = "yyyy/MM/dd HH:mm:ss";
                break;
            case DATE_TYPE.DATE      :
                formatStr = "yyyy/MM/dd";
                break;
            case DATE_TYPE.TIME_S    :
                formatStr = "HH:mm:ss";
                break;
            case DATE_TYPE.TIME      :
                formatStr = "HH:mm";
                break;
        }

        // Formatting uses the current culture, and "/" in a custom format becomes that culture's
        // date separator.
        return dateTime.ToString(formatStr);
    }

}

/*
 * Converts between time-of-day TimeSpans, DateTimes and whole-number differences, and formats
 * durations as hour and minute text. DT joins a time of day with a date. The four-argument SecDiff
 * uses DT to build two DateTimes, and the DateTime SecDiff then turns their ticks into TimeSpans
 * and reuses the TimeSpan SecDiff. GetSpanAndTime does the reverse and splits a DateTime into its
 * midnight date and time of day. The formatting methods take either two TimeSpans or a count of
 * seconds, and they never wrap hours at 24.
 */
using System;


namespace MyTools
{
    public class TTimeSpan
    {
        #region TimeSpan
        public static TimeSpan NowOhneDay()
        {
            TimeSpan t1 = TimeSpan.FromTicks(DateTime.Now.Ticks);
            // Keeps only the hours and minutes of the local time of day and drops the seconds, so
            // 14:35:50 gives 14:35:00.
            return new TimeSpan(t1.Hours, t1.Minutes, 0);
        }
        public static Int64 SecDiff(TimeSpan t1, TimeSpan t2)
        {
            // Integer division truncates toward zero, so -1.5 s gives -1. The result is negative
            // when t2 lies before t1.
            return (t2.Ticks - t1.Ticks) / TimeSpan.TicksPerSecond;
        }
        public static Int64 MinDiff(TimeSpan t1, TimeSpan t2)
        {
            // Truncated like SecDiff.
            return (t2.Ticks - t1.Ticks) / TimeSpan.TicksPerMinute;
        }
        public static Int64 HourDiff(TimeSpan t1, TimeSpan t2)
        {
            // Truncated like SecDiff.
            return (t2.Ticks - t1.Ticks) / TimeSpan.TicksPerHour;
        }

        public static DateTime DT(TimeSpan zeit, DateTime date)
        {
            DateTime Date = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            // A zeit longer than a day rolls into later days, so 25:00 on a date gives 01:00 on
            // the next day.
            return Date.AddTicks(zeit.Ticks);
        }


        public static Int64 SecDiff(TimeSpan startzeit, TimeSpan stopzeit, DateTime startdate, DateTime stopdate)
        {
            DateTime startDT = TTimeSpan.DT(startzeit, startdate);
            DateTime stopDT = TTimeSpan.DT(stopzeit, stopdate);
            return TTimeSpan.SecDiff(startDT, stopDT);

        }
        public static Int64 SecDiff(DateTime start, DateTime stop)
        {

            TimeSpan s = new TimeSpan(start.Ticks);
            TimeSpan st = new TimeSpan(stop.Ticks);
            return SecDiff(s, st);

        }
        public static DateTime DateTimeAddSEC(DateTime source, Int64 sec)
        {
            return source.AddTicks(TimeSpan.TicksPerSecond * sec);
        }

        public static void GetSpanAndTime(DateTime source, out TimeSpan zeit, out DateTime date)
        {
            date = new DateTime(source.Year, source.Month, source.Day, 0, 0, 0);
            // The time of day is the ticks elapsed since that midnight, so DT(zeit, date) gives
            // source back.
            zeit = new TimeSpan(source.Ticks - date.Ticks);

        }

        public static string HMS_ToString(TimeSpan t1, TimeSpan t2)
        {
            // Each part is truncated on its own. For 3725 s, S = 5, M = 62 % 60 = 2 and H = 1,
            // which gives "01:02:05".
            Int64 S = SecDiff(t1, t2) % 60;
            Int64 M = MinDiff(t1, t2) % 60;
            Int64 H = HourDiff(t1, t2);
            string s = H.ToString("D2") + ":" + M.ToString("D2") + ":" + S.ToString("D2");
            return s;

        }
        public static string HM_ToString(TimeSpan t1, TimeSpan t2)
        {
            Int64 M = MinDiff(t1, t2) % 60;
            Int64 H = HourDiff(t1, t2);
            string s = H.ToString("D2") + ":" + M.ToString("D2");
            return s;

        }
        #endregion
        public static string HM_ToString(Int64 sec)
        {
            Int64 M = (sec / 60) % 60;
            // For 90061 s, H = 25 and M = 1501 % 60 = 1, which gives "25:01". The leftover seconds
            // are dropped.
            Int64 H = sec / 3600;
            string s = H.ToString("D2") + ":" + M.ToString("D2");
            return s;
        }
        public static string HMS_ToString(Int64 sec)
        {
            Int64 S = sec % 60;
            Int64 M = (sec / 60) % 60;
            Int64 H = sec / (60 * 60);
            string s = H.ToString("D2") + ":" + M.ToString("D2") + ":" + S.ToString("D2");
            return s;
        }

    }
}

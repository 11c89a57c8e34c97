/*
 * Uses TTime as a stopwatch whose start can be moved back or forward and which can be set to never
 * time out. It also uses TTimeSpan for second, minute and hour differences between times of day
 * and for formatting them.
 */
using System;
using MyTools;
using Xunit;

namespace MyTools.Tests
{
	public class TimeTests
	{
		[Fact]
		public void StopwatchTimeOutsAndNever()
		{
			TTime t = new TTime();
			t.Start();
			Assert.InRange(t.GetMSEC(), 0UL, 1000UL);
			Assert.False(t.TimeOutSEC(60));
			// Moving the start back 90 s makes the 60 s timeout pass, and GetSEC then reads
			// between 90 and 91.
			t.SubSEC(90);
			Assert.True(t.TimeOutSEC(60));
			Assert.True(t.TimeOutMSEC(89000));
			Assert.InRange(t.GetSEC(), 90f, 91f);
			Assert.Equal("00:01:30", t.Duration());
			t.AddSEC(60);
			t.AddMSEC(500);
			// Adding 60.5 s brings the elapsed time down to about 29.5 s, which is under 30.
			Assert.False(t.TimeOutSEC(30));
			t.Never();
			// After Never no timeout fires, even for 0 ms, yet GetMSEC still reads about 29.5 s.
			Assert.False(t.TimeOutMSEC(0));
			Assert.InRange(t.GetMSEC(), 29000UL, 30000UL);
			t.Start();
			Assert.True(t.TimeOutMSEC(0));
			t.SubSEC(90061);
			// 90061 s is 1 day, 1 hour, 1 minute and 1 second; the day part shows only when it is
			// nonzero, as "00:01:30" shows above.
			Assert.Equal("1 01:01:01", t.Duration());
			t.Start();
			t.AddMSEC(5000);
			// A start moved 5 s into the future gives no timeout, and GetMSEC reads 0 rather than
			// a negative value.
			Assert.False(t.TimeOutMSEC(100));
			Assert.Equal(0UL, t.GetMSEC());
			t.Reset();
			// After Reset, GetMSEC reads close to Environment.TickCount, at most 1000 ms below it.
			Assert.InRange((long)t.GetMSEC(), Environment.TickCount - 1000L, Environment.TickCount);
		}

		[Fact]
		public void SpanArithmeticAndFormatting()
		{
			TimeSpan a = new TimeSpan(8, 0, 0);
			TimeSpan b = new TimeSpan(9, 2, 5);
			// 9:02:05 minus 8:00 is 3725 s, and swapping the arguments gives a negative result.
			// MinDiff and HourDiff truncate this to 62 and 1.
			Assert.Equal(3725, TTimeSpan.SecDiff(a, b));
			Assert.Equal(-3725, TTimeSpan.SecDiff(b, a));
			Assert.Equal(62, TTimeSpan.MinDiff(a, b));
			Assert.Equal(1, TTimeSpan.HourDiff(a, b));
			Assert.Equal("01:02:05", TTimeSpan.HMS_ToString(a, b));
			Assert.Equal("01:02", TTimeSpan.HM_ToString(a, b));
			Assert.Equal("01:02:05", TTimeSpan.HMS_ToString(3725));
			// HM_ToString drops the seconds, so 3599 s shows as 00:59, and hours can go past 24:
			// 90000 s is 25 h.
			Assert.Equal("00:59", TTimeSpan.HM_ToString(3599));
			Assert.Equal("25:00", TTimeSpan.HM_ToString(90000));

			DateTime tag = new DateTime(2024, 2, 28, 17, 45, 12);
			// The time part of the date is ignored: 26 h from midnight on Feb 28 of a leap year
			// lands at 02:00 on Feb 29.
			Assert.Equal(new DateTime(2024, 2, 29, 2, 0, 0), TTimeSpan.DT(new TimeSpan(26, 0, 0), tag));
			// 23:00 on one day to 01:00 on the next is 7200 s.
			Assert.Equal(7200, TTimeSpan.SecDiff(new TimeSpan(23, 0, 0), new TimeSpan(1, 0, 0), tag, tag.AddDays(1)));
			Assert.Equal(new DateTime(2024, 2, 28, 17, 43, 12), TTimeSpan.DateTimeAddSEC(tag, -120));
			TimeSpan zeit;
			DateTime datum;
			TTimeSpan.GetSpanAndTime(tag, out zeit, out datum);
			Assert.Equal(new TimeSpan(17, 45, 12), zeit);
			Assert.Equal(tag.Date, datum);
			Assert.Equal(tag, TTimeSpan.DT(zeit, datum));

			TimeSpan jetzt = TTimeSpan.NowOhneDay();
			DateTime now = DateTime.Now;
			Assert.Equal(0, jetzt.Seconds);
			// NowOhneDay has its seconds set to zero and lies at most 2 minutes before the current
			// time of day.
			Assert.InRange(now.TimeOfDay - jetzt, TimeSpan.Zero, TimeSpan.FromMinutes(2));
		}
	}
}

using System;

namespace MyTools
{
    /// <summary>
    /// A millisecond stopwatch driven by Environment.TickCount.
    /// </summary>
    public class TTime
    {
        
        private ulong time;
        private bool pause = false;

        public TTime()
       {
            time = 0;
       }

        /// <summary>
        /// Makes TimeOutMSEC return false until the next Start. GetMSEC is unaffected.
        /// </summary>
        public void Never()
        {
            pause = true;
        }

        public void Reset()
        {
            time = 0;
        }

        private ulong MS()
        {
            // Through uint, so the tick count goes on counting up after 24.9 days of uptime
            // instead of turning into a huge value.
            return (ulong)(uint)Environment.TickCount;
        }

        public void Start()
        {
            pause = false;
            time = MS();
        }


        /// <summary>
        /// Right after construction or Reset the start is 0, so time is counted from system start.
        /// </summary>
        public bool TimeOutMSEC(ulong t)
        {
            // A start that AddMSEC or AddSEC has moved ahead of now has not timed out yet.
            long ms = (long)(MS() - time);
            if (pause)
                return false;
            else if (ms >= 0 && (ulong)ms >= t)
                return true;
            else
                return false;
        }


        public bool TimeOutSEC(ulong t)
        {
            return TimeOutMSEC(t * 1000);
        }


        public float GetSEC()
        {
            return GetMSEC() / 1000.0f;
        }


        public ulong GetMSEC()
        {
            long ms = (long)(MS() - time);
            return ms > 0 ? (ulong)ms : 0;
        }

        /// <summary>
        /// Moves the start later, which shrinks the elapsed time and delays a timeout.
        /// </summary>
        public void AddMSEC(ulong msec)
        {
            time = time + msec;
        }

        public void AddSEC(ulong sec)
        {
            time = time + (sec * 1000);
        }

        /// <summary>
        /// Moves the start earlier, which makes a timeout come sooner.
        /// </summary>
        public void SubSEC(ulong sec)
        {
            time = time - (sec * 1000);
        }

        public string Duration()
        {
            Int64 timeleft = (long)this.GetSEC();
            short seconds, minutes, hours, days;

            seconds =(short) (timeleft % 60);	//pull out the seconds
            minutes = (short)((timeleft / 60) % 60);	//pull out the minutes
            hours = (short)((timeleft / 3600) % 24);	//pull out the hours
            // A value of 90061 s prints "1 01:01:01". With no full day the days part is left out.
            days = (short)((timeleft / 3600) / 24);		//finally, pull out the days

            if (days > 0)
                return days + " " + hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
            else return hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
        }






    }
}

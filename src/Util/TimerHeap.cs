using System;
using System.Collections.Generic;

namespace Welrovo.Util
{
    /// <summary>
    /// Timers on the engine's clock: a handler runs once start ms after AddTimer, then every interval
    /// ms where interval is above 0. Driver ticks it each frame.
    /// </summary>
    public static class TimerHeap
    {
        private class Timer
        {
            public long due;
            public int interval;
            public Action handler;
        }

        private static readonly List<Timer> timers = new List<Timer>();

        private static long Now
        {
            get { return (long)(UnityEngine.Time.realtimeSinceStartup * 1000); }
        }

        public static void AddTimer(uint start, int interval, Action handler)
        {
            timers.Add(new Timer { due = Now + start, interval = interval, handler = handler });
        }

        public static void Tick()
        {
            long now = Now;
            foreach (Timer timer in timers.FindAll(t => t.due <= now))
            {
                if (timer.interval > 0)
                    timer.due += timer.interval;
                else
                    timers.Remove(timer);
                timer.handler();
            }
        }
    }
}

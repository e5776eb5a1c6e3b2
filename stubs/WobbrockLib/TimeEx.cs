// Part of the replacement for the outside WobbrockLib library: the clock.
using System;

namespace WobbrockLib
{
    public static class TimeEx
    {
        /// <summary>
        /// The current time in milliseconds.
        /// </summary>
        public static long NowMs
        {
            get { return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond; }
        }
    }
}

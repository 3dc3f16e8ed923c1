/*
 * Produces the hourly time scale, which sits between the two-hour state (previous) and the
 * half-hour state (next) in the chain of scale states.
 */
using System;
using System.Collections.Generic;

namespace GUI.TimeControl.TimeScaleBuilder
{
    public class TimeScaleHourState : TimeScaleStateBase
    {
        public override List<TimeSpan> TimeScaleBuilder()
        {
            times = new List<TimeSpan>();
            // The loop yields 23:00 down to 1:00, 0:00 follows, and 23:59:59 is appended last, for
            // 25 entries in all.
            for (int i = 0; i < 23; i++)
            {
                times.Add(new TimeSpan(23 - i, 0, 0));
            }
            times.Add(new TimeSpan(0, 0, 00));
            times.Add(new TimeSpan(23, 59, 59));
            
            return times;
        }

        public override ITimeScaleState StatePreviuos
        {
            get { return new TimeScale2HourState(); }
        }

        public override ITimeScaleState StateNext
        {
            get { return new TimeScaleHalfHourState(); }
        }

        public override TimeSpan DateChangeNextState
        {
            get { return new TimeSpan(8, 0, 0); }
        }

        public override TimeSpan DateChangePreviuosState
        {
            get { return new TimeSpan(12, 0, 0); }
        }
    }
}

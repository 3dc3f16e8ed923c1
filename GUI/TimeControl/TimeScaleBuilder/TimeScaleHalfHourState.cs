/*
 * Produces the half-hour time scale as one state in a chain of scale states. Its previous state is
 * the hourly scale and its next is the five-minute scale, and each direction carries a fixed time
 * span.
 */
using System;
using System.Collections.Generic;

namespace GUI.TimeControl.TimeScaleBuilder
{
    public class TimeScaleHalfHourState : TimeScaleStateBase
    {
        public override List<TimeSpan> TimeScaleBuilder()
        {
            times = new List<TimeSpan>();
            // Each pass adds two marks, so 23 passes give 23:30 down to 1:00. Then 0:30 and 0:00
            // follow, and 23:59:59 is appended last, out of descending order, for 49 entries.
            for (int i = 0; i < 23; i++)
            {
                times.Add(new TimeSpan(23 - i, 30, 0));
                times.Add(new TimeSpan(23 - i, 0, 0));
            }

            times.Add(new TimeSpan(0, 30, 0));
            times.Add(new TimeSpan(0, 0, 0));
            times.Add(new TimeSpan(23, 59, 59));

            return times;
        }

        public override ITimeScaleState StatePreviuos
        {
            get { return new TimeScaleHourState(); }
        }

        public override ITimeScaleState StateNext
        {
            get { return new TimeScale5MinuteState(); }
        }

        public override TimeSpan DateChangeNextState
        {
            get { return new TimeSpan(1, 0, 0); }
        }

        public override TimeSpan DateChangePreviuosState
        {
            get { return new TimeSpan(7, 0, 0); }
        }
    }
}

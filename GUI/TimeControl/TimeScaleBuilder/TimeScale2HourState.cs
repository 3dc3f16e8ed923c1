/*
 * Coarsest scale of the timeline labels, with a mark every two hours; Select leaves it for the
 * hour scale once fewer than ten hours are visible.
 */
using System;
using System.Collections.Generic;

namespace GUI.TimeControl.TimeScaleBuilder
{
    public class TimeScale2HourState : TimeScaleStateBase
    {
        /// <summary>
        /// Отметки через два часа с 22:00 до 00:00 и последняя 23:59:59
        /// </summary>
        public override List<TimeSpan> TimeScaleBuilder()
        {
            // Assigns the shared times field so that the lazily built Times returns this list.
            times = new List<TimeSpan>();
            // Counting from 22 down to 0 in steps of 2 gives twelve marks in descending order:
            // 22:00, 20:00 and so on down to 00:00.
            for (int hour = 22; hour >= 0; hour -= 2)
                times.Add(new TimeSpan(hour, 0, 0));
            // The end-of-day mark is added after the loop.
            times.Add(new TimeSpan(23, 59, 59));
            return times;
        }

        /// <summary>
        /// Самый крупный масштаб: предыдущего нет
        /// </summary>
        public override ITimeScaleState StatePreviuos
        {
            // Returning the same type makes Select stop here when the visible range grows.
            get { return new TimeScale2HourState(); }
        }

        public override ITimeScaleState StateNext
        {
            get { return new TimeScaleHourState(); }
        }

        public override TimeSpan DateChangeNextState
        {
            // Below ten visible hours, Select moves on to the hour scale.
            get { return new TimeSpan(10, 0, 0); }
        }

        public override TimeSpan DateChangePreviuosState
        {
            get { return new TimeSpan(24, 0, 0); }
        }
    }
}

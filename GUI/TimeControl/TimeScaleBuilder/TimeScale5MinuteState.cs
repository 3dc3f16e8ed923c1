/*
 * Finest timeline scale, with a mark every five minutes; Select leaves it for the half-hour scale
 * once more than two hours are visible.
 */
using System;
using System.Collections.Generic;

namespace GUI.TimeControl.TimeScaleBuilder
{
    public class TimeScale5MinuteState : TimeScaleStateBase
    {
        /// <summary>
        /// Отметки через пять минут с 23:55 до 00:00 и последняя 23:59:59
        /// </summary>
        public override List<TimeSpan> TimeScaleBuilder()
        {
            times = new List<TimeSpan>();
            // Starts at 1435 minutes (23:55) and steps down by 5 to 0, giving 288 marks before the
            // end-of-day mark.
            for (int minutes = 24 * 60 - 5; minutes >= 0; minutes -= 5)
                times.Add(TimeSpan.FromMinutes(minutes));
            times.Add(new TimeSpan(23, 59, 59));
            return times;
        }

        public override ITimeScaleState StatePreviuos
        {
            get { return new TimeScaleHalfHourState(); }
        }

        /// <summary>
        /// Самый мелкий масштаб: следующего нет
        /// </summary>
        public override ITimeScaleState StateNext
        {
            // The same type again, so Select treats this as the end of the chain when the range
            // shrinks.
            get { return new TimeScale5MinuteState(); }
        }

        public override TimeSpan DateChangeNextState
        {
            // No non-negative visible range is below zero, so from here Select never looks for a
            // finer scale.
            get { return TimeSpan.Zero; }
        }

        public override TimeSpan DateChangePreviuosState
        {
            // Above two visible hours, Select steps back to the half-hour scale.
            get { return new TimeSpan(2, 0, 0); }
        }
    }
}

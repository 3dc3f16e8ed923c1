/*
 * Checks the mark list of each of the hour, half-hour, two-hour and five-minute scale states, and
 * which state Select returns for a starting state and a visible interval.
 */
using System;
using GUI.TimeControl.TimeScaleBuilder;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// The time panel's label scales: marks of each scale and the scale chosen for a visible interval.
    /// </summary>
    public class TimeScaleTests
    {
        [Fact]
        public void EachScaleKeepsItsMarksFromTheLastHourDownToMidnightAndTheDayEnd()
        {
            var hour = new TimeScaleHourState().Times;
            // 25 marks: the 24 hourly marks from 23:00 down to 00:00, plus the day-end mark.
            Assert.Equal(25, hour.Count);
            Assert.Equal(new TimeSpan(23, 0, 0), hour[0]);

            // The half-hour marks are kept by the state, not only returned.
            var halfHour = new TimeScaleHalfHourState().Times;
            // 48 half-hour marks run from 23:30 down to 00:00 at index 47, then 23:59:59 follows
            // at index 48 as the day end.
            Assert.Equal(49, halfHour.Count);
            Assert.Equal(new TimeSpan(23, 30, 0), halfHour[0]);
            Assert.Equal(TimeSpan.Zero, halfHour[47]);
            Assert.Equal(new TimeSpan(23, 59, 59), halfHour[48]);

            // For the two-hour scale, 12 marks plus the day end give 13.
            Assert.Equal(13, new TimeScale2HourState().Times.Count);
            // For the five-minute scale, 24 × 12 = 288 marks plus the day end give 289.
            Assert.Equal(24 * 12 + 1, new TimeScale5MinuteState().Times.Count);
        }

        /// <summary>
        /// From the rows: 10 h keeps the hour scale, 6 h gives half-hour, 0.5 h gives five-minute,
        /// and 20 h or 24 h gives two-hour. 0.01 h from the five-minute state stays at five-minute.
        /// </summary>
        [Theory]
        [InlineData(typeof(TimeScaleHourState), 10, typeof(TimeScaleHourState))]
        [InlineData(typeof(TimeScaleHourState), 6, typeof(TimeScaleHalfHourState))]
        [InlineData(typeof(TimeScaleHourState), 0.5, typeof(TimeScale5MinuteState))]
        [InlineData(typeof(TimeScaleHourState), 20, typeof(TimeScale2HourState))]
        [InlineData(typeof(TimeScale5MinuteState), 24, typeof(TimeScale2HourState))]
        [InlineData(typeof(TimeScale2HourState), 24, typeof(TimeScale2HourState))]
        [InlineData(typeof(TimeScale5MinuteState), 0.01, typeof(TimeScale5MinuteState))]
        public void ZoomChoosesTheScaleOfTheVisibleInterval(Type from, double hours, Type expected)
        {
            var state = (ITimeScaleState)Activator.CreateInstance(from);
            // Only the type of the returned state is checked.
            Assert.IsType(expected, TimeScaleStateBase.Select(state, TimeSpan.FromHours(hours)));
        }
    }
}

using System;
using System.Collections.Generic;

namespace GUI.TimeControl.TimeScaleBuilder
{
    public abstract class TimeScaleStateBase : ITimeScaleState
    {
        /// <summary>
        /// Отметки, построенные TimeScaleBuilder
        /// </summary>
        protected List<TimeSpan> times;

        public abstract List<TimeSpan> TimeScaleBuilder();
        public abstract ITimeScaleState StatePreviuos { get; }
        public abstract ITimeScaleState StateNext { get; }
        public abstract TimeSpan DateChangeNextState { get; }
        public abstract TimeSpan DateChangePreviuosState { get; }

        /// <summary>
        /// Отметки шкалы; строятся при первом обращении
        /// </summary>
        public List<TimeSpan> Times
        {
            get
            {
                if (times == null)
                    TimeScaleBuilder();
                return times;
            }
        }

        /// <summary>
        /// Масштаб для видимого интервала: при уменьшении интервала — следующие масштабы, при
        /// увеличении — предыдущие; крайний масштаб ссылается на себя
        /// </summary>
        public static ITimeScaleState Select(ITimeScaleState state, TimeSpan visibleRange)
        {
            if (visibleRange < state.DateChangeNextState)
            {
                while (visibleRange < state.DateChangeNextState && state.StateNext.GetType() != state.GetType())
                    state = state.StateNext;
            }
            else
            {
                while (visibleRange > state.DateChangePreviuosState && state.StatePreviuos.GetType() != state.GetType())
                    state = state.StatePreviuos;
            }
            return state;
        }
    }
}

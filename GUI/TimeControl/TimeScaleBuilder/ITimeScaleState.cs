using System;
using System.Collections.Generic;

namespace GUI.TimeControl.TimeScaleBuilder
{
    /// <summary>
    /// Масштаб шкалы времени: отметки шкалы и соседние масштабы
    /// </summary>
    public interface ITimeScaleState
    {
        /// <summary>
        /// Отметки шкалы: время суток
        /// </summary>
        List<TimeSpan> TimeScaleBuilder();

        /// <summary>
        /// Более крупный масштаб (меньше отметок)
        /// </summary>
        ITimeScaleState StatePreviuos { get; }

        /// <summary>
        /// Более мелкий масштаб (больше отметок)
        /// </summary>
        ITimeScaleState StateNext { get; }

        /// <summary>
        /// Видимый интервал, меньше которого шкала переходит к следующему масштабу
        /// </summary>
        TimeSpan DateChangeNextState { get; }

        /// <summary>
        /// Видимый интервал, больше которого шкала переходит к предыдущему масштабу
        /// </summary>
        TimeSpan DateChangePreviuosState { get; }
    }
}

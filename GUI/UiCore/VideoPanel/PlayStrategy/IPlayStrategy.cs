using System;

namespace GUI.UiCore.VideoPanel.PlayStrategy
{
    /// <summary>
    /// Как команды панели управления применяются к ячейкам
    /// </summary>
    public interface IPlayStrategy
    {
        void Play();
        void Pause();
        void Stop();

        /// <summary>
        /// Перевести ячейки на время
        /// </summary>
        void Synchronize(DateTime time);

        /// <summary>
        /// Время, к которому синхронизировать ячейки: время первой воспроизводящей ячейки
        /// </summary>
        DateTime? ReferenceTime { get; }
    }
}

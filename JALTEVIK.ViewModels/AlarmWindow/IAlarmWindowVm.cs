using System;
using System.Collections.ObjectModel;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.AlarmWindow
{
    /// <summary>
    /// Тревожное окно: сетка с видео каналов, по которым пришла тревога, и список тревог
    /// </summary>
    public interface IAlarmWindowVm
    {
        /// <summary>
        /// Окно нужно показать (пришла тревога)
        /// </summary>
        event EventHandler ShowRequested;

        ISurveillanceViewModel SurveillanceViewModel { get; }

        /// <summary>
        /// Тревоги, последняя первой
        /// </summary>
        ObservableCollection<AlarmEventViewModel> AlarmEvents { get; }

        /// <summary>
        /// Добавить тревогу и, если канала ещё нет в сетке, его ячейку
        /// </summary>
        void ShowAlarm(IChannel channel, AlarmEventType eventType, DateTime time);

        /// <summary>
        /// Окно закрыто: видео остановлено, сетка и список тревог очищены
        /// </summary>
        void Close();
    }
}

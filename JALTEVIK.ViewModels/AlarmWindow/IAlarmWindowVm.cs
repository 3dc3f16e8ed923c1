using System;
using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic.RuleService;

namespace JALTEVIK.ViewModels.AlarmWindow
{
    /// <summary>
    /// Тревожное окно: сетка с видео каналов, по которым пришла тревога, и список тревог.
    /// Тревоги приходят от IAlarmWindowMessageService.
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
        /// Добавить тревогу и ячейки её каналов, которых ещё нет в сетке
        /// </summary>
        void ShowAlarm(AlarmWindowMessage message);

        /// <summary>
        /// Окно закрыто: видео остановлено, сетка и список тревог очищены
        /// </summary>
        void Close();
    }
}

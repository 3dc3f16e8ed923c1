using System;
using System.Windows.Input;

namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Число дней в настройках журнала
    /// </summary>
    public interface IDaysSettingVm
    {
        int Days { get; set; }

        /// <summary>
        /// Сохраняет настройки и вызывает SaveEvent
        /// </summary>
        ICommand SaveCommand { get; }

        event EventHandler SaveEvent;

        /// <summary>
        /// Отбросить несохранённые изменения
        /// </summary>
        void Reset();
    }
}

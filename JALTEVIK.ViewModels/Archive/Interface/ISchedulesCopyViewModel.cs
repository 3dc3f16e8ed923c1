using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Окно копирования расписаний дней
    /// </summary>
    public interface ISchedulesCopyViewModel
    {
        IEnumerable<ScheduleCopyMode> CopyModes { get; }
        ScheduleCopyMode SelectedCopyMode { get; set; }
        ICommand ApplyCommand { get; }

        /// <summary>
        /// Выполнено действие; окно закрывается
        /// </summary>
        event EventHandler OnApply;

        /// <summary>
        /// Сброс выбора перед каждым показом окна
        /// </summary>
        void Initialization();
    }
}

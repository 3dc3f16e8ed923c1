using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Системный журнал: поиск записей по времени и выгрузка в CSV
    /// </summary>
    public interface ISystemLogVm
    {
        string Title { get; }

        ISystemLogSettingVm SystemLogSettingVm { get; }

        ObservableCollection<SystemLogRecord> Records { get; }

        /// <summary>
        /// false: искать без ограничения по времени
        /// </summary>
        bool IsDateTimeFilterEnabled { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime EndDateTime { get; set; }

        ICommand StartSearchCommand { get; }

        /// <summary>
        /// Записывает строки (SystemLogRecord) в файл CSV в заданном порядке
        /// </summary>
        /// <returns>false, если файл не удалось записать</returns>
        bool ExportSystemLog(string fileName, List<object> rows);
    }
}

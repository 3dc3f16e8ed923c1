using System.Collections.Generic;
using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic.Archive;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Режимы записи каналов
    /// </summary>
    public interface IRecordModesViewModel
    {
        /// <summary>
        /// Устройства с каналами (дерево выбора каналов)
        /// </summary>
        IEnumerable<IRecordModeDeviceViewModel> DeviceCollection { get; }

        /// <summary>
        /// Все каналы (строки таблицы режимов)
        /// </summary>
        ObservableCollection<IRecordModeChannelViewModel> ChannelCollection { get; }

        IRecordModeChannelViewModel SelectedChannelViewModel { get; set; }

        /// <summary>
        /// Расписания, из которых выбирается расписание канала
        /// </summary>
        ObservableCollection<Schedule> Schedules { get; }

        /// <summary>
        /// Копирует режим канала в выбранные каналы
        /// </summary>
        void CopyChannelMode(IRecordModeChannelViewModel source, ObservableCollection<IRecordModeChannelViewModel> targets);

        /// <summary>
        /// Копирует режим выбранного канала во все каналы
        /// </summary>
        void CopyModeToAllChannels();
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Папки записи видеоархива
    /// </summary>
    public interface IVideoArchiveViewModel
    {
        IArchiveSettings ArchiveSettingsModel { get; }
        ObservableCollection<IRecordFolderViewModel> RecordFoldersViewModels { get; }

        /// <summary>
        /// Место дисков по первому символу пути папки
        /// </summary>
        IDictionary<string, DriveSpace> DrivesSpaces { get; }

        /// <summary>
        /// Каналы перенесены между папками или изменены квоты, и это ещё не применено
        /// </summary>
        bool SettingsChanged { get; set; }

        /// <summary>
        /// Применяет квоты и распределение каналов по папкам
        /// </summary>
        ICommand ApplyCommand { get; }

        ICommand RefreshCommand { get; }

        void Reserve(IRecordFolder recordFolder);
        void SaveRecordFolder(IRecordFolderViewModel recordFolderViewModel);
        void RefreshRecordFoldersInfo();
        bool IsFolderRecording(IRecordFolderViewModel recordFolderViewModel);
        void CountRecordedChannelsDevices(IEnumerable<IChannelViewModel> channels, IRecordFolderViewModel recordFolderViewModel);

        /// <summary>
        /// Удаляет папку; deleteRecords — вместе с записями в ней
        /// </summary>
        void DeleteRecordFolder(IRecordFolderViewModel recordFolderViewModel, bool deleteRecords);

        void CleanNewFolders();
    }
}

using System.Collections.ObjectModel;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Папка записи с её квотой, заполнением и каналами
    /// </summary>
    public interface IRecordFolderViewModel
    {
        /// <summary>
        /// Добавлена в этом сеансе
        /// </summary>
        bool IsNew { get; set; }

        string Path { get; set; }

        /// <summary>
        /// Квота в байтах, как она задана в окне (в модель переходит при применении)
        /// </summary>
        long ArchiveSpace { get; set; }

        long ArchiveSpaceInGb { get; set; }

        /// <summary>
        /// Занято записями, байт
        /// </summary>
        long UsedArchiveSpace { get; }

        IRecordFolder RecordFolderModel { get; }
        ObservableCollection<IChannelViewModel> ChannelViewModels { get; }
        ObservableCollection<IChannelViewModel> SelectedChannelViewModels { get; }

        long TotalDriveSpaceInGb { get; }
        long UsedDriveSpaceInGb { get; }

        /// <summary>
        /// Незаполненная часть квоты, Гб
        /// </summary>
        long FreeArchiveSpaceInGb { get; }

        int RecordedChannelsCount { get; set; }
        int RecordedDevicesCount { get; set; }

        /// <summary>
        /// Перечитывает заполнение папки и место на её диске
        /// </summary>
        void Refresh();
    }
}

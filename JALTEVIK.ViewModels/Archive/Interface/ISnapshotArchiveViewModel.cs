using System.Windows.Input;

namespace JALTEVIK.ViewModels.Archive.Interface
{
    /// <summary>
    /// Папка снимков
    /// </summary>
    public interface ISnapshotArchiveViewModel
    {
        string SnapshotFolder { get; set; }
        long TotalSpaceInGb { get; }
        long AvailableSpaceInGb { get; }

        /// <summary>
        /// Выбор папки в окне выбора папок
        /// </summary>
        ICommand BrowseCommand { get; }

        /// <summary>
        /// Сохраняет папку в настройках архива
        /// </summary>
        ICommand ApplyCommand { get; }
    }
}

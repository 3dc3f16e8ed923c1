/*
 * Lets the user pick the folder for snapshots, shows the total and free space of its drive in GB,
 * and writes the folder to the archive settings. The folder starts as the settings value and is
 * stored only when ApplyCommand runs, which is enabled only while the folder exists. Changing the
 * folder refreshes both space figures and the command's enabled state.
 */
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    public class SnapshotArchiveViewModel : ViewModelBase, ISnapshotArchiveViewModel
    {
        private readonly IArchiveSettings _archiveSettings;
        private string _snapshotFolder;

        public SnapshotArchiveViewModel(IArchiveSettings archiveSettings)
        {
            _archiveSettings = archiveSettings;
            BrowseCommand = new RelayCommand(Browse);
            ApplyCommand = new RelayCommand(Apply, () => Directory.Exists(SnapshotFolder));
        }

        /// <summary>
        /// Показывает окно выбора папки снимков; true, если папка выбрана
        /// </summary>
        public static bool CheckedFolderForSnapshot(FolderBrowserDialog dialog)
        {
            return dialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dialog.SelectedPath);
        }

        /// <summary>
        /// Папка из настроек архива, пока не выбрана другая
        /// </summary>
        public string SnapshotFolder
        {
            // Read from the settings on first access; if the setting is null, it is read again on
            // each access.
            get { return _snapshotFolder ?? (_snapshotFolder = _archiveSettings.SnapShotFolder); }
            set
            {
                if (!Set(ref _snapshotFolder, value)) return;
                RaisePropertyChanged(() => TotalSpaceInGb);
                RaisePropertyChanged(() => AvailableSpaceInGb);
                ((RelayCommand)ApplyCommand).RaiseCanExecuteChanged();
            }
        }

        public long TotalSpaceInGb
        {
            // Integer division truncates, so 1.9 GB shows as 1; a folder that does not exist shows
            // 0.
            get { return Directory.Exists(SnapshotFolder) ? DriveHelper.GetTotalSpaceOnDrive(SnapshotFolder) / RecordFolderViewModel.BytesInGb : 0; }
        }

        public long AvailableSpaceInGb
        {
            get { return Directory.Exists(SnapshotFolder) ? DriveHelper.GetFreeSpaceOnDrive(SnapshotFolder) / RecordFolderViewModel.BytesInGb : 0; }
        }

        public ICommand BrowseCommand { get; private set; }
        public ICommand ApplyCommand { get; private set; }

        private void Browse()
        {
            // The dialog opens at the current folder; cancelling or an empty choice leaves the
            // folder unchanged.
            var dialog = new FolderBrowserDialog { SelectedPath = SnapshotFolder };
            if (CheckedFolderForSnapshot(dialog))
                SnapshotFolder = dialog.SelectedPath;
        }

        private void Apply()
        {
            // Only here does the chosen folder reach the settings, which Save then persists.
            _archiveSettings.SnapShotFolder = SnapshotFolder;
            _archiveSettings.Save();
        }
    }
}

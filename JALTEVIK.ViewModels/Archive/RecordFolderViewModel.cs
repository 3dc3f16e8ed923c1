/*
 * Edits one recording folder's path and quota and reports how full the folder and its drive are.
 * Changing the quota marks the owning archive view model's settings as changed. Drive totals come
 * from a DriveSpace object that folders on the same drive can share, so Refresh on one folder
 * updates the figures that the others read.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Папка записи. Путь и квота правятся здесь и переходят в модель при добавлении и применении.
    /// </summary>
    public class RecordFolderViewModel : ViewModelBase, IRecordFolderViewModel
    {
        /// <summary>
        /// A binary gigabyte of 1073741824 bytes. Every InGb value divides by it with integer
        /// division, so results round down.
        /// </summary>
        public const long BytesInGb = 1024L * 1024 * 1024;

        private readonly IVideoArchiveViewModel _videoArchiveViewModel;
        private string _path;
        private long _archiveSpace;
        private long _usedArchiveSpace;
        private int _recordedChannelsCount;
        private int _recordedDevicesCount;

        /// <param name="driveSpace">Место диска папки, общее с другими папками этого диска</param>
        public RecordFolderViewModel(IVideoArchiveViewModel videoArchiveViewModel, IRecordFolder recordFolder, DriveSpace driveSpace)
        {
            _videoArchiveViewModel = videoArchiveViewModel;
            RecordFolderModel = recordFolder;
            // DriveSpace is a class and is held by reference, so writes in Refresh are seen by
            // every folder holding the same instance.
            DriveSpace = driveSpace;
            _path = recordFolder.Path;
            _archiveSpace = recordFolder.MaxSize;
            ChannelViewModels = new ObservableCollection<IChannelViewModel>();
            SelectedChannelViewModels = new ObservableCollection<IChannelViewModel>();
        }

        public bool IsNew { get; set; }
        public IRecordFolder RecordFolderModel { get; private set; }
        public DriveSpace DriveSpace { get; private set; }
        public ObservableCollection<IChannelViewModel> ChannelViewModels { get; private set; }
        public ObservableCollection<IChannelViewModel> SelectedChannelViewModels { get; private set; }

        public string Path
        {
            get { return _path; }
            set { Set(ref _path, value); }
        }

        /// <summary>
        /// Изменение квоты отмечает настройки изменёнными
        /// </summary>
        public long ArchiveSpace
        {
            get { return _archiveSpace; }
            set
            {
                // Set returns false when the value is unchanged, so assigning the same quota
                // raises no notifications and does not mark the settings changed.
                if (!Set(ref _archiveSpace, value)) return;
                RaisePropertyChanged(() => ArchiveSpaceInGb);
                RaisePropertyChanged(() => FreeArchiveSpaceInGb);
                // With no archive view model, quota edits stay only in this object.
                if (_videoArchiveViewModel != null) _videoArchiveViewModel.SettingsChanged = true;
            }
        }

        public long ArchiveSpaceInGb
        {
            get { return ArchiveSpace / BytesInGb; }
            // The setter converts gigabytes to bytes, and the getter rounds down. For example, 1.5
            // GB worth of bytes reads back as 1.
            set { ArchiveSpace = value * BytesInGb; }
        }

        public long UsedArchiveSpace
        {
            get { return _usedArchiveSpace; }
            private set
            {
                if (Set(ref _usedArchiveSpace, value))
                    RaisePropertyChanged(() => FreeArchiveSpaceInGb);
            }
        }

        public long FreeArchiveSpaceInGb
        {
            // Clamped at zero so that a folder over its quota shows 0 free. For example, a 10 GB
            // quota with 12 GB used gives 0, and with 3.5 GB used gives 6 after rounding down.
            get { return Math.Max(0, ArchiveSpace - UsedArchiveSpace) / BytesInGb; }
        }

        public long TotalDriveSpaceInGb
        {
            get { return DriveSpace.TotalSpace / BytesInGb; }
        }

        public long UsedDriveSpaceInGb
        {
            get { return DriveSpace.UsedSpace / BytesInGb; }
        }

        public int RecordedChannelsCount
        {
            get { return _recordedChannelsCount; }
            set { Set(ref _recordedChannelsCount, value); }
        }

        public int RecordedDevicesCount
        {
            get { return _recordedDevicesCount; }
            set { Set(ref _recordedDevicesCount, value); }
        }

        /// <summary>
        /// Недоступная папка считается пустой, а её диск — не измеренным
        /// </summary>
        public void Refresh()
        {
            UsedArchiveSpace = DriveHelper.FolderSize(Path);
            // Drive figures are updated only when the folder exists, so a missing folder leaves
            // the shared DriveSpace values from the last successful refresh.
            if (Directory.Exists(Path))
            {
                DriveSpace.TotalSpace = DriveHelper.GetTotalSpaceOnDrive(Path);
                // Used space is the total minus the free space, taken from two separate queries.
                // For example, 500 GB total and 120 GB free give 380 GB used.
                DriveSpace.UsedSpace = DriveSpace.TotalSpace - DriveHelper.GetFreeSpaceOnDrive(Path);
            }
            // Drive properties are announced on every call because DriveSpace raises no change
            // events of its own.
            RaisePropertyChanged(() => TotalDriveSpaceInGb);
            RaisePropertyChanged(() => UsedDriveSpaceInGb);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Папки записи видеоархива: квоты, заполнение, место на дисках и каналы каждой папки.
    /// Папки и каналы читаются при первом обращении.
    /// </summary>
    public class VideoArchiveViewModel : ViewModelBase, IVideoArchiveViewModel
    {
        private readonly IArchiveSettings _archiveSettings;
        private readonly IRepositoryManager _repositoryManager;
        private readonly IArchiveManager _archiveManager;
        private readonly IArchiveReserver _archiveReserver;
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly RecordModeRepository _recordModeRepository;
        private readonly ObservableCollection<IRecordFolderViewModel> _recordFoldersViewModels = new ObservableCollection<IRecordFolderViewModel>();
        private readonly Dictionary<string, DriveSpace> _drivesSpaces = new Dictionary<string, DriveSpace>();
        private bool _loaded;
        private bool _settingsChanged;

        public VideoArchiveViewModel(IArchiveSettings archiveSettings, IRepositoryManager repositoryManager, IArchiveManager archiveManager,
            IArchiveReserver archiveReserver, ISystemPerimeter systemPerimeter, RecordModeRepository recordModeRepository)
        {
            _archiveSettings = archiveSettings;
            _repositoryManager = repositoryManager;
            _archiveManager = archiveManager;
            _archiveReserver = archiveReserver;
            _systemPerimeter = systemPerimeter;
            _recordModeRepository = recordModeRepository;
            ApplyCommand = new RelayCommand(Apply);
            RefreshCommand = new RelayCommand(Refresh);
        }

        public IArchiveSettings ArchiveSettingsModel
        {
            get { return _archiveSettings; }
        }

        public ObservableCollection<IRecordFolderViewModel> RecordFoldersViewModels
        {
            get
            {
                if (!_loaded) Load();
                return _recordFoldersViewModels;
            }
        }

        public IDictionary<string, DriveSpace> DrivesSpaces
        {
            get
            {
                if (!_loaded) Load();
                return _drivesSpaces;
            }
        }

        public bool SettingsChanged
        {
            get { return _settingsChanged; }
            set { Set(ref _settingsChanged, value); }
        }

        public ICommand ApplyCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }

        #region Folder checks

        /// <summary>
        /// Тот же путь без учёта регистра; иначе записанные пути к той же папке не совпадают
        /// </summary>
        public static bool CheckDuplicateFolder(string path, IEnumerable<IRecordFolderViewModel> recordFolderViewModels)
        {
            return recordFolderViewModels.Any(recordFolderViewModel
                                              => string.Equals(path, recordFolderViewModel.Path,
                                                               StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Путь лежит внутри одной из папок записи (сама папка здесь не считается)
        /// </summary>
        public static bool CheckFolderIsSubFolder(string path, IEnumerable<IRecordFolderViewModel> recordFolderViewModels)
        {
            foreach (var recordFolderViewModel in recordFolderViewModels)
            {
                var checkedFolder = new DirectoryInfo(path);
                var referenceFolder = new DirectoryInfo(recordFolderViewModel.Path);
                while (checkedFolder.Parent != null)
                {
                    if (checkedFolder.Parent.FullName == referenceFolder.FullName)
                        return true;
                    checkedFolder = checkedFolder.Parent;
                }
            }
            return false;
        }

        /// <summary>
        /// Путь содержит папку программы (текущую папку) целиком: сама папка или вложенная в неё,
        /// а не соседняя папка, имя которой начинается так же
        /// </summary>
        public static bool IsApplicationFolder(string path)
        {
            var separator = Path.DirectorySeparatorChar;
            return (path + separator).Contains(Directory.GetCurrentDirectory().TrimEnd(separator) + separator);
        }

        /// <summary>
        /// Квота (Гб) не меньше наименьшей и не больше доступного места; при доступном месте
        /// меньше наименьшей квоты годного значения нет
        /// </summary>
        public static bool IsArchiveSpaceCorrect(decimal archiveSpaceInGb, long availableSpaceInGb)
        {
            return archiveSpaceInGb >= ApplicationConstants.DefaultMinArchiveDirSize
                && archiveSpaceInGb <= availableSpaceInGb;
        }

        #endregion

        public void Reserve(IRecordFolder recordFolder)
        {
            _archiveReserver.Reserve(recordFolder);
        }

        /// <summary>
        /// Новая папка добавляется в базу данных, известная — обновляется; каналы папки
        /// записываются в неё
        /// </summary>
        public void SaveRecordFolder(IRecordFolderViewModel recordFolderViewModel)
        {
            var model = recordFolderViewModel.RecordFolderModel;
            if (model.Id == 0)
                _repositoryManager.RecordFolderRepository.Add(model);
            else
                _repositoryManager.RecordFolderRepository.Update(model);
            foreach (var channel in recordFolderViewModel.ChannelViewModels)
                _recordModeRepository.SaveRecordFolder(channel.ChannelModel.Id, model.Id);
        }

        /// <summary>
        /// Заполнение папок и место дисков; доступное под новые квоты место диска — свободное
        /// место за вычетом незаполненной части квот его папок
        /// </summary>
        public void RefreshRecordFoldersInfo()
        {
            foreach (var folder in RecordFoldersViewModels)
                folder.Refresh();
            foreach (var drive in _drivesSpaces)
            {
                var folders = _recordFoldersViewModels.Where(f => DriveKey(f.Path) == drive.Key).ToList();
                var existing = folders.FirstOrDefault(f => Directory.Exists(f.Path));
                if (existing == null) continue;
                drive.Value.FreeSpace = DriveHelper.GetFreeSpaceOnDrive(existing.Path)
                                        - folders.Sum(f => Math.Max(0, f.ArchiveSpace - f.UsedArchiveSpace));
            }
        }

        /// <summary>
        /// Режимы каналов перечитываются (их меняют на вкладке режимов записи) и записываемые
        /// каналы папок пересчитываются; затем заполнение папок и место дисков
        /// </summary>
        private void Refresh()
        {
            var modes = _recordModeRepository.GetAll();
            foreach (var folder in RecordFoldersViewModels)
            {
                foreach (var channel in folder.ChannelViewModels.OfType<ChannelViewModel>())
                {
                    RecordMode mode;
                    if (modes.TryGetValue(channel.ChannelModel.Id, out mode))
                        channel.UpdateRecordMode(mode);
                }
                CountRecordedChannelsDevices(folder.ChannelViewModels, folder);
            }
            RefreshRecordFoldersInfo();
        }

        public bool IsFolderRecording(IRecordFolderViewModel recordFolderViewModel)
        {
            return _archiveManager.IsFolderRecording(recordFolderViewModel.Path);
        }

        /// <summary>
        /// Число записываемых каналов среди переданных и число их устройств
        /// </summary>
        public void CountRecordedChannelsDevices(IEnumerable<IChannelViewModel> channels, IRecordFolderViewModel recordFolderViewModel)
        {
            var recorded = channels.OfType<ChannelViewModel>().Where(c => c.IsRecorded).ToList();
            recordFolderViewModel.RecordedChannelsCount = recorded.Count;
            recordFolderViewModel.RecordedDevicesCount = recorded.Select(c => c.ChannelModel.CoupledDevice).Distinct().Count();
        }

        /// <summary>
        /// Каналы удалённой папки переходят в папку по умолчанию; если удалена она сама, папкой по
        /// умолчанию становится первая из оставшихся
        /// </summary>
        public void DeleteRecordFolder(IRecordFolderViewModel recordFolderViewModel, bool deleteRecords)
        {
            var model = recordFolderViewModel.RecordFolderModel;
            var wasDefault = model.Id == _archiveSettings.DefaultRecordFolder.Id;
            _recordFoldersViewModels.Remove(recordFolderViewModel);
            _repositoryManager.RecordFolderRepository.Delete(model);
            _recordModeRepository.ClearRecordFolder(model.Id);
            if (deleteRecords && Directory.Exists(recordFolderViewModel.Path))
                Directory.Delete(recordFolderViewModel.Path, true);

            var target = wasDefault
                ? _recordFoldersViewModels.FirstOrDefault()
                : _recordFoldersViewModels.FirstOrDefault(f => f.RecordFolderModel.Id == _archiveSettings.DefaultRecordFolder.Id);
            if (target == null) return;
            foreach (var channel in recordFolderViewModel.ChannelViewModels.ToList())
            {
                _recordModeRepository.SaveRecordFolder(channel.ChannelModel.Id, target.RecordFolderModel.Id);
                target.ChannelViewModels.Add(channel);
            }
            if (wasDefault)
            {
                // Настройки архива читают новую папку по умолчанию; папки строятся заново над ней
                _repositoryManager.RecordFolderRepository.SetDefault(target.RecordFolderModel);
                _archiveSettings.Load();
                Load();
            }
            else
            {
                RefreshRecordFoldersInfo();
            }
        }

        /// <summary>
        /// Папки, добавленные в этом сеансе, но так и не записанные в базу данных, убираются из
        /// списка; остальные перестают считаться новыми
        /// </summary>
        public void CleanNewFolders()
        {
            foreach (var folder in _recordFoldersViewModels.Where(f => f.IsNew).ToList())
            {
                if (folder.RecordFolderModel.Id == 0)
                    _recordFoldersViewModels.Remove(folder);
                else
                    folder.IsNew = false;
            }
        }

        /// <summary>
        /// Квоты папок, куда сейчас идёт запись, не меняются (остаются сохранённые); прочие
        /// изменённые квоты переходят в модель и резервируются. Затем сохраняются все папки и их
        /// каналы.
        /// </summary>
        private void Apply()
        {
            foreach (var folder in RecordFoldersViewModels)
            {
                var model = folder.RecordFolderModel;
                if (folder.ArchiveSpace != model.MaxSize)
                {
                    if (IsFolderRecording(folder))
                    {
                        folder.ArchiveSpace = model.MaxSize;
                    }
                    else
                    {
                        model.MaxSize = folder.ArchiveSpace;
                        Reserve(model);
                    }
                }
                SaveRecordFolder(folder);
            }
            SettingsChanged = false;
            RefreshRecordFoldersInfo();
        }

        /// <summary>
        /// Папка по умолчанию берётся из настроек архива тем же объектом, чтобы их сохранение при
        /// выходе не вернуло прежнюю квоту
        /// </summary>
        private void Load()
        {
            _loaded = true;
            _recordFoldersViewModels.Clear();
            _drivesSpaces.Clear();
            var defaultFolder = _archiveSettings.DefaultRecordFolder;
            foreach (var folder in _repositoryManager.RecordFolderRepository.GetAll())
            {
                var model = folder.Id == defaultFolder.Id ? defaultFolder : folder;
                var key = DriveKey(model.Path);
                DriveSpace driveSpace;
                if (!_drivesSpaces.TryGetValue(key, out driveSpace))
                    _drivesSpaces[key] = driveSpace = new DriveSpace();
                var folderViewModel = new RecordFolderViewModel(this, model, driveSpace);
                folderViewModel.ChannelViewModels.CollectionChanged += (s, e) => SettingsChanged = true;
                _recordFoldersViewModels.Add(folderViewModel);
            }

            var modes = _recordModeRepository.GetAll();
            foreach (var channel in _systemPerimeter.DeviceCollection.SelectMany(d => d.Channels))
            {
                var mode = RecordMode.ForChannel(modes, channel.Id);
                var folder = _recordFoldersViewModels.FirstOrDefault(f => f.RecordFolderModel.Id == mode.RecordFolderId)
                             ?? _recordFoldersViewModels.FirstOrDefault(f => f.RecordFolderModel.Id == defaultFolder.Id)
                             ?? _recordFoldersViewModels.FirstOrDefault();
                if (folder != null)
                    folder.ChannelViewModels.Add(new ChannelViewModel(channel, mode));
            }
            RefreshRecordFoldersInfo();
            SettingsChanged = false;
        }

        /// <summary>
        /// Диск папки — первый символ её пути
        /// </summary>
        private static string DriveKey(string path)
        {
            return string.IsNullOrEmpty(path) ? string.Empty : path.Substring(0, 1);
        }
    }
}

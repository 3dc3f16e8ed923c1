/*
 * Groups the view models of the settings tabs: video and snapshot archives, record modes,
 * schedules and device configuration. Each is exposed read-only for binding.
 */
using JALTEVIK.ViewModels.Archive.Interface;
using JALTEVIK.ViewModels.DeviceConfig;

namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Настройки программы (содержимое главного окна): модели представлений вкладок настроек
    /// </summary>
    public interface IAppSettingsViewModel
    {
        IVideoArchiveViewModel VideoArchiveViewModel { get; }
        ISnapshotArchiveViewModel SnapshotArchiveViewModel { get; }
        IRecordModesViewModel RecordModesViewModel { get; }
        ISchedulesViewModel SchedulesViewModel { get; }
        IDeviceConfigViewModel DeviceConfigViewModel { get; }
    }
}

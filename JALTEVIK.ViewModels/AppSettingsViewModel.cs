/*
 * Groups the archive and device configuration view models into one object for the application
 * settings screen. The constructor stores each injected view model in a property with a private
 * setter and does nothing else.
 */
using JALTEVIK.ViewModels.Archive.Interface;
using JALTEVIK.ViewModels.DeviceConfig;

namespace JALTEVIK.ViewModels
{
    public class AppSettingsViewModel : IAppSettingsViewModel
    {
        public AppSettingsViewModel(IVideoArchiveViewModel videoArchiveViewModel,
            ISnapshotArchiveViewModel snapshotArchiveViewModel, IRecordModesViewModel recordModesViewModel,
            ISchedulesViewModel schedulesViewModel, IDeviceConfigViewModel deviceConfigViewModel)
        {
            // Arguments are stored as given, without null checks.
            VideoArchiveViewModel = videoArchiveViewModel;
            SnapshotArchiveViewModel = snapshotArchiveViewModel;
            RecordModesViewModel = recordModesViewModel;
            SchedulesViewModel = schedulesViewModel;
            DeviceConfigViewModel = deviceConfigViewModel;
        }

        public IVideoArchiveViewModel VideoArchiveViewModel { get; private set; }
        public ISnapshotArchiveViewModel SnapshotArchiveViewModel { get; private set; }
        public IRecordModesViewModel RecordModesViewModel { get; private set; }
        public ISchedulesViewModel SchedulesViewModel { get; private set; }
        public IDeviceConfigViewModel DeviceConfigViewModel { get; private set; }
    }
}

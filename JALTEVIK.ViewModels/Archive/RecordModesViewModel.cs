/*
 * Builds a record-mode view model for each channel of every perimeter device. It does this on the
 * first read of either collection, and lets the selected channel's mode be copied to the other
 * channels. Load fills the per-device list and the flat channel list together, from one read of
 * the saved modes. A non-null _deviceCollection marks that loading is done. Each channel view
 * model receives the Schedules collection owned by the schedules view model, and the repository's
 * Save as the callback that stores its mode.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Режимы записи каналов периметра. Каналы читаются при первом обращении; расписания общие с
    /// окном расписаний, так что новые и переименованные расписания сразу видны.
    /// </summary>
    public class RecordModesViewModel : ViewModelBase, IRecordModesViewModel
    {
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly ISchedulesViewModel _schedulesViewModel;
        private readonly RecordModeRepository _recordModeRepository;
        private List<IRecordModeDeviceViewModel> _deviceCollection;
        private ObservableCollection<IRecordModeChannelViewModel> _channelCollection;
        private IRecordModeChannelViewModel _selectedChannelViewModel;

        public RecordModesViewModel(ISystemPerimeter systemPerimeter, ISchedulesViewModel schedulesViewModel, RecordModeRepository recordModeRepository)
        {
            _systemPerimeter = systemPerimeter;
            _schedulesViewModel = schedulesViewModel;
            _recordModeRepository = recordModeRepository;
        }

        public IEnumerable<IRecordModeDeviceViewModel> DeviceCollection
        {
            get
            {
                Load();
                return _deviceCollection;
            }
        }

        public ObservableCollection<IRecordModeChannelViewModel> ChannelCollection
        {
            get
            {
                Load();
                return _channelCollection;
            }
        }

        public IRecordModeChannelViewModel SelectedChannelViewModel
        {
            get { return _selectedChannelViewModel; }
            set { Set(ref _selectedChannelViewModel, value); }
        }

        public ObservableCollection<Schedule> Schedules
        {
            get { return _schedulesViewModel.Schedules; }
        }

        /// <summary>
        /// Источник в числе целей пропускается; без источника ничего не копируется
        /// </summary>
        public void CopyChannelMode(IRecordModeChannelViewModel source, ObservableCollection<IRecordModeChannelViewModel> targets)
        {
            if (source == null || targets == null) return;
            // The source itself is skipped by reference comparison. ToList copies the targets
            // first, so the loop does not walk the live collection while each target copies the
            // mode.
            foreach (var target in targets.Where(t => t != source).ToList())
                target.CopyModeFrom(source.RecordMode);
        }

        public void CopyModeToAllChannels()
        {
            // Reading ChannelCollection here runs Load if needed. With no channel selected,
            // CopyChannelMode returns without copying anything.
            CopyChannelMode(SelectedChannelViewModel, ChannelCollection);
        }

        private void Load()
        {
            // Only the first call reads the perimeter and repository; later channel or mode
            // changes are not picked up by this view model.
            if (_deviceCollection != null) return;
            // Modes are read once for all channels, and ForChannel then looks up each channel's
            // entry in this set by its Id.
            var modes = _recordModeRepository.GetAll();
            _deviceCollection = new List<IRecordModeDeviceViewModel>();
            _channelCollection = new ObservableCollection<IRecordModeChannelViewModel>();
            foreach (var device in _systemPerimeter.DeviceCollection)
            {
                var channels = new List<IRecordModeChannelViewModel>();
                foreach (var channel in device.Channels)
                {
                    var mode = RecordMode.ForChannel(modes, channel.Id);
                    // The same object goes into both the device's list and the flat
                    // ChannelCollection, so an edit made through either list reaches the same
                    // channel.
                    var channelViewModel = new RecordModeChannelViewModel(channel, mode, Schedules, _recordModeRepository.Save);
                    channels.Add(channelViewModel);
                    _channelCollection.Add(channelViewModel);
                }
                _deviceCollection.Add(new RecordModeDeviceViewModel(device.Name, channels));
            }
        }
    }
}

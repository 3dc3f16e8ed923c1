/*
 * View model of one layout cell. It builds one media source per stream of the cell's channel,
 * keeps one of them selected and checked, and writes that choice into the cell model's StreamType.
 * Aspect ratio is read and written straight through the model, and PTZ control is created on first
 * use. A manual recording toggle holds the archive event it started until StopRecord ends it.
 * SelectedMediaSource and KeepAspectRatio raise PropertyChanged, and the owning screen view model
 * listens to these to store its layout.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using API;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Surveillance
{
    public class SurveillanceCellViewModel : ObservableObject, ISurveillanceCellViewModel
    {
        private MediaSourceContainer _selectedMediaSource;
        private bool _isPlaying = true;
        private PtzViewModel _ptz;
        private readonly IArchiveManager _archiveManager;
        private IArchiveEvent _record;

        public SurveillanceCellViewModel(ISurveillanceCell surveillanceCell, IRepositoryManager repositoryManager, IArchiveManager archiveManager)
        {
            SurveillanceCellModel = surveillanceCell;
            _archiveManager = archiveManager;
            RecordCommand = new DirectCommand<object>(p => Record());
            // Sources are ordered by stream type, so index 0 holds the lowest type the channel
            // has.
            MediaSourceCollection = new ObservableCollection<MediaSourceContainer>(
                surveillanceCell.Channel.Streams.OrderBy(s => s.StreamType).Select(s => new MediaSourceContainer(s, repositoryManager)));
            // Канал без потока ячейки показывает свой первый поток.
            var streamType = MediaSourceCollection.Any(m => m.Stream.StreamType == surveillanceCell.StreamType) || !MediaSourceCollection.Any()
                ? surveillanceCell.StreamType
                : MediaSourceCollection[0].Stream.StreamType;
            // With no streams at all, the cell's own type is passed and SelectStream returns
            // without selecting, so SelectedMediaSource stays null.
            SelectStream(streamType);
        }

        public ISurveillanceCell SurveillanceCellModel { get; private set; }

        public string Name
        {
            get
            {
                var channel = SurveillanceCellModel.Channel;
                // For example, a channel "Cam 1" on a coupled device "Recorder" is shown as
                // "Recorder - Cam 1".
                return channel.CoupledDevice == null ? channel.Name : channel.CoupledDevice.Name + " - " + channel.Name;
            }
        }

        public ObservableCollection<MediaSourceContainer> MediaSourceCollection { get; private set; }

        public MediaSourceContainer SelectedMediaSource
        {
            get { return _selectedMediaSource; }
            private set { Set(ref _selectedMediaSource, value); }
        }

        /// <summary>
        /// A type with no matching source is ignored. Otherwise exactly one item ends up checked.
        /// The model's StreamType is set before SelectedMediaSource, so a layout saved on that
        /// property's change notification already holds the new type.
        /// </summary>
        public void SelectStream(StreamTypes streamType)
        {
            var mediaSource = MediaSourceCollection.FirstOrDefault(m => m.Stream.StreamType == streamType);
            if (mediaSource == null)
                return;
            foreach (var item in MediaSourceCollection)
                item.IsChecked = item == mediaSource;
            SurveillanceCellModel.StreamType = streamType;
            SelectedMediaSource = mediaSource;
        }

        public bool KeepAspectRatio
        {
            get { return SurveillanceCellModel.KeepAspectRatio; }
            set
            {
                // Equal values return early, so nothing is raised and the screen does not store
                // its layout again.
                if (SurveillanceCellModel.KeepAspectRatio == value)
                    return;
                SurveillanceCellModel.KeepAspectRatio = value;
                RaisePropertyChanged("KeepAspectRatio");
            }
        }

        public bool IsVideoAvailable
        {
            get
            {
                var channel = SurveillanceCellModel.Channel;
                // Video needs the channel to be neither OFF nor Blocked and, when it has a coupled
                // device, that device to be Connected.
                return channel.Status != ChannelStatuses.OFF && channel.Status != ChannelStatuses.Blocked &&
                       (channel.CoupledDevice == null || channel.CoupledDevice.Status == DeviceStatuses.Connected);
            }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            // Starts true and is only ever set to false, by Stop.
            private set { Set(ref _isPlaying, value); }
        }

        public PtzViewModel Ptz
        {
            // Created on first read and reused after that.
            get { return _ptz ?? (_ptz = new PtzViewModel(SurveillanceCellModel.Channel)); }
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public bool IsRecording
        {
            // Recording state is simply whether an archive event is held.
            get { return _record != null; }
        }

        public ICommand RecordCommand { get; private set; }

        public void StopRecord()
        {
            // A call with no recording in progress does nothing, so repeated calls are harmless.
            if (_record == null)
                return;
            _archiveManager.StopRec(_record);
            _record = null;
            RaisePropertyChanged("IsRecording");
        }

        /// <summary>
        /// Ручная запись канала: включить или выключить
        /// </summary>
        private void Record()
        {
            if (_record != null)
            {
                StopRecord();
                return;
            }
            // The returned event is kept so that StopRecord ends exactly this recording.
            _record = _archiveManager.StartRec(SurveillanceCellModel.Channel, RecordEventType.ManualRecord, Guid.Empty);
            RaisePropertyChanged("IsRecording");
        }
    }
}

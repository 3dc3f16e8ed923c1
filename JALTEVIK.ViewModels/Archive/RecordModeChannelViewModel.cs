/*
 * Binds one channel's recording mode to a row of the record modes table and saves it through the
 * supplied callback after each edit. Every setter and CopyModeFrom go through Change, which
 * mutates the RecordMode and passes it to the save action. Change then announces the schedule
 * type, schedule and stream properties, so all three columns refresh together, including after a
 * full copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Режим записи канала; каждое изменение сразу сохраняется
    /// </summary>
    public class RecordModeChannelViewModel : ViewModelBase, IRecordModeChannelViewModel
    {
        private readonly IEnumerable<ISchedule> _schedules;
        /// <summary>
        /// Receives the RecordMode after every change. How it is persisted is up to the caller.
        /// </summary>
        private readonly Action<RecordMode> _save;

        public RecordModeChannelViewModel(IChannel channel, RecordMode recordMode, IEnumerable<ISchedule> schedules, Action<RecordMode> save)
        {
            ChannelModel = channel;
            RecordMode = recordMode;
            _schedules = schedules;
            _save = save;
        }

        public IChannel ChannelModel { get; private set; }
        public RecordMode RecordMode { get; private set; }

        public string Name
        {
            get { return ChannelModel.Name; }
        }

        public string DeviceName
        {
            get { return ChannelModel.CoupledDevice == null ? null : ChannelModel.CoupledDevice.Name; }
        }

        public ScheduleType SelectedScheduleType
        {
            get { return RecordMode.ScheduleType; }
            set { Change(() => RecordMode.ScheduleType = value); }
        }

        public ISchedule SelectedSchedule
        {
            get { return RecordMode.GetSchedule(_schedules); }
            // A null schedule clears ScheduleId. Otherwise only the Id is stored, and the getter
            // looks the schedule up again in the schedule list.
            set { Change(() => RecordMode.ScheduleId = value == null ? (long?)null : value.Id); }
        }

        public IEnumerable<IStream> Streams
        {
            // A channel with no stream list yields an empty sequence, so the stream picker never
            // binds to null.
            get { return ChannelModel.Streams ?? Enumerable.Empty<IStream>(); }
        }

        public IStream RecordableStream
        {
            get { return RecordMode.GetRecordableStream(ChannelModel); }
            // A null selection falls back to StreamTypes.FirstStream rather than leaving the
            // stream unset.
            set { Change(() => RecordMode.StreamType = value == null ? StreamTypes.FirstStream : value.StreamType); }
        }

        public void CopyModeFrom(RecordMode source)
        {
            Change(() => RecordMode.CopyFrom(source));
        }

        private void Change(Action change)
        {
            change();
            // The save runs after the change and before the notifications. If it throws, the model
            // stays changed but the bindings are not refreshed.
            _save(RecordMode);
            RaisePropertyChanged(() => SelectedScheduleType);
            RaisePropertyChanged(() => SelectedSchedule);
            RaisePropertyChanged(() => RecordableStream);
        }
    }
}

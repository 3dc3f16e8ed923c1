using GalaSoft.MvvmLight;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Канал в списке каналов папки записи
    /// </summary>
    public class ChannelViewModel : ObservableObject, IChannelViewModel
    {
        /// <summary>
        /// Тексты состояния записи (совпадают с Properties.Resources.Record и NoRecord программы)
        /// </summary>
        public const string RecordText = "Запись";
        public const string NoRecordText = "Нет записи";

        public ChannelViewModel(IChannel channel, RecordMode recordMode)
        {
            ChannelModel = channel;
            RecordMode = recordMode;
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

        public ChannelStatuses Status
        {
            get { return ChannelModel.Status; }
        }

        public bool IsRecorded
        {
            get { return RecordMode.ScheduleType != ScheduleType.Off; }
        }

        /// <summary>
        /// «Запись», если режим канала не выключен, иначе «Нет записи»
        /// </summary>
        public string IsRecordedStatus
        {
            get { return IsRecorded ? RecordText : NoRecordText; }
        }

        /// <summary>
        /// Режим, изменённый на вкладке режимов записи; папка записи канала остаётся своей
        /// </summary>
        public void UpdateRecordMode(RecordMode recordMode)
        {
            RecordMode.CopyFrom(recordMode);
            RaisePropertyChanged(() => IsRecordedStatus);
        }
    }
}

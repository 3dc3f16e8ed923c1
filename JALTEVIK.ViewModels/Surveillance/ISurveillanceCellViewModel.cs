using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using JALTEVIK.BusinessLogic;
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Ячейка сетки наблюдения с видео канала
    /// </summary>
    public interface ISurveillanceCellViewModel : INotifyPropertyChanged
    {
        ISurveillanceCell SurveillanceCellModel { get; }

        /// <summary>
        /// Устройство и канал
        /// </summary>
        string Name { get; }

        ObservableCollection<MediaSourceContainer> MediaSourceCollection { get; }

        MediaSourceContainer SelectedMediaSource { get; }

        /// <summary>
        /// Показывать поток этого типа, если он есть у канала
        /// </summary>
        void SelectStream(StreamTypes streamType);

        bool KeepAspectRatio { get; set; }

        /// <summary>
        /// Канал включён и устройство подключено
        /// </summary>
        bool IsVideoAvailable { get; }

        bool IsPlaying { get; }

        PtzViewModel Ptz { get; }

        /// <summary>
        /// Остановить воспроизведение
        /// </summary>
        void Stop();

        /// <summary>
        /// Идёт ручная запись канала
        /// </summary>
        bool IsRecording { get; }

        /// <summary>
        /// Включить или выключить ручную запись
        /// </summary>
        ICommand RecordCommand { get; }

        void StopRecord();
    }
}

using System;
using GUI.UiCore;

namespace JALTEVIK.Controls.VideoControls.MediaSourcePlayer
{
    /// <summary>
    /// Ячейка видео: воспроизводит записи узла дерева
    /// </summary>
    public interface IVideoControl : IDisposable
    {
        /// <summary>
        /// В ячейке открыт канал
        /// </summary>
        bool HasChannel { get; }

        bool IsPlaying { get; }

        /// <summary>
        /// Открыть записи узла
        /// </summary>
        void AddFileVideo(NodeViewData node);

        /// <summary>
        /// Открыть запись на время; number — номер ячейки с 1
        /// </summary>
        void AddFileVideo(int number, DateTime time, bool needSetPosition);

        /// <summary>
        /// Время воспроизведения; установка переходит к этому времени
        /// </summary>
        DateTime CurrentTimeVideo { get; set; }

        void Play();
        void Pause();
        void Stop();
        void RefreshEvents();
        void Close();
    }
}

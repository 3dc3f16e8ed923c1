using MediaSourcePlayer;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Состояние ячейки видео: что показано и что делать со следующим файлом
    /// </summary>
    public abstract class VideoState
    {
        protected VideoState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
        {
            VideoContext = context;
            Player = player;
            LabelInfo = labelInfo;
        }

        public VideoStreamContext VideoContext { get; private set; }
        public MediaPlayer Player { get; private set; }
        public Label LabelInfo { get; private set; }

        public abstract void PlayNextFile();
    }
}

/*
 * Moves on after a file finishes: PlayNextFile advances the playlist by one file, then installs a
 * new buffering state built from this state's context, player and label and calls it.
 */
using MediaSourcePlayer;
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Файл доиграл: переход к следующему файлу списка
    /// </summary>
    public class VideoMediaEndedState : VideoState
    {
        public VideoMediaEndedState(VideoState state) : this(state.VideoContext, state.Player, state.LabelInfo)
        {
        }

        public VideoMediaEndedState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
            : base(context, player, labelInfo)
        {
        }

        public override void PlayNextFile()
        {
            VideoContext.PlayList.MoveNext();
            VideoContext.State = new VideoBufferingState(this);
            VideoContext.State.PlayNextFile();
        }
    }
}

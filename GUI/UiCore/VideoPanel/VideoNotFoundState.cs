/*
 * Handles a recording file that is missing on disk: the constructor hides the player and shows a
 * not-found message. PlayNextFile only closes the player and leaves the playlist where it is.
 */
using MediaSourcePlayer;
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Файла записи нет на диске: показывает сообщение, плеер остановлен
    /// </summary>
    public class VideoNotFoundState : VideoState
    {
        public VideoNotFoundState(VideoState state) : this(state.VideoContext, state.Player, state.LabelInfo)
        {
        }

        public VideoNotFoundState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
            : base(context, player, labelInfo)
        {
            Player.Visibility = Visibility.Collapsed;
            LabelInfo.Visibility = Visibility.Visible;
            LabelInfo.Content = "Файл записи не найден";
        }

        public override void PlayNextFile()
        {
            Player.Close();
        }
    }
}

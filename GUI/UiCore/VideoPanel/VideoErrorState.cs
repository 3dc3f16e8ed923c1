/*
 * Handles a recording file that could not be played: the constructor hides the player and shows an
 * error message in the label. PlayNextFile only closes the player, so the playlist does not
 * advance from this state.
 */
using MediaSourcePlayer;
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Файл записи не воспроизводится: показывает сообщение, плеер остановлен
    /// </summary>
    public class VideoErrorState : VideoState
    {
        public VideoErrorState(VideoState state) : this(state.VideoContext, state.Player, state.LabelInfo)
        {
        }

        public VideoErrorState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
            : base(context, player, labelInfo)
        {
            Player.Visibility = Visibility.Collapsed;
            LabelInfo.Visibility = Visibility.Visible;
            LabelInfo.Content = "Ошибка воспроизведения видео";
        }

        public override void PlayNextFile()
        {
            Player.Close();
        }
    }
}

/*
 * A video panel state that hides the player and shows a "no video" message. PlayNextFile then
 * opens Resources\fake.avi through MediaSourceFactory and plays it without changing the context's
 * state.
 */
using MediaSourcePlayer;
using MediaSourcePlayer.MediaSource;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    public class VideoNotExistsState : VideoState
    {
        #region Constructors

        public VideoNotExistsState(VideoState state) : this(state.VideoContext, state.Player, state.LabelInfo)
        {
        }

        public VideoNotExistsState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
            : base(context, player, labelInfo)
        {
            Player.Visibility = Visibility.Collapsed;
            LabelInfo.Visibility = Visibility.Visible;
            LabelInfo.Content = "Видео отсутствует";
        }

        #endregion

        public override void PlayNextFile()
        {
            // The path is relative (UriKind.RelativeOrAbsolute), and the player is still collapsed
            // from the constructor while this file plays.
            Player.Open(MediaSourceFactory.GetMediaSource(new Uri("Resources\\fake.avi", UriKind.RelativeOrAbsolute)));
            Player.Play();
        }
    }
}

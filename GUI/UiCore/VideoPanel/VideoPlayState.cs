/*
 * Plays the playlist's current file: the constructor shows the player and hides the label.
 * PlayNextFile opens the file's path, seeks to its StartOffset and starts playback. If the player
 * is in the Error state after opening, the file is marked Error and control passes to a new error
 * state.
 */
using System;
using MediaSourcePlayer;
using MediaSourcePlayer.MediaSource;
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Воспроизведение текущего файла списка с его начальной позиции
    /// </summary>
    public class VideoPlayState : VideoState
    {
        public VideoPlayState(VideoState state) : this(state.VideoContext, state.Player, state.LabelInfo)
        {
        }

        public VideoPlayState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
            : base(context, player, labelInfo)
        {
            Player.Visibility = Visibility.Visible;
            LabelInfo.Visibility = Visibility.Collapsed;
        }

        public override void PlayNextFile()
        {
            var file = VideoContext.PlayList.File;
            // RelativeOrAbsolute accepts both plain file paths and full URIs.
            Player.Open(MediaSourceFactory.GetMediaSource(new Uri(file.Path, UriKind.RelativeOrAbsolute)));
            if (Player.State == MediaPlayerState.Error)
            {
                file.Status = PlayListFileStatus.Error;
                VideoContext.State = new VideoErrorState(this);
                VideoContext.State.PlayNextFile();
                return;
            }
            // The seek happens only after a successful open, so a resumed or seeked file starts
            // part-way in.
            Player.Position = file.StartOffset;
            Player.Play();
        }
    }
}

/*
 * A video panel state that hides the player and shows a buffering message, then on PlayNextFile
 * picks the next state from the current playlist file's status. It installs that state on the
 * shared context and forwards the same call to it.
 */
using MediaSourcePlayer;
using System.Windows;
using System.Windows.Controls;

namespace GUI.UiCore.VideoPanel
{
    public class VideoBufferingState : VideoState
    {
        #region Constructors

        /// <summary>
        /// Carries over the previous state's context, player and label, so every transition keeps
        /// using the same UI elements.
        /// </summary>
        public VideoBufferingState(VideoState state) : this(state.VideoContext, state.Player, state.LabelInfo)
        {
        }

        public VideoBufferingState(VideoStreamContext context, MediaPlayer player, Label labelInfo)
            : base(context, player, labelInfo)
        {
            // The visibility and label changes happen in the constructor, so creating the state is
            // enough to update the panel.
            Player.Visibility = Visibility.Collapsed;
            LabelInfo.Visibility = Visibility.Visible;
            LabelInfo.Content = "Буферизация видео....";
        }

        #endregion

        public override void PlayNextFile()
        {
            switch (VideoContext.PlayList.File.Status)
            {
                case PlayListFileStatus.Error:
                    VideoContext.State = new VideoErrorState(this);
                    break;
                case PlayListFileStatus.Exist:
                    VideoContext.State = new VideoPlayState(this);
                    break;
                case PlayListFileStatus.NotFound:
                    VideoContext.State = new VideoNotFoundState(this);
                    break;
                case PlayListFileStatus.MediaEnded:
                    VideoContext.State = new VideoMediaEndedState(this);
                    break;
                // Any status not matched above, including values added to the enum later, ends up
                // in the not-exists state.
                default:
                    VideoContext.State = new VideoNotExistsState(this);
                    break;
            }
            // Reads the state back from the context so the newly chosen state does the actual
            // playing or display work.
            VideoContext.State.PlayNextFile();
        }
    }
}

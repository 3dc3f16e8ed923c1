/*
 * Plays a channel's recordings from a playlist built from a dropped tree node and reports the play
 * time to the panel's mediator. Playback is driven by a state object held in _context. Start
 * switches to a new buffering state and calls its PlayNextFile, and the play state opens the
 * current file at its start offset. A 500 ms dispatcher timer calls Tick, which refreshes the
 * title and pushes the time to the mediator. When the time passes the file's Stop, Tick hands over
 * to FileEnded, which marks the file ended and switches back to buffering. Loading a new node
 * first runs Close, so the old timeline is cleared under this cell's number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using JALTEVIK.Controls.Tab;
using JALTEVIK.Controls.VideoControls.MediaSourcePlayer;
using MediaSourcePlayer;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Ячейка видео: воспроизводит записи канала за день и сообщает время воспроизведения
    /// </summary>
    public partial class VideoControl : UserControl, IVideoControl
    {
        /// <summary>
        /// Bubbling routed event raised by MaximizeButton_OnClick so that ancestors can react when
        /// this cell is expanded or restored; the new flag travels in MaximumSizeRoutedEventArgs.
        /// </summary>
        public static readonly RoutedEvent MaximumSizeChangedEvent = EventManager.RegisterRoutedEvent(
            "MaximumSizeChanged", RoutingStrategy.Bubble, typeof(MaximumSizeEventHandler), typeof(VideoControl));

        /// <summary>
        /// Shared with every state object: states read the playlist from it and replace its State
        /// to switch behaviour.
        /// </summary>
        private readonly VideoStreamContext _context = new VideoStreamContext();
        /// <summary>
        /// Half-second poll of the playback position; it is started by Start and stopped by Close
        /// or Dispose.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        private NodeViewData _node;
        private string _title;
        private bool _isMaximum;
        /// <summary>
        /// Row and column the cell held before it was maximized, used to put it back; it stays {0,
        /// 0} until the first maximize.
        /// </summary>
        private int[] _restoreCell = { 0, 0 };

        public VideoControl()
        {
            InitializeComponent();
            // Starts in the no-video state; HasChannel stays false until a playlist is set.
            _context.State = new VideoNotExistsState(_context, Player, LabelInfo);
            // The player's end of media goes through FileEnded, the same path as Tick's stop-time
            // check, so both advance the playlist the same way.
            Player.MediaEnded += (s, e) => FileEnded();
            _timer.Tick += (s, e) => Tick();
        }

        public IVideoPanel VideoPanel { get; set; }

        public bool HasChannel
        {
            get { return _context.PlayList != null; }
        }

        public bool IsPlaying
        {
            get { return Player.State == MediaPlayerState.Playing; }
        }

        /// <summary>
        /// Номер ячейки с 1
        /// </summary>
        private int Number
        {
            // List.IndexOf gives -1 for a cell not in the list, so the result is 0 then; the first
            // cell in the list is number 1.
            get { return VideoPanel.VideoControls.IndexOf(this) + 1; }
        }

        public void AddFileVideo(NodeViewData node)
        {
            var playList = PlayList.FromNode(node);
            // A node that yields no playlist leaves the current channel as it is.
            if (playList == null)
                return;
            // Close must run before the new fields are set, because it clears the old channel's
            // timeline under Number and resets the node, title and playlist.
            Close();
            _node = node;
            _context.PlayList = playList;
            _title = GetTitle(node);
            // The timeline is built under this cell's number so that each cell has its own
            // timeline at the mediator.
            VideoPanel.Mediator.BuildTimeLine(playList.GetTimeline(Number));
            Start();
        }

        /// <summary>
        /// Переход по шкале: шкала даёт время суток на своей базовой дате, день берётся из списка
        /// </summary>
        public void AddFileVideo(int number, DateTime time, bool needSetPosition)
        {
            if (!HasChannel)
                return;
            // Only the time of day from the timeline is used, and the day comes from the playlist.
            // For example, playlist date D and a timeline time of 14:30:00 on any base date move
            // to D 14:30:00.
            _context.PlayList.MoveTo(_context.PlayList.Date + time.TimeOfDay);
            // When no position is wanted, the chosen file plays from its beginning instead of from
            // the StartOffset it carries.
            if (!needSetPosition)
                _context.PlayList.File.StartOffset = TimeSpan.Zero;
            Start();
        }

        public DateTime CurrentTimeVideo
        {
            get
            {
                var file = _context.PlayList == null ? null : _context.PlayList.File;
                // MinValue means "no time": there is no playlist, no current file or no event on
                // the file. Otherwise the result is file start plus player position, so Start
                // 10:00:00 with Position 00:05:30 gives 10:05:30.
                return file == null || file.Event == null ? DateTime.MinValue : file.Start + Player.Position;
            }
            set
            {
                if (!HasChannel)
                    return;
                // Seeks by absolute time and restarts playback; the call is ignored when no
                // channel is loaded.
                _context.PlayList.MoveTo(value);
                Start();
            }
        }

        public void Play()
        {
            // Play only resumes a file that is open in the play state; in any other state the
            // player is left alone.
            if (_context.State is VideoPlayState)
                Player.Play();
        }

        public void Pause()
        {
            Player.Pause();
        }

        public void Stop()
        {
            Player.Stop();
        }

        /// <summary>
        /// Перечитать записи канала (архив мог пополниться) и продолжить с текущего времени
        /// </summary>
        public void RefreshEvents()
        {
            if (_node == null)
                return;
            // The time is captured first because AddFileVideo closes the player and restarts from
            // the reloaded playlist.
            var time = CurrentTimeVideo;
            AddFileVideo(_node);
            // MinValue means nothing was playing, so playback stays wherever the reloaded playlist
            // starts.
            if (time != DateTime.MinValue)
                CurrentTimeVideo = time;
        }

        public void Close()
        {
            _timer.Stop();
            Player.Close();
            // The timeline is cleared only when a channel was loaded and the cell belongs to a
            // panel; Number is read while the playlist still exists.
            if (HasChannel && VideoPanel != null)
                VideoPanel.Mediator.ClearTimeLine(Number);
            _context.PlayList = null;
            _node = null;
            _title = null;
            TitleText.Text = "";
            _context.State = new VideoNotExistsState(_context, Player, LabelInfo);
        }

        /// <summary>
        /// Unlike Close, this keeps the playlist, title and state, and it clears no timeline.
        /// </summary>
        public void Dispose()
        {
            _timer.Stop();
            Player.Close();
        }

        private void Start()
        {
            // Every start goes through a fresh buffering state, whose PlayNextFile decides what to
            // do with the playlist's current file.
            _context.State = new VideoBufferingState(_context, Player, LabelInfo);
            _context.State.PlayNextFile();
            _timer.Start();
            // An immediate tick updates the title and the reported time without waiting for the
            // first 500 ms.
            Tick();
        }

        /// <summary>
        /// Время воспроизведения — в панель времени; конец записи события — переход к следующему файлу
        /// </summary>
        private void Tick()
        {
            var time = CurrentTimeVideo;
            // Without a time only the title is shown; otherwise the time follows it after two
            // spaces as dd.MM.yyyy HH:mm:ss.
            TitleText.Text = time == DateTime.MinValue ? _title : string.Format("{0}  {1:dd.MM.yyyy HH:mm:ss}", _title, time);
            // The time is reported and the stop checked only while a file is actually playing in
            // the play state; paused or buffering cells keep the last time they reported.
            if (!(_context.State is VideoPlayState) || !IsPlaying)
                return;
            // File.Stop is the end of the event's recording; reaching it is handled the same way
            // as the player's MediaEnded.
            if (time >= _context.PlayList.File.Stop)
            {
                FileEnded();
                return;
            }
            VideoPanel.Mediator.SetTimeVideo(Number, time);
        }

        private void FileEnded()
        {
            // After one path (MediaEnded or Tick) switches to buffering, a second call is ignored
            // until the play state returns.
            if (!(_context.State is VideoPlayState))
                return;
            // The status is set before the state change, so the next state sees this file as
            // ended.
            _context.PlayList.File.Status = PlayListFileStatus.MediaEnded;
            _context.State = new VideoBufferingState(_context.State);
            _context.State.PlayNextFile();
        }

        private static string GetTitle(NodeViewData node)
        {
            var names = new List<string>();
            for (var n = node; n != null; n = n.Parent)
                names.Insert(0, n.Name);
            // Names are collected root first, and only the two topmost are kept: Site, Camera, Ch1
            // gives "Site / Camera".
            return string.Join(" / ", names.Take(2));
        }

        private void VideoControl_OnDrop(object sender, DragEventArgs e)
        {
            var nodes = e.Data.GetData(TreeTabsControl.NodesDataFormat) as List<NodeViewData>;
            if (nodes != null)
                VideoPanel.DropNodes(nodes, VideoPanel.VideoControls.IndexOf(this));
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Развернуть ячейку на всю сетку видеопанели или вернуть на место
        /// </summary>
        private void MaximizeButton_OnClick(object sender, RoutedEventArgs e)
        {
            _isMaximum = !_isMaximum;
            // When maximized, the cell spans two rows and two columns from cell 0,0 and is drawn
            // above its neighbours.
            var span = _isMaximum ? 2 : 1;
            Grid.SetRowSpan(this, span);
            Grid.SetColumnSpan(this, span);
            Panel.SetZIndex(this, _isMaximum ? 1 : 0);
            // The position is saved before SetRow and SetColumn move the cell to 0,0; if it were
            // read afterwards, the restore would return to 0,0.
            if (_isMaximum)
                _restoreCell = new[] { Grid.GetRow(this), Grid.GetColumn(this) };
            Grid.SetRow(this, _isMaximum ? 0 : _restoreCell[0]);
            Grid.SetColumn(this, _isMaximum ? 0 : _restoreCell[1]);
            // Raised after the layout change, carrying the new maximized flag.
            RaiseEvent(new MaximumSizeRoutedEventArgs(MaximumSizeChangedEvent, _isMaximum));
        }
    }
}

/*
 * A user control that holds four video cells, keyed 0 to 3 in a dictionary, and plays them
 * together through one synchronized play strategy given to the command bar. Routed events from the
 * children are handled here: maximizing a cell hides the command bar grid, and a time-sync request
 * from the command bar is applied to the players. Dropped tree nodes go either to a chosen cell or
 * to free cells picked from each cell's HasChannel flag. The numbered time and file methods take
 * 1-based cell numbers. Refresh, close and dispose are passed on to all four cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GUI.UiCore.VideoPanel.PlayStrategy;
using JALTEVIK.Controls.Utils;
using JALTEVIK.Controls.VideoControls.MediaSourcePlayer;
using JALTEVIK.ViewModels.Tree;
using GUI.Client;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Логика взаимодействия для VideoPanelControl.xaml
    /// </summary>
    public partial class VideoPanelControl : UserControl, IMainWindowControl, IVideoPanel, IDisposable
    {
        /// <summary>
        /// Keys are zero-based cell indices, filled once in the constructor and used by DropNodes
        /// and the numbered methods.
        /// </summary>
        private Dictionary<int, IVideoControl> controls = new Dictionary<int, IVideoControl>();
        private IMainWindowMediator mediator;

        public VideoPanelControl()
        {
            InitializeComponent();
            videoControl1.VideoPanel = this;
            videoControl2.VideoPanel = this;
            videoControl3.VideoPanel = this;
            videoControl4.VideoPanel = this;

            controls.Add(0, videoControl1);
            controls.Add(1, videoControl2);
            controls.Add(2, videoControl3);
            controls.Add(3, videoControl4);

            // One strategy is built over all four cells, so commands from the command bar reach
            // every player.
            IPlayStrategy strategy = new SyncPlayStrategy(controls.Values.ToList());
            commandPlayers.SetStrategy(strategy);

            // Handlers registered on the panel catch these routed events as they bubble up from
            // any cell or from the command bar, so no per-child subscription is needed.
            AddHandler(VideoControl.MaximumSizeChangedEvent, new MaximumSizeEventHandler(VideoControl_MaximumSizeEvent));
            AddHandler(CommandsControl.SynchronizeTimeEvent, new SynchronizeEventHandler(CommandsControl_SynchronizeTimeEvent));
        }

        private void VideoControl_MaximumSizeEvent(object sender, MaximumSizeRoutedEventArgs e)
        {
            CommandPlayersGrid.Visibility = e.IsMaximum ? Visibility.Collapsed : Visibility.Visible;
        }

        private void CommandsControl_SynchronizeTimeEvent(object sender, SynchronizeRoutedEventArgs e)
        {
            commandPlayers.ApplySynchronize(e.Time);
            // Marking the event handled stops it from bubbling past this panel.
            e.Handled = true;
        }

        public IMainWindowMediator Mediator
        {
            get
            {
                return mediator;
            }
            set
            {
                mediator = value;
            }
        }

        /// <summary>
        /// Here cellNumber is a zero-based key, and -1 means no target cell. When a cell is given,
        /// only the first node is used. A value above 3 makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public void DropNodes(List<NodeViewData> nodes, int cellNumber = -1)
        {
            if (nodes == null)
                return;
            //Если передана ячейка, куда отбросили файл, то регистрируем этот файл только для этой ситыы.
            if (cellNumber > -1 && nodes.Count > 0)
            {
                controls[cellNumber].AddFileVideo(nodes[0]);
                return;
            }
            // The occupancy flags and the node count decide which cell index gets each node, and
            // free[i] is read once for every node.
            var free = DropCellQueue.GetCells(controls.Values.Select(c => c.HasChannel).ToList(), nodes.Count);

            for (var i = 0; i < nodes.Count; i++)
            {
                controls[free[i]].AddFileVideo(nodes[i]);
            }
        }

        public List<IVideoControl> VideoControls { get { return controls.Values.ToList(); } }

        /// <summary>
        /// The number is 1-based, so 1 maps to key 0 and 4 to key 3. A 0 is also mapped to key 0,
        /// while 5 or a negative value throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetTimeVideo(int number, DateTime time)
        {
            if (number == 0)
                number = 1;
            number--;

            if (controls.ContainsKey(number))
            {
                controls[number].CurrentTimeVideo = time;
            }
            else
                throw new ArgumentOutOfRangeException("number");
        }

        /// <summary>
        /// This uses the same 1-based mapping and range check as SetTimeVideo.
        /// </summary>
        public void AddFileVideo(int number, DateTime time, bool needSetPosition = false)
        {
            if (number == 0)
                number = 1;
            number--;

            if (controls.ContainsKey(number))
            {
                // Receives the caller's 1-based number back, as every other path does.
                controls[number].AddFileVideo(number + 1, time, needSetPosition);
            }
            else
                throw new ArgumentOutOfRangeException("number");
        }

        public void RefreshEvents()
        {
            videoControl1.RefreshEvents();
            videoControl2.RefreshEvents();
            videoControl3.RefreshEvents();
            videoControl4.RefreshEvents();
        }

        public void CloseAllRequest()
        {
            videoControl1.Close();
            videoControl2.Close();
            videoControl3.Close();
            videoControl4.Close();
        }

        public void Dispose()
        {
            videoControl1.Dispose();
            videoControl2.Dispose();
            videoControl3.Dispose();
            videoControl4.Dispose();
        }
    }
}

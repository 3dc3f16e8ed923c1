/*
 * Implements the player's archive navigation panel: a tree of archived records whose selected or
 * checked nodes are sent to the video cells or exported. Initialize must run first, because every
 * handler reads the view model it creates, and the owner must set Mediator before the user acts,
 * since the handlers call it without a null check. Playing, double-clicking and dragging all end
 * in a node list for Mediator.DropNodes. The two export buttons ask for a target folder and then
 * pass either an interval request or a per-event fragment request to Mediator.Export. The
 * IMainWindowControl members are left empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GUI.Client.Modules.ArchiveSystemTime.Data;
using GUI.UiCore;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Controls.Filter;
using JALTEVIK.Controls.Resources;
using JALTEVIK.Controls.TabControl.TabCommandControls;
using JALTEVIK.Controls.Utils;
using JALTEVIK.ViewModels.Tree;
using WinForms = System.Windows.Forms;

namespace JALTEVIK.Controls.Tab
{
    /// <summary>
    /// Панель навигации плеера: дерево архива, просмотр и выгрузка отмеченных записей
    /// </summary>
    public partial class TreeTabsControl : IMainWindowControl
    {
        /// <summary>
        /// Формат данных перетаскивания: список узлов дерева
        /// </summary>
        public const string NodesDataFormat = "JALTEVIK.NodeViewDataList";

        /// <summary>
        /// Holds the tree view model, which stays null until Initialize runs.
        /// </summary>
        private LocalArchiveTreeViewModel _viewModel;
        /// <summary>
        /// Holds the tree-relative point of the last left-button press, against which MouseMove
        /// measures the drag distance.
        /// </summary>
        private Point _dragStart;

        public TreeTabsControl()
        {
            InitializeComponent();
        }

        public IMainWindowMediator Mediator { get; set; }

        /// <summary>
        /// Загрузить дерево архива
        /// </summary>
        /// <param name="location">где искать записи (локальный архив)</param>
        /// <param name="includeRemovedDevices">показывать удалённые устройства</param>
        public void Initialize(FindFileLocation location, bool includeRemovedDevices)
        {
            // IncludeRemovedDevices is set in the initializer, before Load runs, so the flag
            // applies to the tree being loaded.
            _viewModel = new LocalArchiveTreeViewModel(IoCService.IoCService.Instance.Get<ISystemPerimeter>(),
                IoCService.IoCService.Instance.Get<IArchiveController>())
            {
                IncludeRemovedDevices = includeRemovedDevices
            };
            DataContext = _viewModel;
            _viewModel.Load();
        }

        private void Play_OnClick(object sender, RoutedEventArgs e)
        {
            // Gets the checked nodes; with none checked, nothing is sent to the mediator.
            var nodes = _viewModel.GetSelectedNodes();
            if (nodes.Count > 0)
                Mediator.DropNodes(nodes);
        }

        private void ArchiveTree_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var node = ArchiveTree.SelectedItem as NodeViewData;
            // Device nodes are never sent; any other node goes alone with the default cell of -1,
            // so the mediator picks the cell.
            if (node != null && !(node.NodeData is DeviceNodeData))
                Mediator.DropNodes(new List<NodeViewData> { node });
        }

        private void ArchiveTree_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The preview event runs before the tree handles the click, so the start point is
            // recorded even when the click changes the selection.
            _dragStart = e.GetPosition(ArchiveTree);
        }

        /// <summary>
        /// Перетаскивание в ячейку: отмеченные узлы, если выделенный узел отмечен, иначе выделенный
        /// </summary>
        private void ArchiveTree_OnMouseMove(object sender, MouseEventArgs e)
        {
            var node = ArchiveTree.SelectedItem as NodeViewData;
            var offset = e.GetPosition(ArchiveTree) - _dragStart;
            // Starts a drag only while the left button is down on a selected non-device node that
            // has moved at least the system drag distance on one axis. With a minimum of 4 pixels,
            // a move of (3, 2) returns here, while (5, 0) starts the drag.
            if (e.LeftButton != MouseButtonState.Pressed || node == null || node.NodeData is DeviceNodeData
                || (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance))
                return;
            // Dragging a checked node carries the whole checked set; dragging an unchecked node
            // carries only that node.
            var nodes = node.IsChecked == true ? _viewModel.GetSelectedNodes() : new List<NodeViewData> { node };
            // Wraps the list under NodesDataFormat so that a drop target can read it back by that
            // key; WPF's DoDragDrop blocks until the drop ends.
            DragDrop.DoDragDrop(ArchiveTree, new DataObject(NodesDataFormat, nodes), DragDropEffects.Copy);
        }

        private void ExportInterval_OnClick(object sender, RoutedEventArgs e)
        {
            var nodes = _viewModel.GetSelectedNodes();
            var path = AskExportPath(nodes);
            if (path == null) return;
            Mediator.Export(new DownloadArhiveInfo
            {
                Nodes = nodes,
                Start = _viewModel.ExportStart,
                End = _viewModel.ExportEnd,
                Path = path,
                IsAvi = _viewModel.IsAvi
            });
        }

        /// <summary>
        /// Фрагменты — периоды записей выбранных узлов
        /// </summary>
        private void ExportFragments_OnClick(object sender, RoutedEventArgs e)
        {
            var nodes = _viewModel.GetSelectedNodes();
            var path = AskExportPath(nodes);
            if (path == null) return;
            // Each node is flattened to its playable records, and events are deduplicated by Id,
            // keeping the first. Two checked nodes sharing event 7 therefore give one fragment. An
            // event that is still open (EndTime null) ends at the current time.
            var fragments = nodes.SelectMany(Records).Select(r => r.Event).GroupBy(ev => ev.Id).Select(g => g.First())
                .Select(ev => new PackFragment
                {
                    ChannelId = ev.ChannelId,
                    Start = ev.StartTime,
                    End = ev.EndTime ?? DateTime.Now
                }).ToList();
            // The channel list is built from the fragments' distinct channel ids, and IsAvi
            // selects Avi or Rva.
            Mediator.Export(new DownloadArhiveInfoByFragment
            {
                IdChannels = fragments.Select(f => f.ChannelId).Distinct().ToList(),
                Mode = _viewModel.IsAvi ? ExportArchiveMode.Avi : ExportArchiveMode.Rva,
                Fragments = fragments,
                Path = path
            });
        }

        private static IEnumerable<INodeDataPlay> Records(NodeViewData node)
        {
            var record = node.NodeData as INodeDataPlay;
            // A node that holds a playable record yields only that record, and its children are
            // not visited; other nodes recurse into their children, and a leaf with no record
            // yields nothing.
            return record != null ? new[] { record } : node.Children.SelectMany(Records);
        }

        private static string AskExportPath(List<NodeViewData> nodes)
        {
            // With an empty selection, a message is shown and null is returned, which the callers
            // treat the same as a cancelled dialog.
            if (nodes.Count == 0)
            {
                MessageBox.Show(UiCoreResource.ExportNothingSelected);
                return null;
            }
            // The dialog is disposed after use, and a path is returned only when the user confirms
            // with OK.
            using (var dialog = new WinForms.FolderBrowserDialog { Description = UiCoreResource.ExportFolderDescription })
                return dialog.ShowDialog() == WinForms.DialogResult.OK ? dialog.SelectedPath : null;
        }

        #region IMainWindowControl: дерево не принимает записи и время ячеек

        /// <summary>
        /// The tree only sends nodes and times, so it ignores the calls that the mediator routes to
        /// panels.
        /// </summary>
        public void DropNodes(List<NodeViewData> nodes, int cellNumber = -1)
        {
        }

        public void SetTimeVideo(int number, DateTime time)
        {
        }

        public void AddFileVideo(int number, DateTime time, bool needSetPosition = false)
        {
        }

        #endregion
    }
}

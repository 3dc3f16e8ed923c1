/*
 * Code-behind for a WPF device tree view that does four things: it expands all tree-list nodes
 * shortly after devices are added, allows dragging a tree-list row only when it is not blocked,
 * adjusts node filtering so children that match stay visible under a parent that does not, and
 * starts a WPF drag-drop of the selected device or channel from a second tree control. The
 * data-context handler moves the collection subscription to the new view model's collection. Mouse
 * down sets a flag that mouse move reads and mouse up clears. Before each DoDragDrop, the dragged
 * object is also put on a shared mediator.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using DevExpress.Xpf.Grid.TreeList;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;
using JALTEVIK.Entities.DeviceOriented;
using GalaSoft.MvvmLight.Threading;

namespace SelleNix.Views
{
    public partial class SurveillanceDeviceTreeView
    {
        /// <summary>
        /// Kept so the CollectionChanged handler can be detached from the previous view model's
        /// collection when the DataContext changes.
        /// </summary>
        private DeviceTreeViewModel _deviceTreeViewModel;
        /// <summary>
        /// Set on left-button down and cleared on left-button up; mouse move starts a drag only
        /// while this is true and the left button is held.
        /// </summary>
        private bool _isDragStarted;

        public SurveillanceDeviceTreeView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // The handler is detached first so a replaced view model's collection stops triggering
            // expansions here. It is only attached or detached when DeviceCollection is an
            // ObservableCollection<IDeviceViewModel>.
            if (_deviceTreeViewModel != null)
            {
                var oldCollection = _deviceTreeViewModel.DeviceCollection as ObservableCollection<IDeviceViewModel>;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= OnDeviceCollectionChanged;
                }
            }
            _deviceTreeViewModel = DataContext as DeviceTreeViewModel;

            if (_deviceTreeViewModel == null) return;

            var collection = _deviceTreeViewModel.DeviceCollection as ObservableCollection<IDeviceViewModel>;
            if (collection != null)
            {
                collection.CollectionChanged += OnDeviceCollectionChanged;
            }
        }

        private void OnDeviceCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Only additions trigger expansion; removals, moves, replacements and resets are
            // ignored.
            if (notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Add) return;

            // One-shot 500 ms timer. Elapsed runs off the UI thread, so ExpandAllNodes is
            // marshalled through DispatcherHelper. Each Add event creates its own timer, so three
            // separate additions schedule three expansions.
            var timer = new Timer(500) { AutoReset = false };
            timer.Elapsed += (o, args) => DispatcherHelper.CheckBeginInvokeOnUI(SurveillanceTreeListViewControl.ExpandAllNodes);
            timer.Start();
        }

        private void TreeListDragDropManager_OnStartDrag(object sender, TreeListStartDragEventArgs e)
        {

            // Only the first dragged row decides. Content that is neither a device nor a channel,
            // or a row that is not a TreeListNode, cannot be dragged.
            var treeListNode = e.Manager.DraggingRows[0] as TreeListNode;
            if (treeListNode != null)
            {
                var deviceViewModel = treeListNode.Content as IDeviceViewModel;
                if (deviceViewModel != null)
                {
                    e.CanDrag = (deviceViewModel.Status != DeviceStatuses.Blocked);
                    return;
                }

                var channelViewModel = treeListNode.Content as IChannelViewModel;
                if (channelViewModel != null)
                {
                    e.CanDrag = (channelViewModel.Status != ChannelStatuses.Blocked);
                    return;
                }
                e.CanDrag = false;
            }
            else
            {
                e.CanDrag = false;
            }
        }

        private void SurveillanceTreeListViewControl_CustomNodeFilter(object sender, TreeListNodeFilterEventArgs e)
        {
            // With no filter criteria, visibility is left to the grid. If the search control has a
            // non-empty search string, the node's ancestors are expanded so search hits are shown.
            var criteria = ((TreeListView)sender).DataControl.FilterCriteria;
            if (criteria == null)
            {
                if (((TreeListView)sender).SearchControl != null && !string.IsNullOrEmpty(((TreeListView)sender).SearchString))
                {
                    MakeNodeVisible(e.Node);
                }
                return;
            }
            // A root node is shown and expanded when any direct child fits the criteria, even if
            // the root itself does not; grandchildren are not checked.
            if (e.Node.ParentNode == null && e.Node.Nodes.Any(x => CheckIsNodeFitted(x, criteria)))
            {
                e.Node.IsExpanded = true;
                e.Visible = true;
                e.Handled = true;
                return;
            }
            if (e.Node.ParentNode != null)
            {
                // A fitting child is forced visible when its parent does not fit and the parent is
                // marked IsFiltered, so it is not hidden along with that parent.
                if (!CheckIsNodeFitted(e.Node.ParentNode, criteria) && CheckIsNodeFitted(e.Node, criteria) && e.Node.ParentNode.IsFiltered)
                {
                    e.Visible = true;
                    e.Handled = true;
                }
            }
        }

        private bool CheckIsNodeFitted(TreeListNode node, DevExpress.Data.Filtering.CriteriaOperator criteria)
        {
            // A new evaluator is built from the content's runtime property descriptors on every
            // call.
            var evaluator = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(System.ComponentModel.TypeDescriptor.GetProperties(node.Content.GetType()), criteria, false);
            return evaluator.Fit(node.Content);
        }

        public void MakeNodeVisible(TreeListNode node)
        {
            // Recurses upward, expanding every ancestor; the passed node's own expansion is left
            // unchanged.
            if (node.ParentNode == null) return;
            node.ParentNode.IsExpanded = true;
            MakeNodeVisible(node.ParentNode);
        }

        private void Device_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragStarted && e.LeftButton == MouseButtonState.Pressed)
            {
                // What gets dragged is the device tree control's selected item, not the item under
                // the cursor. The mediator is set before DoDragDrop, which blocks until the drop
                // completes.
                var device = SurveillanceDeviceTreeViewControl.SelectedItem as IDeviceViewModel;
                if (device != null)
                {
                    SurveillanceView.DragDropMediator.Instance.DragData = device;
                    System.Windows.DragDrop.DoDragDrop(this, device, DragDropEffects.Copy);
                }
                var channel = SurveillanceDeviceTreeViewControl.SelectedItem as IChannelViewModel;
                if (channel != null)
                {
                    SurveillanceView.DragDropMediator.Instance.DragData = channel;
                    System.Windows.DragDrop.DoDragDrop(this, channel, DragDropEffects.Copy);
                }
            }
        }

        private void Device_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isDragStarted = false;
        }

        private void Device_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isDragStarted = true;
            // Calling the move handler right away lets a press start a drag without waiting for
            // pointer movement.
            Device_OnMouseMove(sender, e);
        }
    }
}

/*
 * Hosts the alarm window's surveillance grid beside a device-tree panel that the user can dock to
 * the left or right. The view attaches to whichever ISurveillanceViewModel is its DataContext and
 * rewires its property-change, confirmation and collapse-request handlers each time the
 * DataContext changes. A change of the current grid is raised again as the bubbling GridChanged
 * routed event. Expand, collapse and close events from cell controls act on the first
 * SurveillanceCellsPanel found in the list box. _expandedCell and _beforeExpand record which cell
 * is enlarged and which stream it showed, so that collapsing restores that stream. Dragging a cell
 * goes through the shared DragDropMediator, where the drop target leaves itself and any cell it
 * hands back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;
using SelleNix.Controls.SurveillanceCellControl;
using SelleNix.Views.Dialogs;
using VideoCellLayoutControl;
using DragDropMediator = SelleNix.Views.SurveillanceView.DragDropMediator;

namespace SelleNix.Views.AlarmWindow
{
    /// <summary>
    /// Interaction logic for AlarmWindowSurveillanceView.xaml
    /// </summary>
    public partial class AlarmWindowSurveillanceView : UserControl
    {
        /// <summary>
        /// Bubbling event, raised whenever the view model's CurrentSurveillanceGrid changes.
        /// </summary>
        public static readonly RoutedEvent GridChangedEvent = EventManager.RegisterRoutedEvent(
            "GridChanged", RoutingStrategy.Bubble, typeof(EventHandler), typeof(AlarmWindowSurveillanceView));

        /// <summary>
        /// The CLR wrapper stores handlers on the routed event, so they also run when GridChanged
        /// bubbles up from this element.
        /// </summary>
        public event EventHandler GridChanged
        {
            add { AddHandler(GridChangedEvent, value); }
            remove { RemoveHandler(GridChangedEvent, value); }
        }

        /// <summary>
        /// Defaults to false. Changes go through the callback, which shows or collapses
        /// DeviceTreePanel.
        /// </summary>
        public static readonly DependencyProperty IsDeviceTreeVisibleProperty = DependencyProperty.Register("IsDeviceTreeVisible", typeof(Boolean), typeof(AlarmWindowSurveillanceView), new PropertyMetadata(false, IsDeviceTreeVisiblePropertyChangedCallback));
        
        private int _dragSourcePosition;
        /// <summary>
        /// Stream type the enlarged cell showed before it was expanded. It only has meaning while
        /// _expandedCell is not null.
        /// </summary>
        private StreamTypes _beforeExpand;
        /// <summary>
        /// Cell currently shown enlarged in the panel, or null when no cell is expanded.
        /// </summary>
        private SurveillanceCellControl _expandedCell = null;
        /// <summary>
        /// DoDragDrop blocks until the drop ends, so this flag makes any further drag-start events
        /// raised meanwhile return at once.
        /// </summary>
        private bool _dragDropStarted;

        public AlarmWindowSurveillanceView()
        {
            InitializeComponent();

            #region self-dock

            // Writes the panel directly, which matches the false default of IsDeviceTreeVisible
            // but does not set that property.
            DeviceTreePanelVisibility = Visibility.Collapsed;
            #endregion

            DataContextChanged += SurveillanceView_DataContextChanged;
        }

        /// <summary>
        /// Handles a collapse that the view model asks for. It does nothing when no cell is
        /// expanded or no cells panel exists yet. Otherwise it restores the stream saved at expand
        /// time and clears _expandedCell.
        /// </summary>
        private void ViewModelOnCellCollapseRequested(object sender, EventArgs eventArgs)
        {
            if (_expandedCell == null) return;
            var panels = SurveillanceGridListBox.FindVisualChildren<SurveillanceCellsPanel>();
            var panel = panels.FirstOrDefault();
            if (panel == null)
            {
                return;
            }
            panel.CollapseChild();
            _expandedCell.SurveillanceCellViewModel.SelectStream(_beforeExpand);
            _expandedCell = null;
        }

        public bool IsDeviceTreeVisible
        {
            get { return (bool)GetValue(IsDeviceTreeVisibleProperty); }
            set {  SetValue(IsDeviceTreeVisibleProperty, value); }
        }

        /// <summary>
        /// Runs only on a real value change, so setting the same value twice leaves a panel
        /// visibility written elsewhere untouched.
        /// </summary>
        private static void IsDeviceTreeVisiblePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            AlarmWindowSurveillanceView view = dependencyObject as AlarmWindowSurveillanceView;
            if (view == null)
                  return;


            if ((bool)eventArgs.NewValue)
            {
                view.DeviceTreePanel.Visibility = Visibility.Visible;
            }
            else
            {
                view.DeviceTreePanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Detaching from the old view model first stops it from calling into this view. The new
        /// one is wired only when it implements INotifyPropertyChanged; otherwise none of the three
        /// handlers is attached.
        /// </summary>
        void SurveillanceView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var old = e.OldValue as ISurveillanceViewModel;
            if (old != null)
            {
                old.PropertyChanged -= ViewModelOnPropertyChanged;
                old.ConfirmationRequest -= SurveillanceViewModel_DeleteRequest;
                old.CellCollapseRequested -= ViewModelOnCellCollapseRequested;
            }
            var ipropChanged = this.SurveillanceViewModel as INotifyPropertyChanged;
            if (ipropChanged != null)
            {
                ipropChanged.PropertyChanged += ViewModelOnPropertyChanged;
                SurveillanceViewModel.ConfirmationRequest += SurveillanceViewModel_DeleteRequest;
                SurveillanceViewModel.CellCollapseRequested += ViewModelOnCellCollapseRequested;
            }
        }

        /// <summary>
        /// Shows a modal question dialog owned by the main window. Because ShowDialog blocks, the
        /// view model that raised the request can read AcceptAction as soon as the event returns.
        /// DialogResult is a nullable bool, so it is null when the dialog closes without setting a
        /// result.
        /// </summary>
        private void SurveillanceViewModel_DeleteRequest(object sender, ConformationRequestEventArgs e)
        {
            QuestionDialogView view = new QuestionDialogView(e.Message, e.Title, e.ConfirmBtnText, e.CancelBtnText, e.MiddleStateBtn) { Owner = Application.Current.MainWindow };
            view.ShowDialog();
            e.AcceptAction = view.DialogResult;
        }


        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentSurveillanceGrid":
                    // The event starts at this view and bubbles up, so parent elements learn that
                    // the view model switched grids.
                    RaiseEvent(new RoutedEventArgs(GridChangedEvent, this));
                    SurveillanceCellsPanel panel;
                    if (GetSurveillanceCellsPanel(out panel)) return;
                    break;
            }
        }

     
        /// <summary>
        /// Gets the surveillance view model.
        /// </summary>
        /// <value>The surveillance view model.</value>
        public ISurveillanceViewModel SurveillanceViewModel
        {
            // Reads the same DataContext cast as ViewModel below; it is null when the DataContext
            // is not an ISurveillanceViewModel.
            get { return DataContext as ISurveillanceViewModel; }
        }

        /// <summary>
        /// With center, top and bottom guides hidden, the tree panel can be dropped only at the
        /// sides, which matches the two dock buttons.
        /// </summary>
        private void LayoutManager_OnShowingDockHints(object sender, DevExpress.Xpf.Docking.Base.ShowingDockHintsEventArgs e)
        {
            e.Hide(DockGuide.Center);
            e.Hide(DockGuide.Bottom);
            e.Hide(DockGuide.Top);
        }

        private void DockLeft_OnClick(object sender, RoutedEventArgs e)
        {
            LayoutManager.DockController.Dock(DeviceTreePanel, MainLayoutGroup, DevExpress.Xpf.Layout.Core.DockType.Left);
        }

        private void DockRight_OnClick(object sender, RoutedEventArgs e)
        {
            LayoutManager.DockController.Dock(DeviceTreePanel, MainLayoutGroup, DevExpress.Xpf.Layout.Core.DockType.Right);
        }

        /// <summary>
        /// The bool is true when no SurveillanceCellsPanel is found (panel is null) and false when
        /// one is, so a true result means the panel is missing.
        /// </summary>
        private bool GetSurveillanceCellsPanel(out SurveillanceCellsPanel panel)
        {
            var panels = SurveillanceGridListBox.FindVisualChildren<SurveillanceCellsPanel>();
            panel = panels.FirstOrDefault();
            if (panel == null)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Gets the surveillance view model.
        /// </summary>
        /// <value>The surveillance view model.</value>
        public ISurveillanceViewModel ViewModel
        {
            get { return DataContext as ISurveillanceViewModel; }
        }

        /// <summary>
        /// Gets or sets the drag data.
        /// </summary>
        /// <value>The drag data.</value>
        public ISurveillanceCellViewModel DragData { get; set; }

        private void SurveillanceGridListBox_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Reads and writes DeviceTreePanel directly, bypassing IsDeviceTreeVisible, so the two can
        /// report different states.
        /// </summary>
        public Visibility DeviceTreePanelVisibility
        {
            get
            {
                return DeviceTreePanel.Visibility;
            }
            set
            {
                DeviceTreePanel.Visibility = value;
            }
        }

        /// <summary>
        /// The clicked item's MediaSourceContainer names a stream type. The selected cell switches
        /// to it only if it differs, and the selected source is then marked checked. The selected
        /// cell is dereferenced without a check, so one must be selected whenever the item carries
        /// a container.
        /// </summary>
        private void StreamMenuItem_OnMouseDown(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as MenuItem;
            if (menuItem == null) return;
            var cell = menuItem.DataContext as MediaSourceContainer;
            var context = SurveillanceViewModel.SelectedSurveillanceCellViewModel;
            if (cell != null)
            {
                var streamType = cell.Stream.StreamType;
                if (context.SelectedMediaSource.Stream.StreamType != streamType)
                {
                    context.SelectStream(streamType);
                }
                if (!context.SelectedMediaSource.IsChecked)
                {
                    context.SelectedMediaSource.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Enlarges the sender's cell using its GridPosition as the child index and switches it to
        /// FirstStream. For example, a cell at position 3 calls ExpandChild(3), its current stream
        /// is kept in _beforeExpand, and a later collapse selects that stream again.
        /// </summary>
        private void SurveillanceCellControl_OnExpand(object sender, EventArgs e)
        {
            var panel = GetSurveillanceCellsPanel();
            if (panel == null)
            {
                return;
            }

            var control = sender as SurveillanceCellControl;
            if (control == null)
            {
                return;
            }

            var position = control.SurveillanceCellViewModel.SurveillanceCellModel.GridPosition;
            panel.ExpandChild((int)position);

            // This must be read before SelectStream runs; afterwards it would always record
            // FirstStream.
            _beforeExpand = control.SurveillanceCellViewModel.SelectedMediaSource.Stream.StreamType;
            control.SurveillanceCellViewModel.SelectStream(StreamTypes.FirstStream);

            _expandedCell = control;
        }

        /// <summary>
        /// Restores _beforeExpand on the sender cell, which assumes the sender is the cell that was
        /// expanded.
        /// </summary>
        private void SurveillanceCellControl_OnCollapse(object sender, EventArgs e)
        {
            var panels = SurveillanceGridListBox.FindVisualChildren<SurveillanceCellsPanel>();
            var panel = panels.FirstOrDefault();
            if (panel == null)
            {
                return;
            }
            var control = sender as SurveillanceCellControl;
            if (control == null)
            {
                return;
            }

            panel.CollapseChild();
            control.SurveillanceCellViewModel.SelectStream(_beforeExpand);

            _expandedCell = null;
        }

        /// <summary>
        /// Any expanded cell is collapsed before the sender closes. The saved stream is restored
        /// only when the expanded cell is not the one being closed, because the closing cell would
        /// not use it.
        /// </summary>
        private void SurveillanceCellControl_OnClose(object sender, EventArgs e)
        {
            var panel = GetSurveillanceCellsPanel();
            if (panel == null)
            {
                return;
            }

            if (_expandedCell != null)
            {
                panel.CollapseChild();
                if (_expandedCell != sender) _expandedCell.SurveillanceCellViewModel.SelectStream(_beforeExpand);
                _expandedCell = null;
            }

            var control = sender as SurveillanceCellControl;
            if (control != null) SurveillanceViewModel.CloseCell(control.SurveillanceCellViewModel, true);
        }

        /// <summary>
        /// Returns the first cells panel inside the list box's visual tree, or null when none has
        /// been created.
        /// </summary>
        private SurveillanceCellsPanel GetSurveillanceCellsPanel()
        {
            var panels = SurveillanceGridListBox.FindVisualChildren<SurveillanceCellsPanel>();
            return panels.FirstOrDefault();
        }

        private void ContextMenu_OnOpened(object sender, RoutedEventArgs e)
        {
        }

        private void DocumentPanel_OnMouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Casts to the concrete SurveillanceViewModel rather than the interface, so this does
        /// nothing for any other implementation or when no cell is selected.
        /// </summary>
        private void SetSelectedCellAspectRatio(bool keepAspectRatio)
        {
            var viewModel = DataContext as SurveillanceViewModel;
            if (viewModel != null && viewModel.SelectedSurveillanceCellViewModel != null)
            {
                viewModel.SelectedSurveillanceCellViewModel.KeepAspectRatio = keepAspectRatio;
            }
        }



        private void MenuItem_OnOriginalAspectRatioClick(object sender, RoutedEventArgs e)
        {
            SetSelectedCellAspectRatio(true);
        }

        private void MenuItem_OnStretchAspectRatioClick(object sender, RoutedEventArgs e)
        {
            SetSelectedCellAspectRatio(false);
        }

        /// <summary>
        /// Any mouse button makes the clicked cell the selected one. A right click also opens the
        /// list box context menu with the view model as its DataContext, so its bindings and the
        /// stream handler act on that selection.
        /// </summary>
        private void SurveiilcanceCell_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var surveillanceCellControl = sender as SurveillanceCellControl;
            if (surveillanceCellControl != null)
            {
                var surveillanceCell = surveillanceCellControl.DataContext as ISurveillanceCellViewModel;
                ViewModel.SelectedSurveillanceCellViewModel = surveillanceCell;

                if (e.ChangedButton == MouseButton.Right)
                {
                    SurveillanceGridListBoxContextMenu.DataContext = ViewModel;
                    SurveillanceGridListBoxContextMenu.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Starts a move drag of the sender cell through the shared mediator. DropTarget is cleared
        /// first so that a target left over from an earlier drag cannot be mistaken for this one's.
        /// </summary>
        private void SurveillanceCellControl_OnDragDropStart(object sender, EventArgs e)
        {
            if (_dragDropStarted)
            {
                return;
            }
            var surveillanceCellControl = sender as SurveillanceCellControl;
            if (surveillanceCellControl != null)
            {
                DragDropMediator.Instance.DragData = surveillanceCellControl.SurveillanceCellViewModel;
                DragDropMediator.Instance.DropTarget = null;
                _dragDropStarted = true;
                // The position is captured before the drag because a cell handed back after the
                // drop takes over this slot.
                var currentPostion = surveillanceCellControl.SurveillanceCellViewModel.SurveillanceCellModel.GridPosition;
                DragDropEffects dropEffect = System.Windows.DragDrop.DoDragDrop(this,
                                         surveillanceCellControl.SurveillanceCellViewModel,
                                     DragDropEffects.Move);
                // None means cancelled or refused, and the grid stays unchanged. Otherwise the
                // dragged cell, which went on to the target's grid with its video and recording,
                // leaves this one, and the cell the target left in FeedbackData takes the dragged
                // cell's old position.
                if (dropEffect != DragDropEffects.None)
                {
                    // Dropping onto this same view model leaves the dragged cell open here. Only a
                    // different target closes it, with false as the second argument, unlike the
                    // true passed on close.
                    if (DragDropMediator.Instance.DropTarget != ViewModel)
                        ViewModel.CloseCell(surveillanceCellControl.SurveillanceCellViewModel, false);

                    // For example, dragging the cell at position 2 onto a slot held by cell X
                    // returns X here, where it gets GridPosition 2 and is added to this grid.
                    var cell = DragDropMediator.Instance.FeedbackData as SurveillanceCellViewModel;
                    if (cell != null)
                    {
                        cell.SurveillanceCellModel.GridPosition = currentPostion;
                        ViewModel.AddSurveillanceCell(cell);
                    }
                }
                // Cleared only after DoDragDrop has returned, which lets the next drag start
                // again.
                _dragDropStarted = false;
            }
        }
    }
}

/*
 * Code-behind for a WPF view that shows a grid of video cells next to a dockable device tree, and
 * that reacts to the view model set as its DataContext. That model's grid changes become a
 * bubbling routed event, its confirmation requests become a modal question dialog, and its
 * collapse requests collapse the expanded cell. Cells reach the grid by double-clicking devices or
 * channels in the tree, or by drag and drop, which ends in OnDrop(int): it closes whatever holds
 * the target position and adds the new or moved cells. Expanding a cell records its previous
 * stream type in fields that the collapse paths later read back, so the stream they restore comes
 * from the most recent expand. Cell drags carry their data through the shared DragDropMediator
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Layout.Core;
using JALTEVIK.Entities.DeviceOriented;
using NLog;
using JALTEVIK;
using JALTEVIK.BusinessLogic;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;
using SelleNix.Controls.SurveillanceCellControl;
using SelleNix.Views.Dialogs;
using MessageBox = System.Windows.MessageBox;


namespace SelleNix.Views
{
	/// <summary>
	/// Interaction logic for SurveillanceView.xaml
	/// </summary>
	public partial class SurveillanceView
	{
		/// <summary>
		/// Used by AddChannelCell to record unexpected failures when channels are added to the
		/// grid.
		/// </summary>
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Remember type of stream on expanded/collapsed cell
		/// </summary>
		private StreamTypes _beforeExpand;
		/// <summary>
		/// Set together with _beforeExpand, and only when the expanded cell has a selected media
		/// source. A collapse requested by the view model restores the stream on this cell.
		/// </summary>
		private ISurveillanceCellViewModel _expandedCell;
		/// <summary>
		/// One shared instance carries the dragged object between the WPF drop path and the cell
		/// controls, whose events use Windows Forms DragEventArgs. DragData is set when a cell drag
		/// starts. FeedbackData and DropTarget (the view model of the grid the cell went to) go from
		/// the drop back to the drag source.
		/// </summary>
		public class DragDropMediator
		{
			/// <summary>
			/// Created on the first read of Instance and then kept in this static field, so every
			/// view in the process shares one mediator.
			/// </summary>
			private static DragDropMediator _instance;
			public static DragDropMediator Instance
			{
				get	{ return _instance ?? (_instance = new DragDropMediator()); }
			}
			/// <summary>
			/// Protected, so callers outside a subclass get the object only through Instance.
			/// </summary>
			protected DragDropMediator()
			{
			}
			public object DragData { get; set; }
			public object FeedbackData { get; set; }
			public object DropTarget { get; set; }
		}
		/// <summary>
		/// Raised with this view as the source whenever the view model reports a new
		/// CurrentSurveillanceGrid. The event bubbles, so any ancestor element can handle it.
		/// </summary>
		public event EventHandler GridChanged
		{ add { AddHandler(GridChangedEvent, value); } remove { RemoveHandler(GridChangedEvent, value); } }
		public static readonly RoutedEvent GridChangedEvent = EventManager.RegisterRoutedEvent("GridChanged",
			RoutingStrategy.Bubble, typeof(EventHandler), typeof(SurveillanceView));
		/// <summary>
		/// Defaults to false. The callback maps each change of value onto
		/// DeviceTreePanel.Visibility.
		/// </summary>
		public static readonly DependencyProperty IsDeviceTreeVisibleProperty =
			DependencyProperty.Register("IsDeviceTreeVisible", typeof(Boolean), typeof(SurveillanceView),
			new PropertyMetadata(false, IsDeviceTreeVisiblePropertyChangedCallback));

		public SurveillanceView()
		{
			InitializeComponent();
			// The callback runs only on a change of value, so the default of false never triggers
			// it; the panel is collapsed here to match that default.
			DeviceTreePanelVisibility = Visibility.Collapsed;
			DataContextChanged += SurveillanceView_DataContextChanged;
		}		
		/// <summary>
		/// Setting DeviceTreePanelVisibility directly changes the panel without updating this
		/// property.
		/// </summary>
		public bool IsDeviceTreeVisible
		{
			get { return (bool)GetValue(IsDeviceTreeVisibleProperty); }
			set { SetValue(IsDeviceTreeVisibleProperty, value); }
		}
		private static void IsDeviceTreeVisiblePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
		{
			var view = dependencyObject as SurveillanceView;
			if (view == null) return;
			if ((Boolean)eventArgs.NewValue)
			{
				view.DeviceTreePanel.Visibility = Visibility.Visible;
			}
			else
			{
				view.DeviceTreePanel.Visibility = Visibility.Collapsed;
			}
		}
		/// <summary>
		/// Null when the DataContext is not an ISurveillanceViewModel. The handlers below use it
		/// directly, so they assume the view model has been set.
		/// </summary>
		public ISurveillanceViewModel ViewModel
		{
			get { return DataContext as ISurveillanceViewModel; }
		}
		public Visibility DeviceTreePanelVisibility
		{
			get { return DeviceTreePanel.Visibility; }
			set { DeviceTreePanel.Visibility = value; }
		}
		private void SurveillanceView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The old model, replaced by a new one or by null, is let go, so its events reach this view no more.
			var old = e.OldValue as ISurveillanceViewModel;
			if (old != null)
			{
				old.PropertyChanged -= ViewModelOnPropertyChanged;
				old.ConfirmationRequest -= SurveillanceViewModel_DeleteRequest;
				old.CellCollapseRequested -= ViewModelOnCellCollapseRequested;
			}
			// New handlers are attached only when the model also implements
			// INotifyPropertyChanged, and then all three events are wired together.
			var vm = ViewModel as INotifyPropertyChanged;
			if (vm != null)
			{
				vm.PropertyChanged += ViewModelOnPropertyChanged;
				ViewModel.ConfirmationRequest += SurveillanceViewModel_DeleteRequest;
				ViewModel.CellCollapseRequested += ViewModelOnCellCollapseRequested;
			}
		}
		/// <summary>
		/// Collapse asked for by the view model (a cell added, another grid): the expanded cell, if
		/// it is still in the grid, gets back the stream it had before the expand.
		/// </summary>
		private void ViewModelOnCellCollapseRequested(object sender, EventArgs e)
		{
			var panel = GetSurveillanceCellsPanel();
			// A negative ExpandedPosition means that no cell is expanded, so there is nothing to
			// collapse or restore.
			if (panel == null || panel.ExpandedPosition < 0) return;
			panel.CollapseChild();
			// The expanded cell may have been closed since it was expanded; in that case only the
			// panel is collapsed.
			if (ViewModel.SurveillanceCellViewModelCollection.Contains(_expandedCell))
				_expandedCell.SelectStream(_beforeExpand);
		}
		private void SurveillanceViewModel_DeleteRequest(object sender, ConformationRequestEventArgs e)
		{
			// A modal dialog owned by the main window. ShowDialog blocks, so the user's answer is
			// written into AcceptAction before the raiser of the event reads it.
			var questionDialog = new QuestionDialogView(e.Message, e.Title, e.ConfirmBtnText, e.CancelBtnText, e.MiddleStateBtn) {Owner = Application.Current.MainWindow};
			questionDialog.ShowDialog();
			e.AcceptAction = questionDialog.DialogResult;
		}
		private void ViewModelOnPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// Any other property name is ignored.
				case "CurrentSurveillanceGrid":
					{
						RaiseEvent(new RoutedEventArgs(GridChangedEvent, this));
						break;
					}
			}
		}

		#region DockLayoutManager Events
		private void LayoutManager_OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
		{
			// Hiding these hints keeps the device tree from being docked in the centre, at the top or
			// at the bottom.
			e.Hide(DockGuide.Center);
			e.Hide(DockGuide.Top);
			e.Hide(DockGuide.Bottom);
		}
		private void DockLeft_OnClick(object sender, RoutedEventArgs e)
		{
			// Both dock buttons move DeviceTreePanel into MainLayoutGroup and differ only in the
			// side they choose.
			LayoutManager.DockController.Dock(DeviceTreePanel, MainLayoutGroup, DockType.Left);
		}
		private void DockRight_OnClick(object sender, RoutedEventArgs e)
		{
			LayoutManager.DockController.Dock(DeviceTreePanel, MainLayoutGroup, DockType.Right);
		}
		#endregion

		private void DeviceTreeView_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Reads the first selected tree item (null when none) on every mouse down, before the
			// double-click check.
			object selectedItem = ViewModel.DeviceTreeViewModel.SelectedItems.FirstOrDefault();
			// A double-click is handled only for a device or a channel item; any other selection
			// does nothing.
			if (e.ClickCount == 2)
			{
				if (selectedItem is DeviceViewModel)
				{
					var device = selectedItem as DeviceViewModel;
					// A double-clicked device adds all its channels from the first free position,
					// unless the device is disconnected.
					if (device.Status != DeviceStatuses.Disconnected)
					{
						AddChannelCell(ViewModel,
							ViewModel.GetFirstFreePosition(),
							device.ChannelCollection.Select(ch => ch.ChannelModel));
						
					}
				}

				if (selectedItem is ChannelViewModel)
				{
					var channel = selectedItem as ChannelViewModel;
					if (channel.Status != ChannelStatuses.OFF &&
						channel.Status != ChannelStatuses.MOTION_DETECT)
					{
						// A channel whose status is OFF or MOTION_DETECT is not added.
						AddChannelCell(ViewModel, ViewModel.GetFirstFreePosition(),channel.ChannelModel);
					}
				}
			}
		}
		#region Aspect ratio actions
		/// <summary>
		/// Original aspect ratio sets KeepAspectRatio to true and stretch sets it to false.
		/// </summary>
		private void MenuItem_OnOriginalAspectRatioClick(object sender, RoutedEventArgs e)
		{
			SetSelectedCellAspectRatio(true);
		}
		private void MenuItem_OnStretchAspectRatioClick(object sender, RoutedEventArgs e)
		{
			SetSelectedCellAspectRatio(false);
		}
		#endregion
		private void SaveAsMenuItem_OnClick(object sender, RoutedEventArgs e)
		{
			var saveAsDialogView = new SaveAsDialogView(ViewModel) {Owner = Application.Current.MainWindow};
			saveAsDialogView.ShowDialog();
		}
		private void SaveMenuItem_OnClick(object sender, RoutedEventArgs e)
		{
			// A grid already in the repository is saved in place. Otherwise the Save As dialog
			// opens, the same one the Save As menu item shows.
			if (ViewModel.IsRepositoryContainGrid(ViewModel.CurrentSurveillanceGrid))
			{
				ViewModel.SaveSurveillanceGridCommand.Execute(ViewModel.CurrentSurveillanceGrid);
			}
			else
			{
                var saveAsDialogView = new SaveAsDialogView(ViewModel) { Owner = Application.Current.MainWindow };
				saveAsDialogView.ShowDialog();
			}
		}
		private void StreamMenuItem_OnMouseDown(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as MenuItem;
			if (menuItem == null) return;
			var mediaSource = menuItem.DataContext as MediaSourceContainer;
			// Set by SurveillanceCell_OnMouseDown before the context menu opens, so it is the cell
			// that was right-clicked.
			ISurveillanceCellViewModel selectedCell = ViewModel.SelectedSurveillanceCellViewModel;
			if (mediaSource != null)
			{
                StreamTypes type = mediaSource.Stream.StreamType;

                // The stream is switched only when its type differs. The media source is then
                // checked even if no switch took place.
                if (selectedCell.SelectedMediaSource.Stream.StreamType != type)
                {
                    selectedCell.SelectStream(type);
                }
                if (!selectedCell.SelectedMediaSource.IsChecked)
                    selectedCell.SelectedMediaSource.IsChecked = true;
			}
		}

		//Expanded
		private void SurveillanceCellControl_OnExpand(object sender, EventArgs e)
		{
			VideoCellLayoutControl.SurveillanceCellsPanel panel = GetSurveillanceCellsPanel();

			if (panel == null)
			{
				return;
			}

			var surveillanceCellControl = sender as SurveillanceCellControl;
			if (surveillanceCellControl != null)
			{
				// The cell's grid position is cast to int and used as the panel's child index for
				// the expand.
				long pos = surveillanceCellControl.SurveillanceCellViewModel.SurveillanceCellModel.GridPosition;
				panel.ExpandChild(((int)pos));
				
                if (surveillanceCellControl.SurveillanceCellViewModel.SelectedMediaSource != null)
                {
                    // If the cell has no selected media source, the panel still expands but the
                    // earlier values of _beforeExpand and _expandedCell are kept.
                    _beforeExpand = surveillanceCellControl.SurveillanceCellViewModel.SelectedMediaSource.Stream.StreamType;
                    _expandedCell = surveillanceCellControl.SurveillanceCellViewModel;
                    surveillanceCellControl.SurveillanceCellViewModel.SelectStream(StreamTypes.FirstStream);
                }
            }
		}
		//Collapsed
		private void SurveillanceCellControl_OnCollapse(object sender, EventArgs e)
		{
			OnCollapse(sender);
		}
		
		/// <summary>
		/// Restores the stream type recorded by the most recent expand, and applies it to the cell
		/// that raised the event rather than to _expandedCell.
		/// </summary>
		private void OnCollapse(object sender)
		{
			IEnumerable<VideoCellLayoutControl.SurveillanceCellsPanel> panels = VisualHelper.FindVisualChildren<VideoCellLayoutControl.SurveillanceCellsPanel>(SurveillanceGridListBox);
			VideoCellLayoutControl.SurveillanceCellsPanel panel = panels.FirstOrDefault();
			if (panel == null)
			{
				return;
			}
			var surveillanceCellControl = sender as SurveillanceCellControl;
			if (surveillanceCellControl != null)
			{
				panel.CollapseChild();
				surveillanceCellControl.SurveillanceCellViewModel.SelectStream(_beforeExpand);
			}
		}

		private void SurveillanceCellControl_OnClose(object sender, EventArgs e)
		{
			var cell = sender as SurveillanceCellControl;
			if (cell != null && cell.SurveillanceCellViewModel ==
				ViewModel.SelectedSurveillanceCellViewModel)
			{
				// Closing the selected cell switches DevicesTabControl back to its first tab.
				DevicesTabControl.SelectedIndex = 0;
			}
			if (cell != null)
				ViewModel.CloseCell(cell.SurveillanceCellViewModel);
		}

		private void SurveillanceCellControl_OnCollapseOnDragEnd(object sender, EventArgs e)
		{
			// The end of a drag collapses the cell by the same path as an explicit collapse.
			OnCollapse(sender);
		}

		private void SurveillanceCell_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			var surveillanceCell = sender as SurveillanceCellControl;
			if (surveillanceCell != null)
			{
				var cellViewModel = surveillanceCell.DataContext as ISurveillanceCellViewModel;
				// Any button selects the cell. The right button also opens the grid's context
				// menu, with its DataContext set to the view model so its bindings resolve.
				ViewModel.SelectedSurveillanceCellViewModel = cellViewModel;
				if (e.ChangedButton == MouseButton.Right)
				{
					SurveillanceGridListBoxContextMenu.DataContext = ViewModel;
					SurveillanceGridListBoxContextMenu.IsOpen = true;
				}
			}
		}

		private void SurveillanceGridListBox_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The source is the panel itself only when the press lands on an empty area and not on
			// a cell; such a click clears the selection.
			if (e.OriginalSource is VideoCellLayoutControl.SurveillanceCellsPanel)
			{
				ViewModel.SelectedSurveillanceCellViewModel = null;
			}
		}
		private void SetSelectedCellAspectRatio(bool keepAspectRatio)
		{
			// The cast is to the concrete SurveillanceViewModel, so with any other
			// ISurveillanceViewModel these menu items do nothing.
			var vm = DataContext as SurveillanceViewModel;
			if (vm != null && vm.SelectedSurveillanceCellViewModel != null)
			{
				vm.SelectedSurveillanceCellViewModel.KeepAspectRatio = keepAspectRatio;
			}
		}

		private void AddChannelCell(ISurveillanceViewModel svm, int position, IEnumerable<IChannel> channels, Boolean isFillingNextCell = false)
		{
			//необходимо закрывать уже созд. ячейку, чтобы не накладывались друг на друга
			var oldCell = svm.
				SurveillanceCellViewModelCollection.
				FirstOrDefault(item => item.SurveillanceCellModel.GridPosition == position);
			// Only the cell at the starting position is closed. Later positions come from
			// free-position lookups, so they should already be empty.
			if (oldCell != null)
			{
				svm.CloseCell(oldCell);
			}
			try
			{
				// Before each add, CheckChangeNextSheme receives the negated fill flag and the
				// position. Afterwards the position advances: with the fill flag it goes to the
				// next free cell after the current one, otherwise to the first free cell. For
				// example, three channels starting at position 0 on an empty grid are placed at
				// positions 0, 1 and 2 if the lookups return free cells in order.
				foreach (IChannel channel in channels)
				{
					ViewModel.CheckChangeNextSheme(!isFillingNextCell, position);
					svm.AddSurveillanceCell(new SurveillanceCell(position, channel));
					position = isFillingNextCell ? ViewModel.GetNextFreePosition(position) : ViewModel.GetFirstFreePosition();
				}
			}
			catch (OverflowException)
			{
				// An OverflowException stops the loop and keeps any cells already added; the user
				// then sees a short notice that closes by itself.
				AutoClosingMessageBox.Show(@"Для добавления канала освободите ячейки!", @"Внимание!");
			}
			catch (Exception exc)
			{
				// log + msg
				Logger.Error("Ошибка добавления канала на раскладку {0}", exc.ToString());
				// Any other exception is logged with its full text and shown in a message box, and
				// the cells added before it stay in place.
				MessageBox.Show(@"Ошибка добавления канала на раскладку!", "",
					MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}
		/// <summary>
		/// Adds a single channel with the fill flag left at false.
		/// </summary>
		private void AddChannelCell(ISurveillanceViewModel svm, int position, IChannel channel){
			AddChannelCell(svm, position, new List<IChannel>(){channel});
		}

		/// <summary>
		/// Returns true when no panel is found and false when panel has been set, so callers treat
		/// true as failure.
		/// </summary>
		private bool GetSurveillanceCellsPanel(out VideoCellLayoutControl.SurveillanceCellsPanel panel)
		{
			IEnumerable<VideoCellLayoutControl.SurveillanceCellsPanel> panels = VisualHelper.FindVisualChildren<VideoCellLayoutControl.SurveillanceCellsPanel>(SurveillanceGridListBox);
			panel = panels.FirstOrDefault();
			if (panel == null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Set while DoDragDrop is running, so a second drag-start event from a cell during the
		/// drag is ignored.
		/// </summary>
		private bool _dragDropStarted;
		private void SurveillanceCellControl_OnDragDropStart(object sender, EventArgs e)
		{
			if(_dragDropStarted)
				return;
			var cell = sender as SurveillanceCellControl;
			if (cell != null)
			{
				DragDropMediator.Instance.DragData = cell.SurveillanceCellViewModel;
				// Cleared so that the value read after the drag reflects only this drop. A drop
				// handled by any surveillance view sets it to that view's model.
				DragDropMediator.Instance.DropTarget = null;
				_dragDropStarted = true;
				long sourcePosition = cell.SurveillanceCellViewModel.SurveillanceCellModel.GridPosition;
				// DoDragDrop blocks until the drop ends. A drop on a surveillance view runs OnDrop, which
				// moves the dragged cell (its view model, with its video and recording) and puts the
				// cell it displaced into FeedbackData. On return, a cell that went to another grid
				// leaves this one, and the displaced cell is placed at sourcePosition, so the two cells swap.
				var effects = System.Windows.DragDrop.DoDragDrop(this, cell.SurveillanceCellViewModel, DragDropEffects.Move);
				if (effects != DragDropEffects.None)
				{
					// For example, dragging the cell at position 2 onto the cell at position 5 in
					// the same grid: OnDrop moves the dragged cell to 5 and stores the old cell
					// from 5 as feedback. DropTarget equals ViewModel, so nothing is closed here,
					// and the old cell is then re-added at position 2.
					if (DragDropMediator.Instance.DropTarget != ViewModel)
						ViewModel.CloseCell(cell.SurveillanceCellViewModel, false);
					// Null when the drop landed on an empty position, in which case the source
					// position stays free.
					var vm = DragDropMediator.Instance.FeedbackData as SurveillanceCellViewModel;
					if (vm != null)
					{
						vm.SurveillanceCellModel.GridPosition = sourcePosition;
						ViewModel.AddSurveillanceCell(vm);
					}	
				}
				_dragDropStarted = false;
			}
		}

		private void SurveillanceCellControl_OnCustomDragEnterEvent(object sender, System.Windows.Forms.DragEventArgs e)
		{
			var cell = sender as SurveillanceCellControl;
			if (cell == null) return;
			// A cell dragged over itself refuses the drop. Other cells accept it when DragData is
			// one of the four listed types; otherwise the effect is left unchanged.
			if (ReferenceEquals(DragDropMediator.Instance.DragData, cell.SurveillanceCellViewModel))
			{
				e.Effect = System.Windows.Forms.DragDropEffects.None;
			}
			else
			{
				SetCellDragDropEffect<SurveillanceCellViewModel>(e);
				SetCellDragDropEffect<IDeviceViewModel>(e);
				SetCellDragDropEffect<IChannelViewModel>(e);
				SetCellDragDropEffect<ISurveillanceCell>(e);
			}
		}

		private void SetCellDragDropEffect<T>(System.Windows.Forms.DragEventArgs e)
		{
			if (DragDropMediator.Instance.DragData is T)
			{
				e.Effect = System.Windows.Forms.DragDropEffects.All;
			}
		}

		private void SetGridDragDropEffect<T>(System.Windows.DragEventArgs e)
		{
			// Unlike the cell handlers, this one reads the WPF data object rather than the
			// mediator, and allows a move if data of type T can be retrieved.
			var data = e.Data.GetData(typeof(T));
			if (data != null)
			{
				e.Effects = DragDropEffects.Move;
			}
		}

		private void SurveillanceGridListBox_OnDragEnter(object sender, System.Windows.DragEventArgs e)
		{
			SetGridDragDropEffect<SurveillanceCellViewModel> (e);
			SetGridDragDropEffect<IDeviceViewModel>(e);
			SetGridDragDropEffect<IChannelViewModel>(e);
			SetGridDragDropEffect<ISurveillanceCell>(e);
		}

		protected override void OnDrop(DragEventArgs e)
		{
			// The mouse point is translated into the panel's coordinates. The position is -1 when
			// no panel exists.
			int pos = GetGridPositionByMousePosition(e.GetPosition(this));
			OnDrop(pos);
		}

		private void SurveillanceCellControl_OnDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			var cell = sender as SurveillanceCellControl;
			if (cell == null) return;
			// A drop onto a cell targets that cell's own grid position, and Move is reported back
			// on the Windows Forms arguments.
			var pos = (int) cell.SurveillanceCellViewModel.SurveillanceCellModel.GridPosition;
			OnDrop(pos);
			e.Effect = System.Windows.Forms.DragDropEffects.Move;
		}

		private void OnDrop(int pos)
		{
			// The dragged cell is closed first, then any cell at the target position. The
			// displaced cell is left in FeedbackData for the drag source to place, and DropTarget
			// tells the source which grid received the drop.
			if (DragDropMediator.Instance.DragData is SurveillanceCellViewModel)
			{
				var dragCell = DragDropMediator.Instance.DragData as SurveillanceCellViewModel;
				ViewModel.CloseCell(dragCell, false);
				var targetCell = ViewModel.SurveillanceCellViewModelCollection.FirstOrDefault(vm => vm.SurveillanceCellModel.GridPosition == pos);
				if (targetCell != null)
				{
					//free up destination cell
					ViewModel.CloseCell(targetCell, false);
				}
				DragDropMediator.Instance.FeedbackData = targetCell;
				DragDropMediator.Instance.DropTarget = ViewModel;
				dragCell.SurveillanceCellModel.GridPosition = pos;
				ViewModel.AddSurveillanceCell(dragCell);
			}
			else if (DragDropMediator.Instance.DragData is IChannelViewModel)
			{
				var channelVm = DragDropMediator.Instance.DragData as IChannelViewModel;
				// A dropped channel replaces the target cell with a new cell at the same position.
				var targetCell = ViewModel.SurveillanceCellViewModelCollection.FirstOrDefault(vm => vm.SurveillanceCellModel.GridPosition == pos);
				//search cell by position
				if (targetCell != null)
				{
					//free up destination cell
					ViewModel.CloseCell(targetCell);
				}
				//create new cell with drag data and destination cell position
				ViewModel.AddSurveillanceCell(new SurveillanceCell(pos, channelVm.ChannelModel));
			}
			else if (DragDropMediator.Instance.DragData is IDeviceViewModel)
			{
				var deviceVm = DragDropMediator.Instance.DragData as IDeviceViewModel;
				// Only the cell at the starting position is closed. Each of the device's channels
				// then goes to the next free position after the previous one, with
				// CheckChangeNextSheme called before each add.
				var targetCell = ViewModel.SurveillanceCellViewModelCollection.FirstOrDefault(vm => vm.SurveillanceCellModel.GridPosition == pos);
				//search cell by position
				if (targetCell != null)
				{
					//free up destination cell
					ViewModel.CloseCell(targetCell);
				}
				//create new cell with drag data and destination cell position
				foreach (var channelVm in deviceVm.ChannelCollection)
				{
					ViewModel.CheckChangeNextSheme(true, pos);
					ViewModel.AddSurveillanceCell(new SurveillanceCell(pos, channelVm.ChannelModel));
					pos = ViewModel.GetNextFreePosition(pos);
				}
			}
		}

		/// <summary>
		/// Returns the first cells panel found in the list box's visual tree, or null when there is
		/// none, for example before the templates are applied.
		/// </summary>
		private VideoCellLayoutControl.SurveillanceCellsPanel GetSurveillanceCellsPanel()
		{
			IEnumerable<VideoCellLayoutControl.SurveillanceCellsPanel> panels = VisualHelper.FindVisualChildren<VideoCellLayoutControl.SurveillanceCellsPanel>(SurveillanceGridListBox);
			return panels.FirstOrDefault();
		}

		private int GetGridPositionByMousePosition(Point pt)
		{
			VideoCellLayoutControl.SurveillanceCellsPanel panel;
			if(GetSurveillanceCellsPanel(out panel))
				return -1;
			// GetPosition maps the translated point to a grid position on the panel.
			return panel.GetPosition(TranslatePoint(pt, panel));
		}
	}
}

/*
 * Code-behind of one video cell. It follows the view model in its DataContext to open or close the
 * player, show the recording label and set the video stretch. It turns a double click into expand
 * or collapse and a far enough mouse drag into DragDropStart. It hands WPF drag-and-drop to the
 * owner as Windows Forms events. On every DataContext change it moves its PropertyChanged
 * subscription to the new model and refreshes all three states. Expansion is read from the
 * SurveillanceCellsPanel two levels up in the visual tree.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JALTEVIK.ViewModels;
using JALTEVIK.ViewModels.Surveillance;
using VideoCellLayoutControl;

namespace SelleNix.Controls.SurveillanceCellControl
{
    /// <summary>
    /// Ячейка сетки наблюдения: видео канала, заголовок с кнопками записи, развёртывания и закрытия.
    /// Перетаскивание и сброс на ячейку отдаются хозяину через события.
    /// </summary>
    public partial class SurveillanceCellControl
    {
        private ISurveillanceCellViewModel _viewModel;
        /// <summary>
        /// Where the left button went down on the video, in this control's coordinates; null means
        /// no drag is pending.
        /// </summary>
        private Point? _pressedAt;

        public event EventHandler Expand;
        public event EventHandler Collapse;
        public event EventHandler Close;
        public event EventHandler CollapseOnDragEnd;
        /// <summary>
        /// Начато перетаскивание ячейки; хозяин выполняет его до конца в обработчике
        /// </summary>
        public event EventHandler DragDropStart;
        /// <summary>
        /// Перетаскивание над ячейкой; обработчик задаёт Effect (без обработчика сброс запрещён)
        /// </summary>
        public event System.Windows.Forms.DragEventHandler CustomDragEnterEvent;
        public event System.Windows.Forms.DragEventHandler CustomDropEvent;

        public SurveillanceCellControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            Unloaded += (s, e) => Player.Close();
            // The player's events change only the status text: opening clears it and a failure
            // shows that video is unavailable.
            Player.MediaOpened += (s, e) => StateTextBlock.Text = string.Empty;
            Player.MediaFailed += (s, e) => StateTextBlock.Text = StringsResources.SurveillanceCellControl_OnChannelStateChanged_Видео_недоступно;
        }

        public ISurveillanceCellViewModel SurveillanceCellViewModel
        {
            get { return DataContext as ISurveillanceCellViewModel; }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing from the old model first stops it from still updating this cell.
            if (_viewModel != null)
                _viewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            _viewModel = SurveillanceCellViewModel;
            if (_viewModel != null)
                _viewModel.PropertyChanged += ViewModelOnPropertyChanged;
            // A new model's values are not shown yet, so all three are refreshed here. With no
            // model the player stays closed, there is no recording label and the stretch is
            // Uniform.
            OnChannelStateChanged();
            OnRecordingChanged();
            OnAspectRatioChanged();
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Names are matched as plain strings, so renaming one of these model properties stops
            // this cell from updating without any error.
            switch (e.PropertyName)
            {
                case "SelectedMediaSource":
                case "IsPlaying":
                    OnChannelStateChanged();
                    break;
                case "IsRecording":
                    OnRecordingChanged();
                    break;
                case "KeepAspectRatio":
                    OnAspectRatioChanged();
                    break;
            }
        }

        /// <summary>
        /// Открыть выбранный поток канала; без видео показать, что оно недоступно
        /// </summary>
        private void OnChannelStateChanged()
        {
            // The player is closed first on every change, so a new source or a new IsPlaying value
            // always starts playback from scratch.
            Player.Close();
            StateTextBlock.Text = string.Empty;
            if (_viewModel == null || !_viewModel.IsPlaying)
                return;
            var source = _viewModel.SelectedMediaSource == null ? null : _viewModel.SelectedMediaSource.MediaSource;
            if (!_viewModel.IsVideoAvailable || source == null)
            {
                StateTextBlock.Text = StringsResources.SurveillanceCellControl_OnChannelStateChanged_Видео_недоступно;
                return;
            }
            // This text stays until MediaOpened clears it or MediaFailed replaces it.
            StateTextBlock.Text = StringsResources.SurveillanceCellControl_OnChannelStateChanged_Попытка_получения_видео;
            Player.Open(source);
            Player.Play();
        }

        private void OnRecordingChanged()
        {
            RecordingTextBlock.Text = _viewModel != null && _viewModel.IsRecording ? StringsResources.Recording : string.Empty;
        }

        private void OnAspectRatioChanged()
        {
            VideoBox.Stretch = _viewModel == null || _viewModel.KeepAspectRatio ? Stretch.Uniform : Stretch.Fill;
        }

        /// <summary>
        /// Ячейка развёрнута на всю панель сетки
        /// </summary>
        private bool IsExpanded
        {
            get
            {
                // The direct parent is taken as the item container, and the panel must be that
                // container's parent. An ExpandedPosition below zero means no cell is expanded.
                var container = VisualTreeHelper.GetParent(this);
                var panel = container == null ? null : VisualTreeHelper.GetParent(container) as SurveillanceCellsPanel;
                return panel != null && panel.ExpandedPosition >= 0 && panel.ExpandedPosition == SurveillanceCellsPanel.GetGridPosition(container);
            }
        }

        private void ExpandButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The event is chosen from the state before the handlers run.
            Raise(IsExpanded ? Collapse : Expand);
            // The state is read again after the handlers run, so the button shows what the panel
            // really did, even if a handler changed nothing.
            ExpandButton.IsChecked = IsExpanded;
        }

        /// <summary>
        /// Ячейку закрывает вид, которому она принадлежит (обработчик события Close)
        /// </summary>
        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Raise(Close);
        }

        private void Video_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles expansion and leaves no drag pending.
            if (e.ClickCount == 2)
            {
                ExpandButton_OnClick(sender, e);
                return;
            }
            _pressedAt = e.GetPosition(this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_pressedAt == null || e.LeftButton != MouseButtonState.Pressed)
            {
                // Releasing the button cancels a pending press, so a later move with the button up
                // cannot start a drag.
                _pressedAt = null;
                return;
            }
            // A drag starts only once the move reaches the system minimum on either axis. With a
            // 4-pixel minimum, a move of 3,3 does nothing, while 5,0 starts a drag.
            var offset = e.GetPosition(this) - _pressedAt.Value;
            if (Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;
            // Cleared before raising so that the same press cannot start a second drag.
            _pressedAt = null;
            Raise(DragDropStart);
            if (!IsExpanded)
                return;
            // The DragDropStart handler has finished the drag by now. If the cell is still
            // expanded, the owner is asked to collapse it.
            Raise(CollapseOnDragEnd);
            ExpandButton.IsChecked = IsExpanded;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            OnCustomDrag(e, CustomDragEnterEvent);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // DragOver reuses the enter event, so the owner decides the Effect again on every
            // move.
            OnCustomDrag(e, CustomDragEnterEvent);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            OnCustomDrag(e, CustomDropEvent);
        }

        /// <summary>
        /// Передать событие перетаскивания хозяину в аргументах Windows Forms и вернуть его Effect
        /// </summary>
        private void OnCustomDrag(DragEventArgs e, System.Windows.Forms.DragEventHandler handler)
        {
            // Windows Forms drag arguments carry screen coordinates, truncated here to whole
            // pixels.
            var point = PointToScreen(e.GetPosition(this));
            // Effect starts as None, so with no handler the drop is refused.
            var args = new System.Windows.Forms.DragEventArgs(new System.Windows.Forms.DataObject(e.Data), (int)e.KeyStates,
                (int)point.X, (int)point.Y, (System.Windows.Forms.DragDropEffects)e.AllowedEffects, System.Windows.Forms.DragDropEffects.None);
            if (handler != null)
                handler(this, args);
            // The WPF and Windows Forms DragDropEffects flags have the same values, so the casts
            // keep their meaning. The mask keeps only effects the source allows: if the handler
            // sets Copy and Move but only Move is allowed, the result is Move.
            e.Effects = (DragDropEffects)args.Effect & e.AllowedEffects;
            // Marked handled so the event is not routed any further.
            e.Handled = true;
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}

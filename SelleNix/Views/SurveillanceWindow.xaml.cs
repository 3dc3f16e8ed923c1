/*
 * Code-behind for a surveillance window that needs an ISurveillanceViewModel, which becomes its
 * DataContext. It keeps the list box of saved grids in step with the view: after a save it scrolls
 * to the last saved entry, and after the shown grid changes it scrolls to the saved entry with the
 * same Id. Moves and resizes are copied into the view model, and minimizing hides the window.
 * Closing first stops recording and raises the view model's close event; then OnClosed unhooks
 * GridChanged and stops playback.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Mvvm;
using JALTEVIK.ViewModels;

namespace SelleNix.Views
{
    public partial class SurveillanceWindow : Window, INotifyPropertyChanged
    {
        public SurveillanceWindow(ISurveillanceViewModel surveillanceWindowViewModel)
        {
            InitializeComponent();

            // A null view model is rejected before any handler is wired.
            if (surveillanceWindowViewModel == null)
            {
                throw new ArgumentNullException("surveillanceWindowViewModel");
            }
            this.DataContext = surveillanceWindowViewModel;

            SurveillanceViewControl.GridChanged += SurveillanceViewControl_GridChanged;

            surveillanceWindowViewModel.OnGridSave += surveillanceWindowViewModel_OnGridSave;
        }

        /// <summary>
        /// Подсветить сохранённый grid в списке подходящих
        /// </summary>
        private void surveillanceWindowViewModel_OnGridSave(object sender, EventArgs e)
        {
            // Scrolls to the collection's last entry; an empty collection passes null to
            // ScrollToItem.
            SurvRepoCollectionListBox.ScrollToItem(ViewModel.SavedSurveillanceGridCollection.LastOrDefault());
        }

        /// <summary>
        /// Раскладка сменилась: в списке сохранённых выделяется она, если она сохранена
        /// </summary>
        private void SurveillanceViewControl_GridChanged(object sender, EventArgs e)
        {
            // Matches by Id. With saved Ids 2 and 5 and a current Id of 5, the second entry is
            // shown; an unsaved current grid gives null.
            SurvRepoCollectionListBox.ScrollToItem(ViewModel.SavedSurveillanceGridCollection
                .FirstOrDefault(grid => grid.Id == ViewModel.CurrentSurveillanceGrid.Id));
        }

        public ISurveillanceViewModel ViewModel
        {
            // Returns null if the DataContext is not an ISurveillanceViewModel; the handlers in
            // this class dereference it without a check.
            get { return this.DataContext as ISurveillanceViewModel; }
        }

        /// <summary>
        /// Методы для управления окном - по нажатию на header окна
        /// </summary>
        private void PartDragWidget_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if (WindowState == WindowState.Normal)
                {
                    WindowState = WindowState.Maximized;
                }
                else if (WindowState == WindowState.Maximized)
                {
                    WindowState = WindowState.Normal;
                }
            }
            else
            {
                try
                {
                    DragMove();
                }
                catch (Exception){}
            }
        }

        private void PART_CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void PART_Maximize_OnClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }

        private void PART_Minimize_OnClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void PART_Restore_OnClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Normal;
        }

        protected override void OnClosed(EventArgs e)
        {
            // This runs after the Closing handler: recording was stopped there, and playback is
            // stopped here.
            SurveillanceViewControl.GridChanged -= SurveillanceViewControl_GridChanged;
            ViewModel.StopPlaybackCommand.Execute(this);
            base.OnClosed(e);
        }

        private void TreeShowButton_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as System.Windows.Controls.Primitives.ToggleButton;
            if (button == null) return;

            // An indeterminate state, where IsChecked is null, counts as unchecked and collapses
            // the device tree panel.
            if (button.IsChecked.GetValueOrDefault() == true)
                SurveillanceViewControl.DeviceTreePanel.Visibility = Visibility.Visible;
            else
                SurveillanceViewControl.DeviceTreePanel.Visibility = Visibility.Collapsed;
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Minimizing hides the window, so it also leaves the taskbar; the main window's list of
            // open surveillance windows shows it again.
            if (WindowState == WindowState.Minimized)
            {
                Hide();
            }
        }

        private void SurveillanceWindow_OnLocationChanged(object sender, EventArgs e)
        {
            // Each move stores the current position, so the view model always holds the window's
            // latest location.
            ViewModel.WindowLeft = Left;
            ViewModel.WindowTop = Top;
        }

        private void SurveillanceWindow_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each resize stores the current size, including every intermediate size while
            // dragging.
            ViewModel.WindowHeigth = Height;
            ViewModel.WindowWidth = Width;
        }

        private void SurveillanceWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // This runs before OnClosed: all cells stop recording before the view model's close
            // event is raised.
            ViewModel.StopRecordAllCellsCommand.Execute(this);

            // Send this event to VideoMonitorManager or array will exists
            ViewModel.RaiseSurvViewModelCloseEvent();
        }

        private void GridSchemeListBox_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse-up in the scheme list closes its popup and releases any mouse capture it
            // holds.
            GridSchemeListBoxButton.IsOpen = false;
            GridSchemeListBoxButton.ReleaseMouseCapture();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

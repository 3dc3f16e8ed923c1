/*
 * Code-behind for a session log window that is reused, not destroyed. It starts minimized; closing
 * and minimizing only hide it, and activating it restores it and clears the unread-message state
 * in UiLogService. It follows DataContext changes so that a SaveEvent from the settings view model
 * closes the settings dialog and restarts the log search through InitStartSearch, which also runs
 * on Loaded. Header handlers drag, maximize, minimize, restore and close the window. The close
 * button hides it and raises CloseEmulated. The grid's column menu loses its sorting, grouping,
 * column chooser, best-fit and filter-editor items.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using JALTEVIK.BusinessLogic;
using JALTEVIK.ViewModels.SystemLog;

namespace SelleNix.Views
{
    public partial class SessionLogWindow : Window
    {
        /// <summary>
        /// The last settings dialog opened by SettingsButton_OnClick; the reference is kept after
        /// the dialog closes.
        /// </summary>
        private SessionLogSettingsWindow _settingsWindow;

        /// <summary>
        /// Raised by EmulateClose when the window is put away rather than destroyed.
        /// </summary>
        public event EventHandler CloseEmulated;

        protected virtual void OnCloseEmulated(EventArgs e)
        {
            if (CloseEmulated != null)
                CloseEmulated(this, e);
        }

        public SessionLogWindow()
        {
            InitializeComponent();
            DataContextChanged += SessionLogWindow_DataContextChanged;
            // Because the window starts minimized, OnActivated switches it to Normal the first
            // time it is activated.
            WindowState = WindowState.Minimized;
        }

        
#region Внешний вид и управление окном

        void SessionLogWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This subscribes to the settings view model of every new DataContext that is
            // ISessionLogViewModel; the previous one is unhooked.
            var oldVm = e.OldValue as ISessionLogViewModel;
            if (oldVm != null)
                oldVm.SessionLogSettingsViewModel.SaveEvent -= UiSessionLogSettingsVm_SaveEvent;
            var vm = DataContext as ISessionLogViewModel;
            if (vm != null)
            {
                vm.SessionLogSettingsViewModel.SaveEvent += UiSessionLogSettingsVm_SaveEvent;
            }
        }

        void UiSessionLogSettingsVm_SaveEvent(object sender, EventArgs e)
        {
            // _settingsWindow is assigned only in SettingsButton_OnClick; before that there is
            // no dialog to close.
            if (_settingsWindow != null)
                _settingsWindow.Close();

            // After a save, the view model starts the search again.
            if (DataContext is ISessionLogViewModel)
            {
                var vm = DataContext as ISessionLogViewModel;
                vm.InitStartSearch();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Same pattern as the other views: the close is cancelled, Closed subscribers still
            // run through OnClosed, and the window is only hidden.
            e.Cancel = true;
            OnClosed(e);
            Hide();
        }

        /// <summary>
        /// убираем сообщение о том что есть непрочитанные сообщения
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            // A minimized window is restored before the unread state is cleared, so activating it
            // always leaves it visible at normal size.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }

            UiLogService.Instance.ClearUnreadMessages();
            
            base.OnActivated(e);
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            
            // Minimizing, by the header button or through EmulateClose, hides the window, so it
            // also leaves the taskbar.
            if (WindowState == WindowState.Minimized)
            {
                Hide();
            }
        }

        #region Методы для управления окном - по нажатию на header окна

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
            // Close is cancelled by OnClosing, which hides the window and raises Closed;
            // EmulateClose then minimizes it and raises CloseEmulated, so one click raises both
            // events.
            Close();
            EmulateClose();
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

        #endregion  Методы для управления окном - по нажатию на header окна

        /// <summary>
        /// если окно было открыто - скрываем его, а не уничтожаем
        /// </summary>
        public void EmulateClose()
        {
            if (IsVisible)
                Hide();

            // By the time the close button reaches here the window is already hidden, so the
            // visibility check skips Hide; being minimized sends the next activation through
            // OnActivated's restore.
            WindowState = WindowState.Minimized;

            OnCloseEmulated(EventArgs.Empty);
        }

#endregion

#region Настроки логов

        private void LogTableView_OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only column header menus are trimmed; every other grid menu keeps its default items.
            if (e.MenuType != GridMenuType.Column) { return; }
            // The default DevExpress menu items are removed by name, one customization each.
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });

            e.Customizations.Add(new RemoveBarItemAndLinkAction() { ItemName = "FilterEditor" });
        }

        private void SettingsButton_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ISessionLogViewModel;
            if (vm != null)
            {
                // A new dialog is created on every click and shown modally, so this handler waits
                // until it closes; a save closes it through _settingsWindow.
                _settingsWindow = new SessionLogSettingsWindow
                {
                    DataContext = vm.SessionLogSettingsViewModel
                };
                _settingsWindow.ShowDialog();
            }
        }

#endregion

        /// <summary>
        /// The first search runs here; if the DataContext is not an ISessionLogViewModel at load
        /// time, nothing is searched until a settings save.
        /// </summary>
        private void SessionLogWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as ISessionLogViewModel;
            if (vm != null)
            {
                vm.InitStartSearch();
            }
        }
    }
}

/*
 * WPF code-behind for a system log view, plus a combo box that opens its list for a short time.
 * The control works with an ISystemLogVm as its DataContext. It rebuilds a settings dialog each
 * time that DataContext changes, and closes the dialog when the settings view model raises
 * SaveEvent. It also exports the grid's visible rows to a CSV file the user picks, removes several
 * items from the column header menu, and checks the date range before starting a search.
 * LogComboBox opens its list whenever its items change, and a two-second DispatcherTimer closes it
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using JALTEVIK.ViewModels.SystemLog;
using SelleNix.Views;

namespace SelleNix.Controls
{
    public partial class SystemLogControl
    {
        public SystemLogControl()
        {
            InitializeComponent();
            // The handler is the only place _Settingswindow gets assigned, so the settings button
            // does nothing until a DataContext implementing ISystemLogVm arrives.
            DataContextChanged += SystemLogControl_DataContextChanged;
        }

        /// <summary>
        /// A new settings window is built on each DataContext change so it binds to the current
        /// view model's settings; the previous view model's settings are unhooked.
        /// </summary>
        private void SystemLogControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is ISystemLogVm)
                (e.OldValue as ISystemLogVm).SystemLogSettingVm.SaveEvent -= systemLogSettingVm_SaveEvent;
            if(DataContext is ISystemLogVm)
            {
                var settingWindowDataContext = (DataContext as ISystemLogVm).SystemLogSettingVm;
                _Settingswindow = new SystemLogSettingsWindow()
                {
                    DataContext = settingWindowDataContext
                };

                settingWindowDataContext.SaveEvent += systemLogSettingVm_SaveEvent;
            }
        }

        private void systemLogSettingVm_SaveEvent(object sender, EventArgs e)
        {
            // Closing the window ends the modal ShowDialog call started in btnSettings_Click. The
            // handler was hooked to the current settings view model, so _Settingswindow is the
            // window built for it.
            _Settingswindow.Close();
        }

        /// <summary>
        /// Null until the first ISystemLogVm DataContext is set; replaced on every later
        /// DataContext change that still implements ISystemLogVm.
        /// </summary>
        private SystemLogSettingsWindow _Settingswindow;

        private void btnExportSystemLog_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ISystemLogVm;

            if (viewModel == null)
                return;

            var fileName = ShowSaveCsvFileDialog();

            if (fileName == null)
                return;

            // Rows are taken by visible index, so the export follows the grid's current filtering
            // and order. For example, if 3 of 10 rows pass a filter, visibleRowCount is 3 and
            // three rows are passed.
            var rows = new List<object>();
            var visibleRowCount = DxGridControl.VisibleRowCount;

            for (int i = 0; i < visibleRowCount; i++)
            {
                var rowHandle = DxGridControl.GetRowHandleByVisibleIndex(i);
                rows.Add(DxGridControl.GetRow(rowHandle));
            }

            // The view model writes the file. A false result leads to the error message below;
            // success shows nothing.
            var isSuccess = viewModel.ExportSystemLog(fileName, rows);

            if (!isSuccess)
            {
                MessageBox.Show(
                    "Не удалось записать файл. Возможно, файл занят другим приложением.",
                    "Ошибка записи"
                    , MessageBoxButton.OK
                    , MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Returns null when the user cancels or closes the dialog, because GetValueOrDefault
        /// treats a null or false result as false. The export handler takes null as a signal to
        /// stop without writing.
        /// </summary>
        private static string ShowSaveCsvFileDialog()
        {
            string selectedFileName = null;
            var saveFileDialog = new SaveFileDialog()
            {
                FileName = "SystemLog",
                DefaultExt = ".csv",
                Filter = "Файл с разделителями (.csv)|*.csv"
            };

            var result = saveFileDialog.ShowDialog();

            if (result.GetValueOrDefault())
            {
                selectedFileName = saveFileDialog.FileName;
            }

            return selectedFileName;
        }
       
        private void View_OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only column header menus are changed; every other menu type keeps its default items.
            if (e.MenuType != GridMenuType.Column)
                return;
            // Each action removes one built-in menu item by its name. Together they hide sorting,
            // grouping, the column chooser, best fit and the filter editor from the column menu.
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "ItemSortAscending"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "ItemSortDescending"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "ItemClearSorting"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "ItemGroupColumn"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "ItemGroupBox"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "ItemColumnChooser"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "BestFit"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "BestFitColumns"
            });
            e.Customizations.Add(new RemoveBarItemAndLinkAction()
            {
                ItemName = "FilterEditor"
            });
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // The check covers the time before any view model has been set.
            if (_Settingswindow != null)
                _Settingswindow.ShowDialog();
        }

        private void BtnStartSearch_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ISystemLogVm;

            if (viewModel == null)
                return;

            // The range is checked only while the date filter is on. Equal start and end times
            // pass, because the comparison is strict.
            if(viewModel.IsDateTimeFilterEnabled && viewModel.StartDateTime > viewModel.EndDateTime)
            {
                MessageBox.Show("Начальное время не может быть больше конечного времени"
                                , "Ошибка задания временного интервала");
                return;
            }

            viewModel.StartSearchCommand.Execute(null);
        }

        public void ResetFilters()
        {
            // Clears only the grid's own column filters; the view model's search filters are left
            // as they are.
            DxGridControl.FilterString = String.Empty;
        }

    }

     public class LogComboBox : ComboBox
     {
         private readonly DispatcherTimer _timer = new DispatcherTimer();

         public LogComboBox()
         {
             _timer.Tick += TimerOnTick;
             // Two seconds: the list stays open this long after the last change that started the
             // timer.
             _timer.Interval = new TimeSpan(0, 0, 2);
             ((INotifyCollectionChanged)Items).CollectionChanged += items_CollectionChanged;
         }

         private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
         {
             // Any change to Items, whether an add, remove or reset, opens the list so the user
             // sees the new entries.
             IsDropDownOpen = true;
             _timer.Start();
         }

         private void TimerOnTick(object sender, EventArgs eventArgs)
         {
             // Stopping first makes the timer tick once per opening instead of closing the list
             // again every two seconds.
             _timer.Stop();
             IsDropDownOpen = false;
         }

     }
}

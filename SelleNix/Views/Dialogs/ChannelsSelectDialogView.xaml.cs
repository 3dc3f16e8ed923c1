/*
 * Lets the user pick recording channels from a device tree and returns them in SelectedChannels.
 * Apply copies only the channel nodes from the tree's selection, skipping device nodes, and sets
 * DialogResult to true; Cancel sets the collection to null and DialogResult to false. The
 * select-all checkbox selects or clears the whole tree, and selection changes decide whether Apply
 * is enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using JALTEVIK.ViewModels.Archive.Interface;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Логика взаимодействия для ChannelsSelectDialogView.xaml
    /// </summary>
    public partial class ChannelsSelectDialogView 
    {
        /// <summary>
        /// Starts as an empty collection; after Cancel it is null, so callers should check
        /// DialogResult or null before using it.
        /// </summary>
        public ObservableCollection<IRecordModeChannelViewModel> SelectedChannels
        {
            get
            {
                return _selectedChannels;
            }
            set
            {
                _selectedChannels = value;
            }
        }

        #region Fields

        private ObservableCollection<IRecordModeChannelViewModel> _selectedChannels = new ObservableCollection<IRecordModeChannelViewModel>();

        #endregion
        #region Constructor

        public ChannelsSelectDialogView()
        {
            ShowInTaskbar = false;
            InitializeComponent();
        }

        public ChannelsSelectDialogView(IEnumerable<IRecordModeDeviceViewModel> deviceCollection): this()
        {
            // The tree shows devices as given; ApplyButton_OnClick later separates channels from
            // devices by type.
            DeviceTreeViewControl.ItemsSource = deviceCollection;
        }

        #endregion

        #region Event handlers

        private void SelectAllCheckBox_OnChecked(object sender, RoutedEventArgs e)
        {
            DeviceTreeViewControl.SelectAll();
        }

        private void SelectAllCheckBox_OnUnchecked(object sender, RoutedEventArgs e)
        {
            DeviceTreeViewControl.UnselectAll();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            _selectedChannels = null;
            DialogResult = false;
            Close();
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Selected items are added to the existing collection, so anything already in it
            // stays.
            foreach (var selectedItem in DeviceTreeViewControl.SelectedItems)
            {
                // Device rows fail this cast and are skipped, so only channels are returned.
                var selectedChannelViewModel = selectedItem as IRecordModeChannelViewModel;
                if (selectedChannelViewModel != null)
                {
                    _selectedChannels.Add(selectedChannelViewModel);
                }
            }

            DialogResult = true;
            Close();
        }

        private void PartDragWidget_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles between normal and maximized; a minimized window is left
            // alone, and any other click starts a drag.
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
                else
                {
                    //Nothing happens
                }
            }
            else
            {
                try
                {
                    if (WindowState == WindowState.Maximized)
                    {
                    }
                    DragMove();
                }
                catch (Exception)
                {
                    //DragMove() может свалиться, если мышь отпущена за пределами приложения
                }
            }
        }

        private void DeviceTreeViewControl_OnSelectionChanged(object sender, TreeListSelectionChangedEventArgs e)
        {
            // Apply is enabled when the focused row is a channel, or when select-all is on and
            // more than one row is selected, e.g. one device with two channels gives 3 selected
            // rows even if the device row is focused.
            if (DeviceTreeViewControl.SelectedItem is IRecordModeChannelViewModel
                || (SelectAllCheckBox.IsChecked == true && DeviceTreeViewControl.SelectedItems.Count > 1))    
            {
                ApplyButton.IsEnabled = true;
            }
            else
            {
                ApplyButton.IsEnabled = false;
            }
        }

        #endregion
    }
}

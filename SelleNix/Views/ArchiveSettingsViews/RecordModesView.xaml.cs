/*
 * Code-behind for a record-mode settings view that forwards menu clicks to the view model in its
 * DataContext and opens a channel picker dialog for copying modes. It also makes clicks on a panel
 * check its radio buttons. For the grid it strips several column-header menu items and supplies
 * fixed text-to-enum items for two filter drop-downs. Each handler reads the view model on demand
 * rather than caching it, so a DataContext swap takes effect on the next click.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.Archive;
using JALTEVIK.ViewModels.Archive.Interface;

namespace SelleNix.Views.ArchiveSettingsViews
{
    /// <summary>
    /// Interaction logic for RecordModesView.xaml
    /// </summary>
    public partial class RecordModesView
    {
        #region Public properties

        /// <summary>
        /// Resolved on every access by casting DataContext; any other DataContext type yields null,
        /// and the click handlers that dereference it will then throw.
        /// </summary>
        public IRecordModesViewModel ViewModel
        {
            get { return DataContext as IRecordModesViewModel; }
        }

        #endregion

        #region Constructor

        public RecordModesView()
        {
            InitializeComponent();
        }

        #endregion

        #region Private events handlers

        private void CopyModesForSelectedChannelsItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog is built from the view model's device collection, so it can only offer
            // channels that collection holds.
            var dialog = new Dialogs.ChannelsSelectDialogView(ViewModel.DeviceCollection);
            dialog.ShowDialog();
            // DialogResult is nullable; GetValueOrDefault treats a dialog closed without setting a
            // result the same as a cancel, so nothing is copied.
            if (dialog.DialogResult.GetValueOrDefault())
            {
                // Copies the mode of the currently selected channel to the channels picked in the
                // dialog.
                ViewModel.CopyChannelMode(ViewModel.SelectedChannelViewModel, dialog.SelectedChannels);
            }
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Unlike the item above, no dialog is shown; the view model decides the target
            // channels.
            ViewModel.CopyModeToAllChannels();
        }

        /// <summary>
        /// Lets a press anywhere on the panel check its radio buttons; children that are not
        /// RadioButton are skipped, and the event is not marked handled, so it still reaches the
        /// element under the pointer.
        /// </summary>
        private void UIElement_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var stackPanel = sender as StackPanel;
            if (stackPanel == null)
            {
                return;
            }
            foreach (var child in stackPanel.Children)
            {
                var radioButton = child as RadioButton;
                if (radioButton != null)
                {
                    radioButton.IsChecked = true;
                }
            }
        }

        #endregion

        private void View_OnShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {
            // Only column-header menus are trimmed; every other grid menu keeps its default items.
            if (e.MenuType != DevExpress.Xpf.Grid.GridMenuType.Column)
                return;
            // Items are removed by their ItemName, so these strings must match the grid's built-in
            // item names or the removal has no effect.
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "ItemClearSorting" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "BestFit" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "BestFitColumns" });
            e.Customizations.Add(new DevExpress.Xpf.Bars.RemoveBarItemAndLinkAction { ItemName = "FilterEditor" });
        }

        private void View_OnShowFilterPopup(object sender, DevExpress.Xpf.Grid.FilterPopupEventArgs e)
        {
            // The field name must equal the column's binding path exactly, and each item pairs
            // fixed display text with the enum value the filter compares against.
            if (e.Column.FieldName == "SelectedScheduleType")
            {
                var items = new List<object>
                {
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "Выкл",
                        EditValue = ScheduleType.Off
                    },
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "По расписанию",
                        EditValue = ScheduleType.ScheduleMode
                    },
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "24/7",
                        EditValue = ScheduleType.OnAlways
                    },
                };

                // Replacing ItemsSource limits this column's filter to these three fixed choices
                // instead of the values found in the rows.
                e.ComboBoxEdit.ItemsSource = items;
            }

            // A separate check rather than an else; since the two field names differ, at most one
            // branch runs, and other columns keep the default popup.
            if (e.Column.FieldName == "RecordableStream.StreamType")
            {

                var items = new List<object>
                {
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "Основной",
                        EditValue = StreamTypes.FirstStream
                    },
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "Дополнительный 1",
                        EditValue = StreamTypes.SecondStream
                    },
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "Дополнительный 2",
                        EditValue = StreamTypes.ThirdStream
                    },
                    new DevExpress.Xpf.Grid.CustomComboBoxItem
                    {
                        DisplayValue = "Дополнительный 3",
                        EditValue = StreamTypes.FourthStream
                    },
                };

                e.ComboBoxEdit.ItemsSource = items;
            }
        }
    }
}

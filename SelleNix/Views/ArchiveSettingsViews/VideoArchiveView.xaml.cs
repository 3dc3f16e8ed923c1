/*
 * Manages the list of record folders: adding, editing and deleting folders through modal dialogs,
 * moving channels between the per-folder channel grids by drag and drop, and checking folder
 * quotas when the user presses Apply. Every operation goes through the IVideoArchiveViewModel
 * taken from DataContext, and the view keeps no state of its own beyond event subscriptions. A
 * drag packs the selected channels and their source grid into a DataObject under the key
 * "myFormat", which DragEnter and Drop read back. Apply first reverts the edited quota of each
 * folder that is being recorded, then asks about the remaining folders whose quota is below their
 * used space.
 */
namespace SelleNix.Views.ArchiveSettingsViews
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.Grid;

    using JALTEVIK.ViewModels;
    using JALTEVIK.ViewModels.Archive;
    using JALTEVIK.ViewModels.Archive.Interface;

    using SelleNix.Views.Dialogs;

    using RecordFolderViewModel = JALTEVIK.ViewModels.Archive.RecordFolderViewModel;

    /// <summary>
    /// Логика взаимодействия для VideoArchiveView.xaml
    /// </summary>
    public partial class VideoArchiveView
    {
        /// <summary>
        /// Предупреждение о том, что на момент применения настроек объем видеозаписей в папке {0} превышает резервируемый объем.
        /// </summary>
        public const string WarningMessage =
            @"Объем видеозаписей, находящихся в папке {0} превышает объем резервируемого места в папке. Часть файлов будет удалена, так, чтобы объем, занимаемый файлом не превышал размер выделяемой квоты.";

        /// <summary>
        /// Предупреждение о том, что на момент применения настроек в папку {0} ведутся записи
        /// </summary>
        public const string WarningRecMessage =
            @"В папку {0} в текущий момент времени ведутся записи. Для редактирования папки сначала остановите все записи";

        #region PublicProperties

        /// <summary>
        /// Read from DataContext on each access, so it is null until DataContext holds an
        /// IVideoArchiveViewModel; only the shutdown handler checks for that.
        /// </summary>
        public IVideoArchiveViewModel ViewModel { get { return this.DataContext as IVideoArchiveViewModel; } }

        #endregion

        #region Constructors and Destructors

        public VideoArchiveView()
        {
            this.InitializeComponent();
            // Hooks dispatcher shutdown so the view model's CleanNewFolders runs when the
            // application exits.
            this.Dispatcher.ShutdownStarted += DispatcherOnShutdownStarted;
        }
        #endregion

        #region Methods

        private void DispatcherOnShutdownStarted(object sender, System.EventArgs eventArgs)
        {
            // DataContext may no longer be set by shutdown time, hence the null check.
            if (ViewModel != null)
                ViewModel.CleanNewFolders();
        }

        /// <summary>
        /// Удаление выбранной папки: диалог спрашивает, удалять ли записи, и не удаляет папку, в
        /// которую идёт запись
        /// </summary>
        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            var recordFolderViewModel = RecordFoldersDataGrid.SelectedItem as IRecordFolderViewModel;
            if (recordFolderViewModel == null) return;
            // The dialog gets IsFolderRecording as a callback and DeleteRecordFolder as the action
            // to run, so the deletion itself is carried out from inside the dialog.
            new DeleteFolderDialog(recordFolderViewModel, IsFolderRecording, ViewModel.DeleteRecordFolder)
            {
                Owner = Application.Current.MainWindow
            }.ShowDialog();
        }

        /// <summary>
        /// Двойной щелчок по папке открывает правку её квоты; изменение вступает в силу по «Применить»
        /// </summary>
        private void RecordFoldersDataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var recordFolderViewModel = RecordFoldersDataGrid.SelectedItem as IRecordFolderViewModel;
            if (recordFolderViewModel == null) return;
            new EditFolderDialog(recordFolderViewModel, IsFolderRecording)
            {
                Owner = Application.Current.MainWindow
            }.ShowDialog();
        }

        private void AddButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog is given the view model, the current folder list and drive space
            // information; the new folder is read back only after DialogResult is true.
            var dialogWindow = new AddFolderDialog(ViewModel, ViewModel.RecordFoldersViewModels, ViewModel.DrivesSpaces)
            {
                Owner = Application.Current.MainWindow,
                ShowInTaskbar = false,
            };

            dialogWindow.ShowDialog();

            if (dialogWindow.DialogResult == true)
            {
                RecordFolderViewModel newRecordFolder = dialogWindow.RecordFolderViewModel;
                // A folder whose path already exists on disk is marked accessible; otherwise
                // IsAccessible keeps whatever the dialog set.
                if (Directory.Exists(newRecordFolder.Path))
                {
                    newRecordFolder.RecordFolderModel.IsAccessible = true;
                }

                // After this subscription, any channel moved into or out of the new folder flags
                // the settings as changed.
                newRecordFolder.ChannelViewModels.CollectionChanged += ChannelViewModels_CollectionChanged;
                this.ViewModel.RecordFoldersViewModels.Add(newRecordFolder);
                // MaxSize and Path are copied into the model before Reserve and SaveRecordFolder
                // run, so both work with the quota and path chosen in the dialog.
                newRecordFolder.RecordFolderModel.MaxSize = newRecordFolder.ArchiveSpace;
                newRecordFolder.RecordFolderModel.Path = newRecordFolder.Path;
                this.ViewModel.Reserve(newRecordFolder.RecordFolderModel);
                this.ViewModel.SaveRecordFolder(newRecordFolder);

                this.ViewModel.RefreshRecordFoldersInfo();
            }
        }

        private void ChannelViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Fires for every change to a subscribed folder's channel list, including adds and
            // removes from a drag between folders.
            this.ViewModel.SettingsChanged = true;
        }

        private void UpdateRadioButtonsState(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
        }

        private void VideoArchiveView_OnLoaded(object sender, RoutedEventArgs e)
        {
        }
        private void UpdateComboBoxState(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// A drag starts only while the left button is held. A drag that begins on a Thumb (such as
        /// a scrollbar) is left to that control. The payload carries the live SelectedItems list
        /// and the source channel grid, which the drop uses to remove items from it.
        /// </summary>
        private void UIElement_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if (e.OriginalSource is Thumb) return;

            GridControl dragSource = sender as GridControl;

            if (dragSource != null && dragSource.SelectedItems.Count > 0)
            {
                var data = new DataObject("myFormat", dragSource.SelectedItems);
                data.SetData("DragSource", dragSource);

                // DoDragDrop blocks until the drop ends, and only a Move effect is offered.
                DragDrop.DoDragDrop(dragSource, data, DragDropEffects.Move);
            }
        }

        private void UIElement_OnDragEnter(object sender, DragEventArgs e)
        {
            // Refuses drags without the channel payload and drags whose event source is this same
            // grid; a drop onto the same list is rejected again in UIElement_OnDrop.
            if (!e.Data.GetDataPresent("myFormat") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
            else
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        private void UIElement_OnDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent("myFormat")) return;

            var draggedItems = e.Data.GetData("myFormat") as IList;
            var dragSource = e.Data.GetData("DragSource");

            var dropTarget = sender as GridControl;

            if (dropTarget != null)
            {
                // Lists are compared by reference, so a drop onto the grid that shows the source
                // list does nothing.
                var sourceChannelViewModels = ((GridControl)dragSource).ItemsSource as IList<IChannelViewModel>;
                var targetChannelViewModels = dropTarget.ItemsSource as IList<IChannelViewModel>;

                if (targetChannelViewModels == sourceChannelViewModels)
                    return;

                var removeList = new List<IChannelViewModel>();

                if (targetChannelViewModels != null && sourceChannelViewModels != null)
                {
                    // Items are added to the target and collected first, then removed from the
                    // source in a second loop, so enumeration of draggedItems (the source's live
                    // selection) ends before the source list changes. Example: dragging channels A
                    // and B from folder 1 to folder 2 appends A and B to folder 2, then removes
                    // both from folder 1.
                    foreach (var draggedItem in draggedItems)
                    {
                        var channelViewModel = draggedItem as IChannelViewModel;
                        targetChannelViewModels.Add(channelViewModel);

                        removeList.Add(channelViewModel);
                    }

                    foreach (var channelViewModel in removeList)
                    {
                        sourceChannelViewModels.Remove(channelViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the view model's check as a method group that can be passed to the edit and delete
        /// dialogs.
        /// </summary>
        private bool IsFolderRecording(IRecordFolderViewModel recordFolderViewModel)
        {
           return ViewModel.IsFolderRecording(recordFolderViewModel);
        }

        #endregion

        private void RecordFoldersDataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Depends on the folder count, not on the selection. With one folder the button is
            // disabled, so the last folder cannot be deleted from here. With two or more it is
            // enabled.
            if (ViewModel.RecordFoldersViewModels.Count > 1)
            {
                DeleteButton.IsEnabled = true;
            }
            else
            {
                DeleteButton.IsEnabled = false;
            }
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Picks folders that are being recorded and whose edited quota differs from the saved
            // MaxSize. ToList fixes this set, so the reset below and the Contains check later see
            // the same folders. Example: a recording folder with MaxSize 100 and ArchiveSpace 80
            // gets a warning and is set back to 100.
            var currentRecFolders =
                this.ViewModel.RecordFoldersViewModels.Where(rf => ViewModel.IsFolderRecording(rf) && rf.ArchiveSpace != rf.RecordFolderModel.MaxSize).ToList();

            foreach (var recordFolderViewModel in currentRecFolders)
            {
                var messageString = string.Format(WarningRecMessage, recordFolderViewModel.Path);
                var messageBox = new QuestionDialogView(messageString, "Предупреждение", "Ок", null, null)
                {
                    Owner = Application.Current.MainWindow
                };
                messageBox.ShowDialog();
                recordFolderViewModel.ArchiveSpace = recordFolderViewModel.RecordFolderModel.MaxSize;
            }

            // Excludes the folders just reverted, so each folder gets at most one of the two
            // warnings.
            var recordFolderViewModels = this.ViewModel.RecordFoldersViewModels.Where(rf => rf.ArchiveSpace < rf.UsedArchiveSpace && !currentRecFolders.Contains(rf));

            foreach (var recordFolderViewModel in recordFolderViewModels)
            {
                ShowQuestionMessage(WarningMessage, recordFolderViewModel);
            }
        }

        /// <summary>
        /// Confirming commits the edited quota to the model's MaxSize and reserves it; cancelling
        /// reverts the edit. Example: ArchiveSpace 50, used 70, MaxSize 100: Save sets MaxSize to
        /// 50 and calls Reserve, while Cancel sets ArchiveSpace back to 100.
        /// </summary>
        private void ShowQuestionMessage(string pMessageText, IRecordFolderViewModel recordFolderViewModel)
        {
            var messageString = string.Format(pMessageText, recordFolderViewModel.Path);
            var messageBox = new QuestionDialogView(messageString, "Предупреждение", StringsResources.SaveButtonText, StringsResources.CancelButtonText, null)
            {
                Owner = Application.Current.MainWindow
            };
            messageBox.ShowDialog();
            if (messageBox.DialogResult == true)
            {
                recordFolderViewModel.RecordFolderModel.MaxSize = recordFolderViewModel.ArchiveSpace;
                this.ViewModel.Reserve(recordFolderViewModel.RecordFolderModel);
            }
            else
            {
                recordFolderViewModel.ArchiveSpace = recordFolderViewModel.RecordFolderModel.MaxSize;
            }
        }

        private void DxGridControl_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var clickedGrid = sender as GridControl;

            // With Ctrl held, the other grids keep their selections, so channels can be selected
            // across several folders.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                return;
            }

            if (clickedGrid == null) return;

            // The filter matches every folder, so this is a separate list of all folders that the
            // clicked folder can be removed from without touching the view model's collection.
            var recordFolderViewModels =
                this.ViewModel.RecordFoldersViewModels.Where(rf => this.ViewModel.RecordFoldersViewModels.Contains(rf)).ToList();

            // The grid's DataContext is its folder; if it is not a RecordFolderViewModel, Remove
            // gets null and no folder is excluded.
            recordFolderViewModels.Remove(clickedGrid.DataContext as JALTEVIK.ViewModels.Archive.RecordFolderViewModel);

            foreach (var recordFolderViewModel in recordFolderViewModels)
            {
                // Clears the channel selection in every other folder, so only one grid holds a
                // selection after a plain click.
                recordFolderViewModel.SelectedChannelViewModels.Clear();
            }
        }

        private void View_OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Only column header menus are changed; the sorting, grouping, column chooser, best
            // fit and filter editor items are removed from them.
            if (e.MenuType != GridMenuType.Column) return;
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemSortAscending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemSortDescending" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemClearSorting" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemGroupColumn" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemGroupBox" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "ItemColumnChooser" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "BestFit" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "BestFitColumns" });
            e.Customizations.Add(new RemoveBarItemAndLinkAction { ItemName = "FilterEditor" });
        }

        private void DxGridControl_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recounts whenever the grid's visible row count changes, for example after a filter
            // is applied.
            if (!e.PropertyName.Equals("VisibleRowCount")) return;

            var channels = new List<ChannelViewModel>();

            var grid = sender as GridControl;
            if (grid == null) return;

            var recFolder = grid.DataContext as RecordFolderViewModel;
            if (recFolder == null) return;

            // Visible indices are mapped to row handles, so only rows that pass the current filter
            // are counted. Example: a folder with 5 channels and a filter that leaves 2 passes a
            // list of 2.
            for (int i = 0; i < grid.VisibleRowCount; ++i)
            {
                int rowHandle = grid.GetRowHandleByVisibleIndex(i);
                channels.Add((ChannelViewModel)grid.GetRow(rowHandle));
            }

            this.ViewModel.CountRecordedChannelsDevices(channels, recFolder);
        }

        private void View_OnShowFilterPopup(object sender, FilterPopupEventArgs e)
        {
            // For the IsRecordedStatus column, the filter drop-down offers exactly two entries,
            // the NoRecord and Record resource strings, each used as both display and edit value.
            if (e.Column.FieldName == "IsRecordedStatus")
            {
                var items = new List<object>()
                {
                    new CustomComboBoxItem()
                    {
                        DisplayValue = Properties.Resources.NoRecord,
                        EditValue = Properties.Resources.NoRecord
                    },
                    new CustomComboBoxItem()
                    {
                        DisplayValue = Properties.Resources.Record,
                        EditValue = Properties.Resources.Record
                    }
                };

                e.ComboBoxEdit.ItemsSource = items;
            }
        }
    }
}

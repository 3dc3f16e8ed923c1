/*
 * Collects a new recording folder path and archive quota in gigabytes, checks them, and on success
 * builds a RecordFolderViewModel that the caller reads after DialogResult becomes true. Browsing
 * for a folder reads the drive's free space, either from the shared driveSpaces dictionary or from
 * the drive itself, and stores it in _availableSpace. That value, with the fixed minimum, drives
 * whether the quota spinner and Add button are enabled and which warning tooltip shows. Pressing
 * Add runs the checks in order, asks for confirmation when the folder already holds files, and
 * registers the drive in driveSpaces if it is not there yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.ViewModels.Archive;
using JALTEVIK.ViewModels.Archive.Interface;
using SelleNix.Helpers;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Логика взаимодействия для AddFolderDialog.xaml
    /// </summary>
    public partial class AddFolderDialog
    {
        /// <summary>
        /// Bytes per gigabyte, 1024^3 = 1073741824, used to turn byte counts from DriveHelper into
        /// whole gigabytes and back.
        /// </summary>
        public const long BYTES_IN_GB = 1024L * 1024 * 1024;

        #region Properties

        /// <summary>
        /// Stays null until Add passes every check, so callers should read it only when the dialog
        /// returned true.
        /// </summary>
        public RecordFolderViewModel RecordFolderViewModel
        {
            get { return _recordFolderViewModel; }
        }

        public static string TitleText
        {
            get { return StringsResources.AddRecordFolderTitle; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Minimum archive size, compared directly with gigabyte values such as _availableSpace and
        /// the spinner value.
        /// </summary>
        private readonly int _minDriveSpace;
        private readonly ICollection<IRecordFolderViewModel> _recordFolderViewModels;
        /// <summary>
        /// Dictionary owned by the caller and keyed by the first character of a path; Add inserts
        /// into it, so the caller sees new drives afterwards.
        /// </summary>
        private readonly IDictionary<string, DriveSpace> _driveSpaces;
        private RecordFolderViewModel _recordFolderViewModel;
        private readonly IVideoArchiveViewModel _videoArchiveViewModel;
        /// <summary>
        /// Free space on the chosen folder's drive in whole gigabytes; it stays 0 until a folder is
        /// browsed, which ChangeSpinEditState treats as nothing chosen.
        /// </summary>
        private long _availableSpace;

        #endregion

        #region Constructor

        public AddFolderDialog(IVideoArchiveViewModel videoArchiveViewModel,
                                ICollection<IRecordFolderViewModel> recordFolderViewModels,
                                IDictionary<string, DriveSpace> driveSpaces)
        {
            _videoArchiveViewModel = videoArchiveViewModel;
            _recordFolderViewModels = recordFolderViewModels;
            _driveSpaces = driveSpaces;
            _minDriveSpace = ApplicationConstants.DefaultMinArchiveDirSize;

            // Named controls exist only after InitializeComponent, so the spinner can be set only
            // from this point on.
            InitializeComponent();
            ArchiveSpaceSpinEdit.Value = _minDriveSpace;
        }

        #endregion

        #region Event handlers

        private void AddButton_OnClick(object sender, RoutedEventArgs e)
        {
            string path = PathTextBox.Text;

            // The checks run in this order and the first failing one shows its message and leaves
            // the dialog open; only when all pass does the else branch build the folder.
            if (!Directory.Exists(path))
            {
                //Если папка не найдена, выводим сообщение об этом
                MessageBox.Show(StringsResources.FolderNotFoundMessage, StringsResources.ErrorTitle,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (CheckDuplicateFolder(path, _recordFolderViewModels))
            {
                //Проверяем, что добавляемая папка не дублируется
                MessageBox.Show(StringsResources.FolderAlreadyAddedMessage, StringsResources.ErrorTitle,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (CheckFolderIsSubFolder(path, _recordFolderViewModels))
            {
                MessageBox.Show(StringsResources.FolderIsSubFolderMessage, StringsResources.ErrorTitle,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (VideoArchiveViewModel.IsApplicationFolder(PathTextBox.Text))
            {
                MessageBox.Show(StringsResources.ArchiveFolderSameAsApplicationDirectory,
                                StringsResources.ErrorTitle,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (PathTextBox.Text.Equals(_videoArchiveViewModel.ArchiveSettingsModel.SnapShotFolder))
            {
                MessageBox.Show(StringsResources.ArchiveFolderSameAsSnapshotDirectory,
                                StringsResources.ErrorTitle,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!DriveHelper.IsDirectoryWritable(PathTextBox.Text))
            {
                MessageBox.Show(StringsResources.NotEnoughPrivileges, StringsResources.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // decimal.ToInt64 drops the fraction, so a spinner value of 10.7 becomes a 10 GB
                // quota.
                long archiveSpace = decimal.ToInt64(ArchiveSpaceSpinEdit.Value);

                //Если каталог не пустой, попросить у пользователя подтверждения на добавление
                if (!DriveHelper.IsFolderEmpty(path))
                {
                    // The quota is converted to bytes for the comparison, e.g. 5 GB gives 5 *
                    // 1073741824 = 5368709120 bytes, and a folder at or above that gets the
                    // larger-than-quota warning instead of the plain not-empty one.
                    if (DriveHelper.FolderSize(path) >= archiveSpace*BYTES_IN_GB)
                    {
                        var questionDialog = new QuestionDialogView(StringsResources.RecordFolderSizeLargerThanQuotaMessage,
                                                                    StringsResources.AddRecordFolderTitle,
                                                                    StringsResources.YesButtonText,
                                                                    StringsResources.CancelButtonText) {Owner = this};
                        questionDialog.ShowDialog();
                        // Only an explicit false cancels; any other result of the question dialog
                        // lets the add go on.
                        if (questionDialog.DialogResult == false) return;
                    }
                    else
                    {
                        var questionDialog = new QuestionDialogView(StringsResources.RecordFolderNotEmptyMessage,
                                                                    StringsResources.AddRecordFolderTitle,
                                                                    StringsResources.YesButtonText,
                                                                    StringsResources.CancelButtonText) {Owner = this};
                        questionDialog.ShowDialog();
                        if (questionDialog.DialogResult == false) return;
                    }
                }

                // The drive key is just the first character of the path, matching the keys
                // BrowseButton_OnClick looks up.
                string driveLetter = path.Substring(0, 1);
                if (!_driveSpaces.ContainsKey(driveLetter))
                {
                    _driveSpaces.Add(driveLetter, new DriveSpace
                    {
                        FreeSpace = DriveHelper.GetFreeSpaceOnDrive(path)
                    });
                }
                
                // The view model receives the DriveSpace stored under the path's drive key, so it
                // is the same entry other code finds in driveSpaces.
                _recordFolderViewModel = new RecordFolderViewModel(_videoArchiveViewModel, new RecordFolder(), _driveSpaces[driveLetter])
                {
                    IsNew = true,
                    Path = path,
                    ArchiveSpaceInGb = archiveSpace
                };
                DialogResult = true;
                Close();
            }
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BrowseButton_OnClick(object sender, RoutedEventArgs e)
        {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

            // Fields and labels update only when the helper returns true; otherwise the previous
            // selection and space values stay.
            if (FolderBrowserDialogHelper.CheckedFolderForRecording(folderBrowserDialog))
            {
                PathTextBox.Text = folderBrowserDialog.SelectedPath;
                PathTextBox.ToolTip = folderBrowserDialog.SelectedPath;
                string driveLetter = PathTextBox.Text.Substring(0, 1);

                // A cached drive entry is used first; otherwise free bytes are divided by
                // BYTES_IN_GB with integer division, so 1.5 GB free shows as 1.
                _availableSpace = _driveSpaces.ContainsKey(driveLetter)
                                ? _driveSpaces[driveLetter].FreeSpaceInGb
                                : DriveHelper.GetFreeSpaceOnDrive(folderBrowserDialog.SelectedPath)/BYTES_IN_GB;
                AvailableSpaceTextBlock.Text = _availableSpace.ToString();
                TotalSpaceTextBlock.Text =
                    (DriveHelper.GetTotalSpaceOnDrive(folderBrowserDialog.SelectedPath)/BYTES_IN_GB).ToString();

                // Available space below the minimum is shown in orange-red; the same test colours
                // the units label on the next line.
                AvailableSpaceTextBlock.Foreground = _availableSpace < _minDriveSpace ? System.Windows.Media.Brushes.OrangeRed : System.Windows.Media.Brushes.Black;
                AvailableSpaceUnitsTextBlock.Foreground = _availableSpace < _minDriveSpace ? System.Windows.Media.Brushes.OrangeRed : System.Windows.Media.Brushes.Black;

                // The enable states are computed from the new _availableSpace before the spinner
                // value changes below.
                ChangeSpinEditAvailability();
                ChangeAddButtonAvailability();

                // The spinner starts at the smaller of free space and minimum: with a minimum of
                // 10, 3 GB free gives 3 and 50 GB free gives 10.
                ArchiveSpaceSpinEdit.Value = _availableSpace > _minDriveSpace ? _minDriveSpace : _availableSpace;
            }
        }

        private void ChangeSpinEditAvailability()
        {
            // The spinner is usable only once a path is set and the drive has more than the
            // minimum free.
            ArchiveSpaceSpinEdit.IsEnabled = !IsTextBoxEmpty() && IsDriveSpaceEnough();
        }

        #endregion

        #region Utility functions

        private static bool CheckFolderIsSubFolder(string path,
                                                   IEnumerable<IRecordFolderViewModel> recordFolderViewModels)
        {
            return VideoArchiveViewModel.CheckFolderIsSubFolder(path, recordFolderViewModels);
        }

        private static bool CheckDuplicateFolder(string path,
                                                 IEnumerable<IRecordFolderViewModel> recordFolderViewModels)
        {
            return VideoArchiveViewModel.CheckDuplicateFolder(path, recordFolderViewModels);
        }

        private void PART_CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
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

        /// <summary>
        /// Every value change re-checks the quota and updates both the Add button and the spinner's
        /// border and tooltip.
        /// </summary>
        private void ArchiveSpaceSpinEdit_OnEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ChangeAddButtonAvailability();
            ChangeSpinEditState();
        }

        private void ChangeAddButtonAvailability()
        {
            AddButton.IsEnabled = IsArchiveSpaceCorrect();
        }

        private void ChangeSpinEditState()
        {
            // With no space figure yet the tooltip is just hidden and the border is left as it is.
            if (_availableSpace == 0)
            {
                tooltip.IsOpen = false;
            }
            else if (_availableSpace < _minDriveSpace)
            {
                SpinEditBorder.BorderBrush = System.Windows.Media.Brushes.OrangeRed;
                tooltip.IsOpen = true;
                tooltip_text.Text = string.Format(StringsResources.RestrictionSelectedDiskVolume, _minDriveSpace);
            }
            else if (IsArchiveSpaceCorrect() || IsTextBoxEmpty())
            {
                SpinEditBorder.BorderBrush = System.Windows.Media.Brushes.Transparent;
                ArchiveSpaceSpinEdit.ToolTip = null;
                tooltip.IsOpen = false;
            }
            else
            {
                SpinEditBorder.BorderBrush = System.Windows.Media.Brushes.OrangeRed;
                tooltip.IsOpen = true;
                // Any other value is out of range, so the warning shows both the available space
                // and the minimum.
                tooltip_text.Text = string.Format(StringsResources.WrongArchiveSpaceValueToolTipText, _availableSpace, _minDriveSpace);
            }
        }

        private bool IsArchiveSpaceCorrect()
        {
            // Compares the spinner value with the drive's free gigabytes using the shared rule in
            // VideoArchiveViewModel.
            return VideoArchiveViewModel.IsArchiveSpaceCorrect(ArchiveSpaceSpinEdit.Value, _availableSpace);
        }

        private bool IsDriveSpaceEnough()
        {
            // Strictly greater: with a minimum of 10, exactly 10 GB free counts as not enough.
            return _availableSpace > _minDriveSpace;
        }

        private bool IsTextBoxEmpty()
        {
            // Only the exact empty string counts as empty.
            return PathTextBox.Text == string.Empty;
        }

        #endregion
    }
}

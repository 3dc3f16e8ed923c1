/*
 * Sets up the default video archive folder and snapshot folder for the archive. On construction it
 * lists free space for each drive, then takes the drive with the most free space and creates a
 * snapshot folder there. If that drive has at least the minimum size, it also creates a uniquely
 * named archive folder and proposes about 70% of the drive's free space, rounded to tens of GB.
 * Three validity flags (drive space, spin edit value, snapshot folder) are updated by the
 * handlers, and SetContinueButtonEnabling combines them. Continue checks the paths, asks for
 * confirmation on a non-empty folder, builds the RecordFolder and hides the window. Closed deletes
 * the folders this window created when they were not kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Helpers;
using JALTEVIK.ViewModels.Archive;
using Application = System.Windows.Application;
using FolderBrowserDialogHelper = SelleNix.Helpers.FolderBrowserDialogHelper;

namespace SelleNix.Views.Dialogs.VideoArchive
{
    /// <summary>
    ///     Interaction logic for AddDefaultFolderDialog.xaml
    /// </summary>
    public partial class AddDefaultFolderDialog
    {
        /// <summary>
        /// Drive free space is converted to GB by integer division with this value, so fractional
        /// GB are dropped: 7.9 GB shows as 7.
        /// </summary>
        public const long BytesInGb = 1024 * 1024 * 1024;

        // fraction of free space, allowed for archive usage
        public const double ArchiveSpaceRatio = 0.7;

        public const string NoDrivesLargerThanFiveGbWarnText =
            "На дисках компьютера недостаточно места для размещения видеоархива";

        private string _defaultPath;

        /// <summary>
        /// Set only by Continue; the Closed handler reads it to decide whether the created folders
        /// are kept.
        /// </summary>
        private bool _continueClicked;

        /// <summary>
        /// Lower bound in GB, both for the spin edit value and for a drive to be accepted.
        /// </summary>
        private readonly int _minimumArchiveSizeGb;

        private IRecordFolder _defaultRecordFolder;

        private string _defaultSnapshotPath;

        /// <summary>
        /// True only when CreateSnapshotFolder made the folder itself, so Closed never deletes a
        /// folder that already existed.
        /// </summary>
        private bool _snapshotFolderCreated;

        private bool _validSpinEditValue;

        private bool _validDriveSpace;

        private bool _validSnapshotFolder;

        /// <summary>
        /// Upper bound in GB for the spin edit, normally the chosen drive's whole free space.
        /// </summary>
        private long _maxValue;

        public AddDefaultFolderDialog()
        {
            InitializeComponent();
            _minimumArchiveSizeGb = ApplicationConstants.DefaultMinArchiveDirSize;
            Init();
        }

        public IRecordFolder DefaultRecordFolder 
        {
            get {return _defaultRecordFolder;}
        }

        /// <summary>
        /// Falls back to the auto-created snapshot path when the text box has been cleared.
        /// </summary>
        public string DefaultSnapshotFolder
        {
            get
            {
                return String.IsNullOrEmpty(SnapshotPathTextBox.Text) 
                    ? _defaultSnapshotPath :
                    SnapshotPathTextBox.Text;
            }       
        } 

        private void Init()
        {
            // Maps each drive key to its free bytes; the two item controls are filled in step so
            // their rows line up.
            var drivesInfo = DriveHelper.GetFreeSpaceOnDrives();

            foreach (var drive in drivesInfo)
            {
                string desc = "Свободного места на диске " + drive.Key;
                // E.g. 53,687,091,200 free bytes / BytesInGb = 50, shown as "50 Гб".
                string freeSpace = String.Concat((drive.Value / BytesInGb), " Гб");
                DrivesItemsControl.Items.Add(desc);
                DrivesSizesItemsControl.Items.Add(freeSpace);
            }

            try
            {
                AutoCreateDefaultFolder(drivesInfo);   
            }
            catch
            {
                // Any failure during the automatic setup is reported as missing write rights,
                // whatever its actual cause; Continue waits for a folder chosen by Browse.
                _validDriveSpace = false;
                SetContinueButtonEnabling();
                MessageBox.Show("Отсутствуют права на запись!", "Ошибка создания директории архива", MessageBoxButton.OK);
            }
        }

        private void AutoCreateDefaultFolder(IDictionary<string, long> drivesInfo)
        {
            // Ties go to the first key with the largest value. An empty dictionary makes Max throw
            // InvalidOperationException, which lands in Init's catch.
            long driveSpace = drivesInfo.Max(drive => drive.Value);
            string currentDrive = drivesInfo.First(drive => drive.Value == driveSpace).Key;

            long driveSpaceGb = driveSpace / BytesInGb;

            // The snapshot folder is created before the size check, so it exists even when the
            // drive is too small.
            SnapshotPathTextBox.Text = CreateSnapshotFolder(currentDrive);

            // On a too-small drive no archive folder is created, and Browse and the spin edit are
            // both disabled.
            if(driveSpaceGb < _minimumArchiveSizeGb)
            {
                _validDriveSpace = false;
                SetContinueButtonEnabling();
                BrowseButton.IsEnabled = false;
                ArchiveSpaceSpinEdit.IsEnabled = false;
                SpinEditBorder.BorderBrush = Brushes.OrangeRed;
                tooltip.IsOpen = true;
                tooltip_text.Text = String.Format(StringsResources.RestrictionSelectedDiskVolume, _minimumArchiveSizeGb);
                return;
            }

            // The bound is set before the value, so the change handler checks against this drive
            // if it fires.
            _maxValue = driveSpaceGb;
            ArchiveSpaceSpinEdit.Value = CalcArchiveSpace(driveSpaceGb);
            _validDriveSpace = true;
            SetContinueButtonEnabling();
            // The archive folder is created last and only on a drive that passed the check; its
            // path is stored in _defaultPath for cleanup.
            PathTextBox.Text = CreateArchiveFolder(currentDrive);
        }

        private long CalcArchiveSpace(long driveSpace)
        {
            // E.g. 250 GB: 250*0.7 = 175, /10 = 17.5, Math.Round (to even) gives 18, *10 = 180 GB.
            // Results under the minimum are raised to the minimum.
            long returnSpace = (long) (Math.Round(driveSpace*ArchiveSpaceRatio/10)*10);
            if (returnSpace < _minimumArchiveSizeGb)
                returnSpace = _minimumArchiveSizeGb;
            return returnSpace;
        }

        private string CreateArchiveFolder(string driveLetter)
        {
            // Пытаемся создать папку на диске
            var result = driveLetter + "VideoFiles";
            // The name is concatenated straight onto the key, so the key must already end with a
            // separator, as in "D:\".
            if (Directory.Exists(result))
            {
                // Takes the first free numbered name: if "VideoFiles" exists, "VideoFiles (1)" is
                // tried, then "VideoFiles (2)", and so on.
                for (int i = 1; i < Int32.MaxValue; i++)
                {
                    var path = result + " (" + i + ")";
                    if (Directory.Exists(path)) continue;
                    result = path;
                    break;
                }
            }

            // A failure here propagates up to Init's catch.
            Directory.CreateDirectory(result);
            _defaultPath = result;
            return result;
        }

        private string CreateSnapshotFolder(string driveLetter)
        {
            var result = driveLetter + "SnapshotFiles";

            // An existing folder is reused and not flagged for deletion.
            if (!Directory.Exists(result))
            {
                Directory.CreateDirectory(result);  
                _snapshotFolderCreated = true;
            }

            _defaultSnapshotPath = result;
            _validSnapshotFolder = true;

            return result;
        }

        private void Browse_OnClick(object sender, RoutedEventArgs e)
        {
            // When the helper returns false, nothing in the dialog changes.
            using var dialog = new System.Windows.Forms.FolderBrowserDialog();

            if (!FolderBrowserDialogHelper.CheckedFolderForRecording(dialog))
            {
                return;
            }

            // The path is shown before the write check, so the user sees which folder was
            // rejected.
            PathTextBox.Text = dialog.SelectedPath;
            PathTextBox.ToolTip = dialog.SelectedPath;

            // An unwritable folder clears only the drive flag and disables the spin edit; the
            // snapshot state is untouched.
            if (!DriveHelper.IsDirectoryWritable(dialog.SelectedPath))
            {
                _validDriveSpace = false;
                SetContinueButtonEnabling();
                SpinEditBorder.BorderBrush = Brushes.OrangeRed;
                tooltip.IsOpen = true;
                tooltip_text.Text = StringsResources.NoRightsWriteToFolder;
                ArchiveSpaceSpinEdit.IsEnabled = false;
                return;
            }

            // Free space on the chosen folder's drive, in whole GB.
            long driveSpace = DriveHelper.GetFreeSpaceOnDrive(dialog.SelectedPath)/BytesInGb;
            
            //Обработка серого диска
            if (driveSpace < _minimumArchiveSizeGb)
            {
                // Shows the real free space in the disabled spin edit and blocks Continue until
                // another folder is picked.
                ArchiveSpaceSpinEdit.Value = driveSpace;
                _maxValue = 6;
                ArchiveSpaceSpinEdit.IsEnabled = false;
                _validDriveSpace = false;
                SetContinueButtonEnabling();
                SpinEditBorder.BorderBrush = Brushes.OrangeRed;
                tooltip.IsOpen = true;
                tooltip_text.Text = String.Format(StringsResources.RestrictionSelectedDiskVolume, _minimumArchiveSizeGb);
                return;
            }

            // On success both the drive and spin-edit flags are set directly here, and the warning
            // styling is cleared.
            ArchiveSpaceSpinEdit.Value = CalcArchiveSpace(driveSpace);
            _validDriveSpace = true;
            _validSpinEditValue = true;
            SetContinueButtonEnabling();
            ArchiveSpaceSpinEdit.IsEnabled = true;
            SpinEditBorder.BorderBrush = Brushes.Transparent;
            ArchiveSpaceSpinEdit.ToolTip = null;
            tooltip.IsOpen = false;
            _maxValue = driveSpace;
        }

        /// <summary>
        /// Uses _defaultPath, which is set only when the window auto-created an archive folder.
        /// </summary>
        private void AddDefaultFolderDialog_OnClosed(object sender, EventArgs e)
        {
            // Если после закрытия окна оказалось, что для архива выбрана другая папка, тогда удаляем созданную в окне папку
            if (_defaultPath != null &&
                (_continueClicked && _defaultPath != PathTextBox.Text || !_continueClicked))
            {
                // The folder is removed when the window closes without Continue, or when Continue
                // accepted a different path. The non-recursive Delete succeeds only on an empty
                // folder.
                if (Directory.Exists(_defaultPath))
                {
                    Directory.Delete(_defaultPath);
                }
            }

            // Uses the same rule as the archive folder, for a snapshot folder this window created. It
            // compares against SnapshotPathTextBox, which may differ from DefaultSnapshotFolder when
            // the box is empty.
            if (_snapshotFolderCreated && _defaultSnapshotPath != null &&
        (_continueClicked && _defaultSnapshotPath != SnapshotPathTextBox.Text || !_continueClicked))
            {
                if (Directory.Exists(_defaultSnapshotPath))
                {
                    Directory.Delete(_defaultSnapshotPath);
                }
            }
        }

        private void ContinueButton_OnClick(object sender, RoutedEventArgs e)
        {  
            // проверка на папку архива
            if (VideoArchiveViewModel.IsApplicationFolder(PathTextBox.Text))
            {
                MessageBox.Show(StringsResources.ArchiveFolderSameAsApplicationDirectory, StringsResources.ErrorTitle,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // проверка папки архива и снапшота
            if (PathTextBox.Text.Equals(SnapshotPathTextBox.Text))
            {
                MessageBox.Show(StringsResources.ArchiveFolderSameAsSnapshotDirectory, StringsResources.ErrorTitle,
                   MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // decimal.ToInt64 truncates, so 99.9 becomes 99 GB.
            long collectedSize = decimal.ToInt64(ArchiveSpaceSpinEdit.Value);

            // A non-empty folder needs confirmation, and the message depends on the quota. E.g.
            // with a 100 GB quota, a folder holding 120 GB gets the "larger than quota" question.
            if (!DriveHelper.IsFolderEmpty(PathTextBox.Text))
            {
                if (DriveHelper.FolderSize(PathTextBox.Text) >= collectedSize * BytesInGb)
                {
                    var viewQuest = new QuestionDialogView(StringsResources.RecordFolderSizeLargerThanQuotaMessage,
                        StringsResources.AddRecordFolderTitle, StringsResources.YesButtonText,
                        StringsResources.CancelButtonText, null) {Owner = this};
                    viewQuest.ShowDialog();
                    // Only an explicit false cancels; a null DialogResult lets Continue go ahead.
                    if (viewQuest.DialogResult == false) return;
                }
                else
                {
                    var viewQuest = new QuestionDialogView(StringsResources.RecordFolderNotEmptyMessage,
                        StringsResources.AddRecordFolderTitle, StringsResources.YesButtonText,
                        StringsResources.CancelButtonText, null) {Owner = this};
                    viewQuest.ShowDialog();
                    if (viewQuest.DialogResult == false) return;
                }
            }

            // Set before the dialog is hidden so Closed keeps the chosen folders.
            _continueClicked = true;
            // MaxSize is in bytes: a spin value of 180 gives 180 * BytesInGb. The cast truncates
            // any fraction.
            _defaultRecordFolder = new RecordFolder()
            {
                Id = 0,
                MaxSize = (long)ArchiveSpaceSpinEdit.Value * BytesInGb,
                Path = PathTextBox.Text
            };

            DialogResult = true;
            Hide();

        }

        private void ArchiveSpaceSpinEdit_OnEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Any non-decimal new value, such as null, becomes 0 and then fails the minimum check.
            long collectSize =  e.NewValue is decimal 
                ? (long) (decimal) e.NewValue : 0;

            // The range is inclusive. E.g. with _maxValue 250, an entry of 260 is invalid, and the
            // tooltip shows both the maximum and the minimum.
            if(collectSize >= _minimumArchiveSizeGb && collectSize <= _maxValue)
            {
                _validSpinEditValue = true;
                SpinEditBorder.BorderBrush = Brushes.Transparent;
                ArchiveSpaceSpinEdit.ToolTip = null;
                tooltip.IsOpen = false;
            }
            else
            {
                _validSpinEditValue = false;
                SpinEditBorder.BorderBrush = Brushes.OrangeRed;
                tooltip.IsOpen = true;
                tooltip_text.Text = String.Format(StringsResources.WrongArchiveSpaceValueToolTipText, _maxValue,
                    _minimumArchiveSizeGb);
            }

            SetContinueButtonEnabling();
        }

        /// <summary>
        /// Continue is enabled only while all three flags are true; every handler that changes a
        /// flag calls this afterwards.
        /// </summary>
        private void SetContinueButtonEnabling()
        {
            if (_validDriveSpace && _validSpinEditValue && _validSnapshotFolder)
            {
                ContinueButton.IsEnabled = true;
            }
            else
            {
                ContinueButton.IsEnabled = false;
            }
        }

        private void SnapshotBrowseButton_OnClick(object sender, RoutedEventArgs e)
        {
            using var dialog = new System.Windows.Forms.FolderBrowserDialog();

            // When the helper returns false, the current snapshot path stays.
            if (!SnapshotArchiveViewModel.CheckedFolderForSnapshot(dialog))
            {
                return;
            }

            SnapshotPathTextBox.Text = dialog.SelectedPath;
            SnapshotPathTextBox.ToolTip = dialog.SelectedPath;

            // An unwritable folder clears only the snapshot flag; the archive folder flags are
            // left as they were.
            if (!DriveHelper.IsDirectoryWritable(dialog.SelectedPath))
            {
                _validSnapshotFolder = false;
                SetContinueButtonEnabling();
                SnapshotWarningTextBlock.Text = "У вас недостаточно прав для записи в эту папку";
                SnapshotWarningTextBlock.Visibility = Visibility.Visible;
                return;
            }

            _validSnapshotFolder = true;
            SetContinueButtonEnabling();
            SnapshotWarningTextBlock.Text = "";
            SnapshotWarningTextBlock.Visibility = Visibility.Collapsed;
        }
       }
}

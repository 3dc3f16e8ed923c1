/*
 * Edits the archive quota of an existing recording folder and shows the drive and folder space
 * figures derived from its view model. Saving writes the new quota back into the same view model
 * and sets DialogResult to true. An unchanged value, or a smaller quota while the folder is
 * recording, closes the dialog without changing the model.
 */
using System;
using System.Windows;
using JALTEVIK.ViewModels.Archive.Interface;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Логика взаимодействия для EditFolderDialog.xaml
    /// </summary>
    public partial class EditFolderDialog
    {
        public const long BYTES_IN_GB = 1024L * 1024 * 1024;

        #region Properties

        public IRecordFolderViewModel RecordFolderViewModel
        {
            get { return _recordFolderViewModel; }
        }

        #endregion

        #region Fields

        private readonly IRecordFolderViewModel _recordFolderViewModel;
        /// <summary>
        /// Supplied by the caller and asked on each save whether the folder currently has
        /// recordings running.
        /// </summary>
        private readonly Func<IRecordFolderViewModel, bool> _isFolderRecording;

        #endregion

        #region Constructor

        public EditFolderDialog(IRecordFolderViewModel recordFolderViewModel, Func<IRecordFolderViewModel, bool> isFolderRecording)
        {
            _recordFolderViewModel = recordFolderViewModel;
            _isFolderRecording = isFolderRecording;

            InitializeComponent();
            
            ArchiveSpaceSpinEdit.Value = recordFolderViewModel.ArchiveSpaceInGb;
            PathTextBlock.Text = recordFolderViewModel.Path;
            TotalSpaceTextBlock.Text = recordFolderViewModel.TotalDriveSpaceInGb.ToString();
            // Free drive space is shown as total minus used, e.g. 500 total and 320 used gives
            // 180.
            AvailableSpaceTextBlock.Text = (recordFolderViewModel.TotalDriveSpaceInGb -
                                            recordFolderViewModel.UsedDriveSpaceInGb).ToString();
            ReservedSpaceTextBlock.Text = recordFolderViewModel.ArchiveSpaceInGb.ToString();
            // Space used in the folder is quota minus free archive space, e.g. 100 quota with 30
            // free gives 70.
            UsedFolderSpaceTextBlock.Text = (recordFolderViewModel.ArchiveSpaceInGb -
                                             recordFolderViewModel.FreeArchiveSpaceInGb).ToString();
        }

        #endregion

        #region Event handlers

        private void SaveButton_OnClick(object sender, RoutedEventArgs e)
        {
            //если значение не поменялось, закрывем окно.
            if (ArchiveSpaceSpinEdit.Value == _recordFolderViewModel.ArchiveSpaceInGb)
            {
                Close();
                return;
            }

            // Only shrinking is refused while the folder records; a larger quota goes through.
            if (_isFolderRecording(_recordFolderViewModel) == true && ArchiveSpaceSpinEdit.Value < _recordFolderViewModel.ArchiveSpaceInGb)
            {
                MessageBox.Show("В данную папку в текущий момент времени ведутся записи. Для редактирования папки сначала остановите все записи.",
                                "Редактирование папки видеоархива.", MessageBoxButton.OK);
                Close();
                return;
            }
            // The cast drops any fraction, so 12.9 becomes a 12 GB quota; setting DialogResult
            // then closes the modal window.
            _recordFolderViewModel.ArchiveSpaceInGb = (long) ArchiveSpaceSpinEdit.Value;
            DialogResult = true;
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}

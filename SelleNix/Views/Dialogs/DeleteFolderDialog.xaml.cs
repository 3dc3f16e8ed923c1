/*
 * Confirmation window for deleting a record folder. The caller supplies the folder, a predicate
 * that says whether it is being recorded into, and a delete callback. Delete first asks the
 * predicate: if it returns true, a warning is shown and the window stays open. Otherwise the
 * callback receives the folder and the state of DeleteAllRadioButton, and the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JALTEVIK.ViewModels.Archive.Interface;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for DeleteFolderDialog.xaml
    /// </summary>
    public partial class DeleteFolderDialog : Window
    {
        #region - Fields -

        private readonly IRecordFolderViewModel _recordFolderViewModel;
        private readonly Func<IRecordFolderViewModel, bool> _isRecordingFolderFunc;
        private readonly Action<IRecordFolderViewModel, bool> _deleteFolderAction;

        #endregion

        #region .ctor

        /// <summary>
        /// Builds the UI only; the callbacks that Delete uses are set only by the three-argument
        /// constructor.
        /// </summary>
        public DeleteFolderDialog()
        {
            InitializeComponent();
        }

        public DeleteFolderDialog(IRecordFolderViewModel recordFolderViewModel, Func<IRecordFolderViewModel, bool> isRecordingFolderFunc, Action<IRecordFolderViewModel, bool> deleteFolderAction)
            : this()
        {
            _recordFolderViewModel = recordFolderViewModel;
            _isRecordingFolderFunc = isRecordingFolderFunc;
            _deleteFolderAction = deleteFolderAction;
        }

        #endregion

        private void CancelButton_OnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            Close();
        }

        private void DeleteButton_OnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // A folder still receiving recordings is not deleted; the user gets an OK-only message
            // box instead.
            if (_isRecordingFolderFunc(_recordFolderViewModel))
                MessageBox.Show("В данную папку в текущий момент времени ведутся записи. Для удаления папки сначала остановите все записи.", "Предупреждение", MessageBoxButton.OK);
            else
            {
                // IsChecked is a nullable bool, and its Value is passed as the callback's second
                // argument.
                _deleteFolderAction(_recordFolderViewModel, DeleteAllRadioButton.IsChecked.Value);
                Close();
            }
        }
    }
}

/*
 * Shows an ActionViewModel as its data context and reacts to its abort and finish events. Both
 * handlers queue their work on the window's dispatcher and show a message box owned by the window.
 * The window then closes unless the user asks for a retry. App shuts down when its main window
 * closes, so closing this window ends the program.
 */
using System;
using System.Windows;
using ExportImportUtilite.Actions;
using System.Threading;
using System.Windows.Shell;
using ExportImportUtilite.CustomEventArgs;

namespace ExportImportUtilite
{
    /// <summary>
    /// Логика взаимодействия для ExportImportWindow.xaml
    /// </summary>
    public partial class ExportImportWindow : Window
    {
        /// <summary>
        /// Kept so the finished handler can run StartCommand again when the user retries.
        /// </summary>
        private ActionViewModel _viewModel;

        public ExportImportWindow(ActionViewModel viewModel)
        {
            // Компонент инициализации xaml-кода
            InitializeComponent();
            // viewModel
            _viewModel = viewModel;
            // Установка viewModel в качестве контекста данных
            DataContext = _viewModel;
            // Подписка на события
            viewModel.OperationAborted += model_OperationAborted;
            viewModel.OperationFinished += model_OperationFinished;
        }

        private void model_OperationAborted(object sender, ActionEventArgs e)
        {
            // Принудительное выполнение в главном потоке окна
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Изменить состояние элемента taskBar на нормальное для отображения сообщения
                    // и исключения со стороны винды, в случае ошибки
                    TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Indeterminate;
                    MessageBox.Show(this, e.Message, "Отмена", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // закрытие окна
                    Close();
                }));
        }

        private void model_OperationFinished(object sender, ActionEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (e.ActionStatus == OperationStatuses.OperationSuccessfull)
                    {
                        MessageBox.Show(this, e.Message, "Готово", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    // A busy file or a timeout offers OK or Cancel. OK restarts the action through
                    // StartCommand and returns, leaving the window open, while Cancel falls
                    // through to Close.
                    if (e.ActionStatus == OperationStatuses.FileIsBusy || e.ActionStatus == OperationStatuses.Timeout)
                    {
                        var result = MessageBox.Show(this, e.Message, "Ошибка", MessageBoxButton.OKCancel,
                            MessageBoxImage.Error);

                        if (result == MessageBoxResult.OK)
                        {
                            _viewModel.StartCommand.Execute(null);
                            return;
                        }
                    }
                    // Reached after success, after a declined retry, and for any other status,
                    // which closes without a message.
                    Close();
                }));
        }
    }
}

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using ExportImportUtilite.Actions;
using GalaSoft.MvvmLight.Threading;

namespace ExportImportUtilite
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    /// 
    public partial class App : Application
    {
        /// <summary>
        /// Set from the third command-line argument in OnStartup; ImportAction and OnExit compare
        /// process paths against it, so it must be assigned before the action starts.
        /// </summary>
        public static string PathToGarvoLixApplication;

        static App()
        {
            // Must run on the UI thread before any code that marshals through DispatcherHelper.
            DispatcherHelper.Initialize();
        }

        /// <summary>
        /// Expects at least three arguments: source file, target file and the path of the program
        /// to wait for; with fewer, indexing throws before the window appears.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Диспетчер ViewModel-ей
            var viewModel = new ActionViewModel(new ImportAction(e.Args[0], e.Args[1], e.Args[2]));
            // Путь к "VSS.exe"
            PathToGarvoLixApplication = e.Args[2];
            // Окно импорта/экспорта
            var exportImportWindow = new ExportImportWindow(viewModel)
                {
                    // Положение - центр экрана
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
            // Устанавливаем ссылку на главное окно
            Current.MainWindow = exportImportWindow;

            // Установка режима выключения окна
            Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            // Показываем главное окно
            exportImportWindow.Show();
            // Выполнение команды в viewModel
            viewModel.StartCommand.Execute(null);

            // The window is shown and the import is started before the base startup call.
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Если принятая программа не запущена (имя процесса - имя её файла) - её запуск
            if (!Process.GetProcessesByName(Path.GetFileNameWithoutExtension(PathToGarvoLixApplication)).Any(x => string.Equals(x.MainModule.FileName, PathToGarvoLixApplication)))
            {
                Process.Start(PathToGarvoLixApplication);
            }

            base.OnExit(e);
        }
    }
}

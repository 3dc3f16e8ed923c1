/*
 * Starts the application as a single instance and runs it from login through shutdown. The static
 * constructor claims a named mutex, and the instance constructor wires logging, exception handlers
 * and services taken from the IoC container. OnStartup shows the login window, first asking for a
 * default record folder if none was chosen. The LoggedIn handler then loads the archive, rules and
 * main window and starts the network and integration services. OnExit stops recording and logs out
 * only for an authenticated user. Both unhandled-exception handlers append the innermost
 * exception's details to logs\App.log under the working directory.
 */
namespace SelleNix
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    using DevExpress.Xpf.Core;

    using GalaSoft.MvvmLight.Threading;

    using IoCService;

    using NLog;

    using JALTEVIK.BusinessLogic;
    using JALTEVIK.BusinessLogic.Archive;
    using JALTEVIK.BusinessLogic.Archive.Interfaces;
    using JALTEVIK.BusinessLogic.Archive.ManualRecordController;
    using JALTEVIK.BusinessLogic.Repository.Interfaces;
    using JALTEVIK.BusinessLogic.RuleService;
    using JALTEVIK.BusinessLogic.Security;
    using JALTEVIK.BusinessLogic.SystemLog;
    using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;
    using JALTEVIK.Integration;
    using JALTEVIK.Integration.WCF;

    using SelleNix.Server;
    using SelleNix.Views;
    using SelleNix.Views.Dialogs.VideoArchive;
    using SelleNix.Views.Security;

    using SdkWrapper;

    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        ///     Перечень констант для файла с mutex
        /// </summary>
        private const string MutexAppName = "90DDCD19-CDF1-44AF-B229-D58687C557F2";

        /// <summary>
        ///     Файл ошибок
        /// </summary>
        private const string LogFileName = "\\logs\\App.log";

        /// <summary>
        ///     Мьютекс единственного экземпляра приложения
        /// </summary>
        private static Mutex _mutexInstance;

        /// <summary>
        /// Менеджер настроек видеоархива
        /// </summary>
        private readonly IArchiveSettings _archiveSettings;

        /// <summary>
        /// Настройки АРМ
        /// </summary>
        private readonly ISystemPerimeter _systemPerimeter;

        /// <summary>
        /// Класс бизнес-логики для работы с классом RuleService
        /// </summary>
        private readonly IRuleService _ruleService;

        /// <summary>
        /// Класс бизнес-логики для работы с архивом
        /// </summary>
        private IArchiveManager _archiveManager;

        /// <summary>
        /// Класс для записи состояния системы
        /// </summary>
        private readonly IAliveLoggingService _aliveLoggingService;

        /// <summary>
        /// Класс для сброса настроек системы
        /// </summary>
        private readonly IArchiveSettingsManager _archiveSettingsManager;

        /// <summary>
        /// Стартовый обработчик архива
        /// </summary>
        private readonly IStartupManager _startupManager;
        /// <summary>
        /// Receives the Start record from the constructor, the Stop record from OnExit and SDK
        /// error records from the dispatcher exception handler.
        /// </summary>
        private readonly ISystemLog _systemLog;

        /// <summary>
        /// Kept from OnStartup until LoginModelOnLoggedIn, so the handler can close this window and
        /// unsubscribe from its AccountModel.
        /// </summary>
        private LoginWindow _loginWindow;

        /// <summary>
        /// Класс обработки ресурсов из приложения
        /// </summary>
        private readonly ISystemStateManager _systemStateManager;

        /// <summary>
        ///     Логгер
        /// </summary>
        private static readonly Logger Logger;

        /// <summary>
        /// Stores a link to the IoC service singleton.
        /// </summary>
        private readonly IoCService _container;

        /// <summary>
        /// Классы авторизации пользователя
        /// </summary>
        private readonly IAccountController _accountController;

        /// <summary>
        /// Очиститель системного лога
        /// </summary>
        private SystemLogCleaner _systemLogCleaner;

        /// <summary>
        /// Runs once, before the instance constructor, so a second copy ends before any service is
        /// resolved or any system log record is written.
        /// </summary>
        static App()
        {
            Logger = LogManager.GetCurrentClassLogger();
            bool createdNew;
            // The mutex is named and initially owned. createdNew is false when another process
            // already holds that name. The static field keeps the mutex referenced for the whole
            // life of the process.
            _mutexInstance = new Mutex(true, MutexAppName, out createdNew);
            if (createdNew)
            {
                // Captures the calling thread's dispatcher so later DispatcherHelper calls can run
                // code on it.
                DispatcherHelper.Initialize();
            }
            else
            {
                MessageBox.Show("Приложение уже запущено", "Ошибка запуска приложения", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Kill ends the process at once, so neither the instance constructor nor OnExit
                // runs for the second copy.
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        ///     Конструктор
        /// </summary>
        public App()
        {
            // Makes relative paths resolve against the executable's folder. This covers the NLog
            // config on the next line, the logs\App.log path in both exception handlers and the
            // DataDirectory value set in OnStartup.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration("NLog.Release.config");
            // Turns off the DevExpress grid's detection of threading problems.
            DXGridDataController.DisableThreadingProblemsDetection = true;

            // Domain-level handler: it only writes the log file and cannot keep the process alive.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            // Dispatcher-level handler: it can mark UI-thread exceptions handled so the
            // application keeps running.
            DispatcherUnhandledException += App_DispatcherUnhandledException;

            // Утанавливаем соединение с контейнером зависимостей
            this._container = IoCService.Instance;

            // Инициализируем настройки архива
            this._archiveSettings = this._container.Get<IArchiveSettings>();
            // Settings must be loaded here, because OnStartup reads DefaultRecordFolder before any
            // login.
            this._archiveSettings.Load();

            // Получаем сервисы бизнес-логики
            this._systemPerimeter = this._container.Get<ISystemPerimeter>();
            this._ruleService = this._container.Get<IRuleService>();
            this._systemStateManager = this._container.Get<ISystemStateManager>();
            this._accountController = this._container.Get<IAccountController>();
            this._archiveSettingsManager = this._container.Get<IArchiveSettingsManager>();
            this._startupManager = this._container.Get<IStartupManager>();
            this._aliveLoggingService = this._container.Get<IAliveLoggingService>();
            this._systemLog = this._container.Get<ISystemLog>();
            this._systemLogCleaner = this._container.Get<SystemLogCleaner>();

            // Приложение завершается при закрытии главного окна
            this.ShutdownMode = ShutdownMode.OnMainWindowClose;
            // Written before login, so the user name is always "Система" here.
            this._systemLog.AddLogRecord(DateTime.Now, SystemLogEventTypes.Start, "Система");
        }

        /// <summary>
        /// Обработчик непойманных исключений
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // The loop below walks down InnerException to the deepest one. For A wrapping B
            // wrapping C, the details written are C's. C has no inner exception, so the line that
            // writes InnerException writes only a line break.
            var exception = (Exception)unhandledExceptionEventArgs.ExceptionObject;

            Logger.Info(exception.Message);

            var builder = new StringBuilder();
            var innermostException = exception;
            while (innermostException.InnerException != null)
            {
                builder.Append("\n" + innermostException.Message);
                innermostException = innermostException.InnerException;
            }

            // With a working directory of D:\Work the file is D:\Work\logs\App.log, and
            // GetDirectoryName gives D:\Work\logs.
            var strFile = Directory.GetCurrentDirectory() + LogFileName;
            var path = Path.GetDirectoryName(strFile);
            // Creates the logs folder only when it does not exist yet, so the FileStream below can
            // open the file.
            var dInfo = path != null && !Directory.Exists(path)
                                    ? Directory.CreateDirectory(path)
                                    : null;


            // FileMode.Append creates the file if missing and adds to its end, so records from
            // earlier runs are kept.
            using (var stream = new StreamWriter(new FileStream(strFile, FileMode.Append)))
            {
                stream.Write("[CurrentDomainOnUnhandledException]");
                stream.WriteLine("[ " + DateTime.Now + " ]");
                stream.WriteLine("Exception type={0}", innermostException.GetType().Name);

                // For a FileNotFoundException, the missing file name and the assembly-binding log
                // are written as well.
                var fnfEx = innermostException as FileNotFoundException;
                if (fnfEx != null)
                {
                    stream.WriteLine("FileName={0}", fnfEx.FileName);
                    stream.WriteLine("FusionLog={0}", fnfEx.FusionLog);
                }

                // For a FileLoadException, only its file name is added.
                var filEx = innermostException as FileLoadException;
                if (filEx != null)
                {
                    stream.WriteLine("FileName={0}", filEx.FileName);
                }

                stream.WriteLine("Message={0}", innermostException.Message);
                stream.WriteLine(innermostException.StackTrace);
                stream.WriteLine(innermostException.InnerException);
                stream.WriteLine(innermostException.TargetSite);
            }
        }

        /// <summary>
        /// Обработчик выхода по закрытии основного окна
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnExit(ExitEventArgs e)
        {
            // Chooses between the full stop sequence for a logged-in user and a bare system Stop
            // record. _archiveManager is assigned only in LoginModelOnLoggedIn.
            if (AccountHelper.CurrentUserIdentity != null && AccountHelper.CurrentUserIdentity.IsAuthenticated)
            {
                this._aliveLoggingService.ProcessAppStop();

                var planner = this._container.Get<IRecordPlanner>();
                ((IDisposable)planner).Dispose();

                // Останавливаем начатые операции
                this._archiveManager.StopAllRec();
                // The user name is read before Logout on the next line runs.
                this._systemLog.AddLogRecord(DateTime.Now, SystemLogEventTypes.Stop, AccountHelper.CurrentUserIdentityName);
                this._accountController.Logout();
            }
            else
            {
                // Covers exits where no user is authenticated, for example when the default-folder
                // dialog was cancelled.
                this._systemLog.AddLogRecord(DateTime.Now, SystemLogEventTypes.Stop, "Система");
            }

            // Settings are saved in both branches.
            if (this._archiveSettings != null)
                this._archiveSettings.Save();
            base.OnExit(e);
        }

        /// <summary>
        /// Отправка в стандартный поток исключений
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Info(e.Exception.Message);

            var builder = new StringBuilder();
            // Same innermost-exception walk and file record as the domain handler. This handler
            // writes to logs\App.log without first creating the logs folder.
            var innermostException = e.Exception;
            while (innermostException.InnerException != null)
            {
                builder.Append("\n" + innermostException.Message);
                innermostException = innermostException.InnerException;
            }

            var strFile = Directory.GetCurrentDirectory() + LogFileName;
            using (var stream = new StreamWriter(new FileStream(strFile, FileMode.Append)))
            {
                stream.Write("[App_DispatcherUnhandledException]");
                stream.WriteLine("[ " + DateTime.Now + " ]");
                stream.WriteLine("Exception type={0}", innermostException.GetType().Name);

                var fnfException = innermostException as FileNotFoundException;
                if (fnfException != null)
                {
                    stream.WriteLine("FileName={0}", fnfException.FileName);
                    stream.WriteLine("FusionLog={0}", fnfException.FusionLog);
                }

                var filEx = innermostException as FileLoadException;
                if (filEx != null)
                {
                    stream.WriteLine("FileName={0}", filEx.FileName);
                }

                stream.WriteLine("Message={0}", innermostException.Message);
                stream.WriteLine(innermostException.StackTrace);
                stream.WriteLine(innermostException.InnerException);
                stream.WriteLine(innermostException.TargetSite);
            }

            // Marks the exception handled, so WPF does not end the application after a UI-thread
            // exception.
            e.Handled = true;

            // Формируем запись в системный лог о возникновении ошибок в SDK
            if (e.Exception as JalteVikSdkWrapperException != null)
            {
                var ex = e.Exception as JalteVikSdkWrapperException;

                // The SDK check tests the outer exception, not the innermost one. The record's
                // arguments are the SDK error number and message, and the user name falls back to
                // "Система" when no identity is set.
                this._systemLog.AddLogRecord(
                    DateTime.Now,
                    SystemLogEventTypes.SdkError,
                    AccountHelper.CurrentUserIdentity != null ? AccountHelper.CurrentUserIdentity.Name : "Система",
                    new[] { ex.ErrorNumber.ToString(), ex.Message });
            }
        }

        /// <summary>
        ///     Обработчик событий
        /// </summary>
        /// <param name="e">Параметры события</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            Logger.Trace("Запуск приложения");

            // When we use %application_data_folder%, for instance, as part of a file path in the connection string, Microsoft Jet uses the first BaseDirectory value that it finds in the following order:
            // 1. Root directory of an ASP.NET application
            // 2. DataDirectory folder under the bin folder of an application
            // 3. Directory of the executable file that starts the process
            // 4. Current working directory
            // 5. %System32% directory
            var currentDirectory = Directory.GetCurrentDirectory();
            // Sets the DataDirectory value that |DataDirectory| in connection strings resolves to.
            // The constructor already made the working directory the executable's folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", currentDirectory);

            this.InitWorkFlow();

            this._loginWindow = IoCService.Instance.Get<LoginWindow>();
            // Initialized before login, with a manager resolved from the container.
            ManualRecordControllerHelper.Initialize(this._container.Get<ManualRecordControllerManager>());
            // Unsubscribed at the end of LoginModelOnLoggedIn, so the post-login work runs once.
            this._loginWindow.AccountModel.LoggedIn += this.LoginModelOnLoggedIn;

            // The folder prompt appears before the login window. Cancelling it calls Shutdown.
            if (this.IsDefaultRecordFolderNotSelected())
            {
                this.ShowDefaultFolderSelectionDialog();
            }

            this._loginWindow.Show();

            base.OnStartup(e);
        }

        /// <summary>
        /// Обработчик успешного входа пользователя
        /// </summary>
        private void LoginModelOnLoggedIn(object sender, EventArgs eventArgs)
        {
            // Refreshes folder availability, then hands any unavailable folders to the settings
            // manager for error processing.
            this._archiveSettingsManager.UpdateRecordFoldersAvailability();
            if (!this._archiveSettingsManager.AreAllRecordFoldersAvailable())
            {
                this._archiveSettingsManager.ProcessRecordFoldersAvailabilityErrors();
            }

            // The errors are collected now but shown only after the main window is on screen.
            var appErrors = this._startupManager.CheckAppForErrors();

            this._aliveLoggingService.ProcessAppStart();

            this._systemPerimeter.Load();

            // Resolved only after login and after the perimeter is loaded. OnExit depends on this
            // field being set for authenticated users.
            this._archiveManager = this._container.Get<IArchiveManager>();

            // Restore runs before the rules load and before the settings manager adds its
            // handlers.
            this._archiveManager.Restore();
            this._ruleService.Load();
            this._systemStateManager.LoadWindowsStates();
            this._archiveSettingsManager.AddManagerHandlers();

            var planner = this._container.Get<IRecordPlanner>();


            // MainWindow is reassigned before the login window closes. Under
            // ShutdownMode.OnMainWindowClose, closing the login window afterwards does not end the
            // application.
            Application.Current.MainWindow = IoCService.Instance.Get<MainWindow>();
            Application.Current.MainWindow.Show();

            foreach (var error in appErrors)
            {
                // One modal box per startup error, shown in the order CheckAppForErrors returned
                // them.
                MessageBox.Show(error, "Ошибка", MessageBoxButton.OK);
            }

            ServerSocket.Listen();

            // Closed only after the main window is up and the socket server is listening.
            this._loginWindow.Close();
            this._loginWindow.AccountModel.LoggedIn -= this.LoginModelOnLoggedIn;

            // Failures starting the integration and WCF hosts are logged at Info and swallowed.
            // Login still completes, and the log and archive cleaners start below.
            try
            {
                new JALTEVIK.Integration.Starter().Start(false);
                WcfStarter.StartHosts(new EndpointElementBase(), null);

                Logger.Info("Интеграционные сервисы запущены!");
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message);
            }

            // Both cleaners start last, after the integration attempt, whatever its result.
            this._systemLogCleaner.Start();

            // Запускаем поток очистки удаленных по кольцу событий
            ArchiveCleaner.StartCleanEventRemovedByRing();
        }

        /// <summary>
        /// Проверяет, что папка для записи видео не выбрана (путь равен значению по умолчанию)
        /// </summary>
        /// <returns>TRUE, если путь папки записи совпадает со значением по умолчанию</returns>
        private bool IsDefaultRecordFolderNotSelected()
        {
            // True when the record folder path still equals ArchiveSettings.DefaultPath, which
            // means no folder has been chosen yet.
            return this._archiveSettings.DefaultRecordFolder.Path == ArchiveSettings.DefaultPath;
        }

        /// <summary>
        /// Инициализация рабочего процесса
        /// </summary>
        private void InitWorkFlow()
        {
        }
        /// <summary>
        /// Создает окно выбора папки, в которой программа будет автоматически хранить записанное видео, от пользователя
        /// </summary>
        private void ShowDefaultFolderSelectionDialog()
        {
            var form = new AddDefaultFolderDialog { WindowStartupLocation = WindowStartupLocation.CenterScreen };
            // Modal: startup waits here until the dialog closes.
            form.ShowDialog();
            // Only an explicit false shuts down. Any other result applies the chosen folders.
            if (form.DialogResult == false)
            {
                Shutdown();
            }
            else
            {
                // Copies path, maximum size and snapshot folder into the settings and saves them.
                // It then updates the folder repository and reserves the archive, in that order,
                // so every step sees the newly chosen folder.
                this._archiveSettings.DefaultRecordFolder.Path = form.DefaultRecordFolder.Path;
                this._archiveSettings.DefaultRecordFolder.MaxSize = form.DefaultRecordFolder.MaxSize;
                this._archiveSettings.SnapShotFolder = form.DefaultSnapshotFolder;
                this._archiveSettings.Save();

                var repositoryManager = this._container.Get<IRepositoryManager>();
                repositoryManager.RecordFolderRepository.Update(_archiveSettings.DefaultRecordFolder);

                var archiveReserver = this._container.Get<IArchiveReserver>();
                archiveReserver.Reserve(this._archiveSettings.DefaultRecordFolder);
            }
        }
    }
}

/*
 * Allows only one running copy of the player by means of a named system mutex, then sets up
 * logging and unhandled-exception handling. The constructor runs first and tries to take the
 * mutex. If another process already holds that name, it shows an error box and kills its own
 * process before startup runs. OnStartup sends dispatcher and AppDomain unhandled exceptions to
 * handlers; its own dispatcher handler writes the innermost exception's details to a log file and
 * marks the exception handled. OnExit saves archive settings before the base shutdown runs.
 */
using GalaSoft.MvvmLight.Threading;
using GUI.Client.Helpers;
using GUI.Exceptions;
using NLog;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace NorroRio
{
    public partial class App
    {
        /// <summary>
        /// Name of the mutex shared across processes; every instance must use the same string for
        /// the single-instance check to detect a running copy.
        /// </summary>
        private const string MutexPlayerName = "C780E318-41A7-4F77-9D3C-CC39911FDD13";
        /// <summary>
        /// Kept in a static field so the owned mutex stays referenced for as long as the app runs.
        /// </summary>
        private static Mutex _mutexInstance;
        /// <summary>
        /// Relative path, so the file lands in the process's current directory; append mode creates
        /// it if missing.
        /// </summary>
        public string LogFileName = "GARVOLIX-VSS_Player.log";
        readonly static Logger Logger = LogManager.GetCurrentClassLogger();
        
        public App()
        {
            bool isNewMutex;
            // initiallyOwned is true, but isNewMutex comes back false when another process already
            // created this name, and then ownership is not granted.
            _mutexInstance = new Mutex(true, MutexPlayerName, out isNewMutex);
            ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;
            if(isNewMutex)
            {
                LogManager.Configuration = new NLog.Config.XmlLoggingConfiguration("NLog.Release.config");
                DispatcherHelper.Initialize();
            }
            else
            {
                MessageBox.Show("Плеер уже запущен", "Ошибка запуска плеера", 
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                // Kill ends the process at once, so neither OnStartup nor OnExit runs for the
                // rejected instance.
                Process.GetCurrentProcess().Kill();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            IoCServiceHelper.ArchiveSettings.Save();
            base.OnExit(e);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DispatcherHelper.Initialize();
            Current.Dispatcher.UnhandledException += App_DispatcherUnhandledException;
            Current.DispatcherUnhandledException += ExceptionManager.Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += ExceptionManager.Domain_UnhandledException;
            ExceptionManager.AddHeadHandler(SpecificExceptionHandler.TypeInitializationExceptionHandler);
            ExceptionManager.AddHeadHandler(SpecificExceptionHandler.TargetInvocationExceptionHandler);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Info(e.Exception.Message);
            var exceptionMessage = new StringBuilder();
            var exception = e.Exception;
            // Walks down to the innermost exception. For example, a TargetInvocationException
            // wrapping a FileNotFoundException logs the FileNotFoundException's file name and
            // fusion log.
            while (exception.InnerException != null)
            {
                exceptionMessage.Append("\n" + exception.Message);
                exception = exception.InnerException;
            }
            // The file is opened for each exception and closed by the using block.
            using (var logFile = new StreamWriter(new FileStream(LogFileName, FileMode.Append)))
            {
                logFile.WriteLine("Exception type={0}", exception.GetType().Name);
                var exceptionFileNotFound = exception as FileNotFoundException;
                if (exceptionFileNotFound != null)
                {
                    logFile.WriteLine("FileName={0}", exceptionFileNotFound.FileName);
                    logFile.WriteLine("FusionLog={0}", exceptionFileNotFound.FusionLog);
                }
                var exceptionFileLoad = exception as FileLoadException;
                if (exceptionFileLoad != null)
                {
                    logFile.WriteLine("FileName={0}", exceptionFileLoad.FileName);
                }
                logFile.WriteLine("Message={0}", exception.Message);
                logFile.WriteLine(exception.StackTrace);
            }
            // Marking the exception handled keeps the application running instead of letting it
            // terminate.
            e.Handled = true;
        }
    }
}
